/*
 * Fills two drop-downs with the report's access-type and object-type items, preselects defaults,
 * and later turns the user's choices into a criteria object for the object permission report. The
 * constructor must call InitializeComponent first, because the designer code creates the combo
 * boxes it fills. GetCriteria reads the selected items back and uses the same defaults when
 * nothing is selected.
 */
#region Using Directives

using System;
using System.Linq;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.BusinessCore.Views;

#endregion

namespace SelbeRa.SmartClient.Accounting.Report
{
  /// <summary>
  /// Parameter view for the object permission report
  /// </summary>
  [SmartPart]
  public partial class ObjectPermissionReportParameterView : ReportParameterView
  {

    #region Constructor

    public ObjectPermissionReportParameterView()
    {
      InitializeComponent();

      var accessTypes = EnumUtils.ToBindingList<ObjectPermissionReportAccessType, ObjectPermissionReportAccessTypeInfo>();
      accessTypeComboBoxEdit.Properties.Items.Clear();
      accessTypeComboBoxEdit.Properties.Items.AddRange(accessTypes.ToArray());
      // FirstOrDefault returns null if no item matches Both, which leaves the box with no
      // selection; GetCriteria still reports Both in that case.
      accessTypeComboBoxEdit.EditValue = accessTypes.FirstOrDefault(ei => (ObjectPermissionReportAccessType)ei.InternalValue == ObjectPermissionReportAccessType.Both);

      var objectTypes = EnumUtils.ToBindingList<ObjectPermissionReportObjectType, ObjectPermissionReportObjectTypeInfo>();
      objectTypeComboBoxEdit.Properties.Items.Clear();
      objectTypeComboBoxEdit.Properties.Items.AddRange(objectTypes.ToArray());
      objectTypeComboBoxEdit.EditValue = objectTypes.FirstOrDefault(ei => (ObjectPermissionReportObjectType)ei.InternalValue == ObjectPermissionReportObjectType.CustomObject);
    }

    #endregion

    #region Overrides

    protected override void OnLoad(EventArgs e)
    {
    }

    /// <summary>
    /// The catch rethrows unchanged, so callers get the base validation result or its exception as
    /// is.
    /// </summary>
    public override bool ValidateChildren()
    {
      try
      {
        return base.ValidateChildren();
      }
      catch
      {
        throw;
      }
    }

    #endregion

    #region Public Methods

    public ObjectPermissionReportCriteria GetCriteria()
    {
      var criteria = new ObjectPermissionReportCriteria();

      var accessTypeInfo = (ObjectPermissionReportAccessTypeInfo)accessTypeComboBoxEdit.SelectedItem;
      // A null SelectedItem maps to Both, the same default the constructor preselects, so criteria
      // are always complete.
      criteria.AccessType = (accessTypeInfo == null) ? ObjectPermissionReportAccessType.Both : (ObjectPermissionReportAccessType)accessTypeInfo.InternalValue;

      var objectTypeInfo = (ObjectPermissionReportObjectTypeInfo)objectTypeComboBoxEdit.SelectedItem;
      // An unselected object type likewise falls back to CustomObject.
      criteria.ObjectType = (objectTypeInfo == null) ? ObjectPermissionReportObjectType.CustomObject : (ObjectPermissionReportObjectType)objectTypeInfo.InternalValue;

      return criteria;
    }

    #endregion

  }
}
