/*
 * Lets the user pick a data-driven case model, tick its date attributes, choose users and roles,
 * and set follow-up and task-before offsets. Each ticked attribute is then saved as one auto-date
 * record through the calendar dates session. The constructor builds the designer layout, adds a
 * user combo and two checkable list views, loads roles and case models, and wires the Save and
 * model-change handlers. Choosing a model fills the attribute list and restores settings from the
 * first stored record for that model. Save matches records by model and attribute name, updating
 * matches whose ID is not -1 and creating the rest.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.User;
using CMS.Business.Util;

using CMS.Business.Domain;
using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Diary.Calendar.Shared;

#endregion // Using Directives






namespace CMS.Diary.Calendar.Ui
{
  public partial class AutoDatesUserControl : UserControl
  {
    #region Attributes

    CMS.Ui.Forms.UserComboBox _userCombo = null;
    /// <summary>
    /// Resolved in CustomInitialiseComponent; both handlers read all records through it, and Save
    /// creates or updates through it.
    /// </summary>
    IDataDrivenCalendarDatesMgmtSession _autoDatesSession = null;
    /// <summary>
    /// Each item's Tag holds an IUserRoleInfo, whose ID is used to save and restore role
    /// selections.
    /// </summary>
    CMS.Ui.Forms.BaseListView _userRolesListView = null;
    /// <summary>
    /// Each item's Tag holds an IDataDrivenAttributeModel; only checked items are saved.
    /// </summary>
    CMS.Ui.Forms.BaseListView _attributesListView = null;

    #endregion
    // Attributes


    #region Constructor

    public AutoDatesUserControl()
    {
      InitializeComponent();
      // Must follow InitializeComponent, because it adds controls to host panels that the designer
      // code creates.
      CustomInitialiseComponent();
    }

    #endregion // Constructor



    #region EventHandlers



    private void OnSaveClick(System.Object sender, System.EventArgs e)
    {
      try
      {
        // The checked attributes are gathered first; their count is what the closing message
        // reports.
        List<IDataDrivenAttributeModel> attributes = new List<IDataDrivenAttributeModel>();
        foreach (ListViewItem item in _attributesListView.CheckedItems)
        {
          attributes.Add(item.Tag as IDataDrivenAttributeModel);

        }
        // Fetched once before the loop, so records created during this click are not in the list.
        List<AutoDateDetails> autoDates = _autoDatesSession.GetAutoDateDetails();
        foreach (IDataDrivenAttributeModel attribute in attributes)
        {
          CategoryComboItem item = _cboModels.SelectedItem as CategoryComboItem;
          // With no model selected this returns from inside the loop, so nothing is saved and no
          // message appears; with zero checked attributes the loop never runs and the message says
          // "Saved for 0 dates".
          if (item == null)
          {
            return;
          }

          AutoDateDetails autoDateDetail = null;
          foreach (AutoDateDetails autoDate in autoDates)
          {
            // Both model and attribute names are compared case-insensitively.
            if (string.Compare(autoDate.ModelName, item.Model.ModelName, true) == 0 && string.Compare(autoDate.AttributeName, attribute.Name, true) == 0)
            {
              autoDateDetail = autoDate;
              break;
            }
          }

          if(autoDateDetail == null)
          {
            // A placeholder with ID -1 sends this attribute to the create branch below.
            autoDateDetail = new AutoDateDetails(-1, item.Model.ModelName, attribute.Name, new List<int>(), new List<int>(), 0, string.Empty, 0, string.Empty);
          }

          // Users and roles are read again for each attribute, so every ticked attribute gets the
          // same settings.
          List<int> users = new List<int>();
          foreach (IUserInfo user in _userCombo.SelectedUsers)
          {
            users.Add(user.ID);
          }
          List<int> userRoles = new List<int>();
          foreach (ListViewItem roleItem in _userRolesListView.CheckedItems)
          {
            userRoles.Add((roleItem.Tag as IUserRoleInfo).ID);
          }

          // The decimal value is cast to int; the designer leaves the default 0 to 100 range.
          int followUpAmount = (int)_nudFollowUp.Value;
          // Yields null when no period is selected.
          string followUpPeriod = _cboFollowUpPeriod.SelectedItem as string;

          int taskBeforeAmount = (int)_nudTaskDate.Value;
          string taskBeforePeriod = (string)_cboTaskDatePeriod.SelectedItem;

          // An ID of -1 marks a record that has not been stored yet.
          if (autoDateDetail.ID != -1)
          {
            autoDateDetail.FollowUp = followUpAmount;
            autoDateDetail.UserIds = users;
            autoDateDetail.UserRoles = userRoles;
            autoDateDetail.FollowUpType = followUpPeriod;
            autoDateDetail.TaskBefore = taskBeforeAmount;
            autoDateDetail.TaskBeforeType = taskBeforePeriod;
            _autoDatesSession.UpdateAutoDateDetails(autoDateDetail);
          }
          else
          {
            AutoDateDetails detail = new AutoDateDetails(-1, autoDateDetail.ModelName, attribute.Name, users, userRoles, followUpAmount, followUpPeriod, taskBeforeAmount, taskBeforePeriod);
            _autoDatesSession.CreateAutoDateDetails(detail);
          }

        }
        // Reports the number of ticked attributes, e.g. "Saved for 3 dates" when three are
        // checked.
        MessageBox.Show(string.Format("Saved for {0} dates", attributes.Count), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
      catch (Exception ex)
      {
        // Failures are only logged; the user sees no message.
        CMSLogger.Logger.Error(ex);
      }
    }


    private void CustomInitialiseComponent()
    {
      this.AutoScroll = true;
      // The session is looked up by name from the resolver.
      _autoDatesSession = SessionResolver.Resolve<IDataDrivenCalendarDatesMgmtSession>("DataDrivenCalendarDatesMgmtSession");

      _userCombo = new UserComboBox(false);
      _userCombo.Dock = DockStyle.Fill;
      _userCombo.MultiSelect = true;
      _pnlUserCombo.Controls.Add(_userCombo);
      _userRolesListView = new BaseListView();
      _userRolesListView.Dock = DockStyle.Fill;
      _userRolesListView.View = View.Details;
      _userRolesListView.CheckBoxes = true;
      _panelUseRoles.Controls.Add(_userRolesListView);


      ColumnHeader column = new ColumnHeader();
      column.Text = "Role";
      _userRolesListView.Columns.Add(column);
      // A width of -2 sizes the column to fit its header text; it is set after the column is
      // added.
      column.Width = -2;

      _attributesListView = new BaseListView();
      _attributesListView.Dock = DockStyle.Fill;
      _attributesListView.View = View.Details;
      _attributesListView.CheckBoxes = true;
      _pnlAttributes.Controls.Add(_attributesListView);

      column = new ColumnHeader();
      column.Text = "Date";
      _attributesListView.Columns.Add(column); 
      column.Width = -2;

      IUserMgmtSession ums = SessionResolver.Resolve<IUserMgmtSession>("UserMgmtSession");
      // Every role becomes an item tagged with its role object, so role IDs can be read back
      // later.
      foreach (IUserRoleInfo role in IteratorUtil.GetAllAndRelease(ums.GetAllUserRoles()))
      {
        ListViewItem item = new ListViewItem(role.Name);
        item.Tag = role;
        _userRolesListView.Items.Add(item);
      }

      _btnSave.Click += new EventHandler(OnSaveClick);
      foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(true).Values)
      {
        // Only case models are offered.
        if(model is IDataDrivenCaseModel)
        {
          _cboModels.Items.Add(new CategoryComboItem(model));
        }
      }
      // Sorting goes by ToString, which is category then instance.
      _cboModels.Sorted = true;
      // The handler is attached after loading, and nothing is selected yet, so the lists stay
      // empty until the user picks a model.
      _cboModels.SelectedIndexChanged += new EventHandler(OnModelSelectedIndexChanged);
    }

    void OnModelSelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        CategoryComboItem model = _cboModels.SelectedItem as CategoryComboItem;
        if (model == null)
        {
          return;
        }
        // The previous model's attributes and role ticks are cleared before the new model is
        // loaded.
        _attributesListView.Items.Clear();

        for (int i = 0; i < _userRolesListView.Items.Count; i++)
        {
          _userRolesListView.Items[i].Checked = false;
        }

        foreach (IDataDrivenAttributeModel attModel in model.Model.AttributeModels)
        {
          // The ToUpper call makes the class-name test case-insensitive; matching attributes are
          // added already checked.
          if (attModel.SqlClass != null && attModel.SqlClass.ClassName.ToUpper().Contains("DATETIMESQLTYPEFACTORY"))
          {
            ListViewItem lvi = new ListViewItem(attModel.Name);
            lvi.Tag = attModel;
            lvi.Checked = true;
            _attributesListView.Items.Add(lvi);
          }
        }

        List<AutoDateDetails> autoDates = _autoDatesSession.GetAutoDateDetails();
        List<AutoDateDetails> relevantAutoDates = new List<AutoDateDetails>();
        foreach (AutoDateDetails autoDate in autoDates)
        {
          // Unlike Save, this comparison is exact and case-sensitive.
          if (autoDate.ModelName == model.Model.ModelName)
          {
            relevantAutoDates.Add(autoDate);
          }
        }

        // Only the first matching record drives the display. If the model has records for two
        // attributes, the other record's users and offsets are not shown.
        if (relevantAutoDates.Count > 0)
        {
          // Assigning a value outside the control's range throws, and the exception is logged by
          // the catch below.
          _nudFollowUp.Value = relevantAutoDates[0].FollowUp;
          _nudTaskDate.Value = relevantAutoDates[0].TaskBefore;
          _cboFollowUpPeriod.SelectedItem = relevantAutoDates[0].FollowUpType;
          _cboTaskDatePeriod.SelectedItem = relevantAutoDates[0].TaskBeforeType;

          List<IUserInfo> selectedUsers = new List<IUserInfo>();
          foreach (int userId in relevantAutoDates[0].UserIds)
          {
            selectedUsers.Add(BusinessAdapter.Instance.User.GetUserByID(userId));

          }
          _userCombo.SelectedUsers = selectedUsers;

          foreach (int userRoleId in relevantAutoDates[0].UserRoles)
          {
            for (int i = 0; i < _userRolesListView.Items.Count; i++)
            {
              if ((_userRolesListView.Items[i].Tag as IUserRoleInfo).ID == userRoleId)
              {
                _userRolesListView.Items[i].Checked = true;
                break;
              }
            }

          }
        }
        else
        {
          // With no records, the periods reset to their first entry and the users are cleared,
          // while the numeric values keep their previous contents.
          _cboFollowUpPeriod.SelectedIndex = 0;
          _cboTaskDatePeriod.SelectedIndex = 0;
          _userCombo.SelectedUsers = new List<IUserInfo>();

        }
      }
      catch (Exception exc)
      {
        CMSLogger.Logger.Error(exc);
      }
    }


    #endregion // EventHandlers

    #region Classes
    #region CategoryComboItem

    /// <summary>
    /// Wraps a model so the combo shows its category and instance, while Save and load read the
    /// model back.
    /// </summary>
    private class CategoryComboItem
    {
      public IDataDrivenModel Model
      {
        get;
        private set;
      }

      public CategoryComboItem(IDataDrivenModel model)
      {
        Model = model;
      }

      public override string ToString()
      {
        return Model.Category + " " + Model.Instance;
      }
    }

    #endregion

    #region AttributeComboItem

    /// <summary>
    /// Wraps an attribute model so that a list shows the attribute's name.
    /// </summary>
    private class AttributeComboItem
    {
      public IDataDrivenAttributeModel Model
      {
        get;
        private set;
      }

      public AttributeComboItem(IDataDrivenAttributeModel model)
      {
        Model = model;
      }

      public override string ToString()
      {
        return Model.Name;
      }
    }

    #endregion
    #endregion

  }
}
