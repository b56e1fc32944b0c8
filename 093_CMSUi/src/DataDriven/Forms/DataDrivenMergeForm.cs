/*
 * Hosts a dialog that merges redundant data-driven records into a primary record. Setting
 * Alternatives builds one tab per merge group, each with an editor for the primary and a tree of
 * the values that differ in the redundant records; double-clicking a value copies it into the
 * editor. Pressing Merge runs _Merge on a worker thread while a progress window is shown modally,
 * merging the groups in comparer order and raising update and delete notifications.
 * controlToPageLookup ties each editor to its tab, primarys holds the current primary per model
 * id, and entityControl marks the entity-model tab whose record the other groups aggregate to.
 * When the form is shown, it warns if a redundant record is a descendant of its primary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Nodes;

using CMS.Business.Archive.Util;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Ui.Preference;
using CMS.Ui.Util;

using Timer = System.Windows.Forms.Timer;

namespace CMS.Ui.DataDriven.Forms
{
  public class DataDrivenMergeForm : CMSPreferenceForm
  {
    #region Public Fields

    /// <summary>
    /// A null value is ignored; otherwise one tab per alternative is appended to the tab control,
    /// in the order given by MergeAlternativesComparer.
    /// </summary>
    public List<MergeAlternatives> Alternatives
    {
      get { return alternatives; }
      set
			{
				if (value == null) return;

				alternatives = value;
				alternatives.Sort(new MergeAlternativesComparer());

				foreach (MergeAlternatives alternative in alternatives)
				{
					// primarys compares keys case-insensitively, so two alternatives with the same
					// ModelId leave only the later primary here.
					primarys[alternative.Primary.ModelId] = alternative.Primary;
					// The count includes the primary, so a primary model named Person with two
					// redundants gives the tab title "Person (3)".
					XtraTabPage page = tabControl.TabPages.Add(string.Format("{0} ({1})",
						alternative.Primary.Model.ModelName, alternative.Redundants.Count + 1));

					page.Tag = alternative;

					DataDrivenControlEx control = new DataDrivenControlEx();

					// Case-insensitive match on the entity model id; if several alternatives
					// match, the last one becomes entityControl and sets the form title.
					if (string.Compare(alternative.Primary.ModelId, KnownDataDrivenEntities.ENTITY, true) == 0)
					{	// Use entity control to store identifiers
						entityControl = control;

						// Construct title
						StringBuilder mergeText = new StringBuilder();

						// Comma-joins the redundant names, so redundants A and B give "A, B" in
						// the title.
						foreach (IDataDrivenInfo redundant in alternative.Redundants)
						{
							if (mergeText.Length != 0) mergeText.Append(", ");
							mergeText.Append(redundant.Name);
						}

						Text = string.Format("{0} - Merge '{1}' with '{2}'",
							DomainManager.Instance.Domain, alternative.Primary, mergeText.ToString());
					}

					// This lookup drives the merge loop, redrawing and dirty tracking, so every
					// editor must be registered here.
					controlToPageLookup[control] = page;
					control.DirtyEvent += OnDataDrivenTabPageDirty;
					control.AttributeSubset = alternative.AttributeSubset;
					control.Dock = DockStyle.Fill;
					control.ShowButtons = false;
					control.DataDrivenInfo = alternative.Primary;

					page.Controls.Add(control);

					// In WinForms docking the last-added control docks outermost, so adding the
					// splitter before the panel places it between the editor and the 250-pixel
					// difference panel.
					Panel panel = new Panel();
					panel.Dock = DockStyle.Right;
					panel.Size = new Size(250, 100);

					Splitter splitter = new Splitter();
					splitter.Dock = DockStyle.Right;

					page.Controls.Add(splitter);
					page.Controls.Add(panel);

					DevExpress.XtraTreeList.TreeList tree = new DevExpress.XtraTreeList.TreeList();
					panel.Controls.Add(tree);

					tree.Name = "treeListControl";
					tree.Dock = DockStyle.Fill;
					// OnAlternativeSelected reads the tree's Tag to find the tab and its editor.
					tree.Tag = page;

					tree.OptionsMenu.EnableNodeMenu = false;

					DevExpress.XtraTreeList.Columns.TreeListColumn column = tree.Columns.AddField("Name");
					column.Caption = "Differences";
					column.Visible = true;
					column.SortIndex = 0;
					column.OptionsColumn.AllowEdit = false;

					// Attribute names are sorted so the difference tree lists them alphabetically.
					List<string> attributes = new List<string>(alternative.Values.Keys);
					attributes.Sort();

					foreach (string attributeName in attributes)
					{
						// Names that do not resolve to an attribute of the primary's model get no
						// tree node.
						IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(attributeName, alternative.Primary.Model, false);

						if (attribute == null) continue;

						// Initialises the first group containing the attribute that is not yet
						// initialised; a matching group already initialised is passed over and the
						// search continues with later groups.
						foreach (DataDrivenAttributeGroup groups in control.AttributeGroups)
						{
							IDataDrivenAttributeModel attributeGroup = groups.DDAttributes.Where(attr =>
								string.Compare(attr.Name, attributeName, true) == 0).FirstOrDefault();

							if (attributeGroup == null || control.InitialisedAttributeGroups.Contains(groups)) continue;

							control.InitialiseAttributeGroup(groups);

							break;
						}

						// Attributes with no alternative values, or with no renderer in the
						// editor, are left out of the tree.
						if (alternative.Values[attributeName].Count == 0 || !control.Renderers.ContainsKey(attributeName)) continue;

						// Parent nodes carry only the display name; each child holds one raw value
						// and the attribute model in Tag, which OnAlternativeSelected needs.
						TreeListNode node = tree.AppendNode(new string[] { EntityUtil.GetNameOrTitle(attribute) }, null);

						foreach (object alternativeValue in alternative.Values[attributeName])
						{
							TreeListNode child = tree.AppendNode(new object[] { alternativeValue }, node);
							child.Tag = attribute;
						}
					}

					tree.ExpandAll();

					if (tree.Nodes.Count != 0)
						tree.FocusedNode = tree.Nodes[0];

					tree.DoubleClick += OnAlternativeSelected;
				}
			}
    }

    #endregion

    #region Private Fields
		 
    private Panel bottomPanel;
    private Button acceptButton;
    private Button cancelButton;
    private Panel fillPanel;
    private List<MergeAlternatives> alternatives = null;
    private XtraTabControl tabControl = null;
    private Dictionary<DataDrivenControlEx, XtraTabPage> controlToPageLookup = new Dictionary<DataDrivenControlEx, XtraTabPage>();
    private Dictionary<XtraTabPage, bool> dirtyPages = new Dictionary<XtraTabPage, bool>();
    /// <summary>
    /// Replaced in CustomInitializeComponent; its Tick only stops the timer.
    /// </summary>
    private Timer timer = new Timer();
    private Dictionary<string, IDataDrivenInfo> primarys = new Dictionary<string, IDataDrivenInfo>(StringComparer.OrdinalIgnoreCase);
    private DataDrivenControlEx entityControl = null;
    /// <summary>
    /// Set when the user declines to cancel; OnFormClosing consumes it to veto one close.
    /// </summary>
    private bool cancelClose = false;
    private IContainer components = null;
    #endregion

    #region Construction

    /// <summary>
    /// InitializeComponent must run first because CustomInitializeComponent uses fillPanel and the
    /// buttons it creates.
    /// </summary>
    public DataDrivenMergeForm()
    {
      InitializeComponent();
      CustomInitializeComponent();
    }

    private void CustomInitializeComponent()
    {
      tabControl = new XtraTabControl();
      fillPanel.Padding = new Padding(3);
      fillPanel.Controls.Add(tabControl);
      tabControl.Dock = DockStyle.Fill;
      tabControl.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
      tabControl.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
      tabControl.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
      tabControl.HeaderLocation = TabHeaderLocation.Left;
      tabControl.HeaderOrientation = TabOrientation.Horizontal;
      tabControl.Padding = new Padding(3);
      tabControl.SelectedPageChanged += OnTabChanged;
      SizeChanged += OnSizeChanged;

      timer = new Timer();
      timer.Interval = 500;
      timer.Tick += OnTimerElapsed;

      cancelButton.Click += OnCancelClicked;
      acceptButton.Click += OnMergeClicked;
      Shown += OnShown;

    }

    /// <summary>
    /// Returns the current primary for a model id, case-insensitively, or null; after a merge
    /// _Merge replaces the entry with the merged record.
    /// </summary>
    public IDataDrivenInfo Primary(string modelId)
		{
			return primarys.ContainsKey(modelId) ? primarys[modelId] : null;
		}

    #endregion

    #region Protected methods

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // Preferences are keyed by the form's Name, matching the save in OnClosing.
      base.LoadPreferences(base.Name);

      // Stops the resize timer and then lays out every tab's editor once.
      OnTimerElapsed(this, EventArgs.Empty);

      RedrawDataDrivenControls();
    }

    protected override void OnClosing(CancelEventArgs e)
    {
      base.OnClosing(e);

      base.SavePreferences(base.Name);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Private Event Methods

    private void OnShown(object sender, EventArgs e)
    {
      List<IDataDrivenInfo> infos = CheckForMergeAttributeConflicts();

      // This is only a warning; the merge can still go ahead.
      if (infos.Any())
      {
				string messageInfo = string.Join(Environment.NewLine, infos.Select(x => x.Name).ToArray());

				MessageBox.Show("Please be advised that merging these records will result in a data conflict, in order to prevent the conflict some " +
				  Environment.NewLine + "fields will be updated. Please see the association with the following - " + Environment.NewLine + messageInfo
					+" ", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
    }

		/// <summary>
		/// ShowDialog blocks until the progress window closes, after which the form closes with OK
		/// whatever the outcome of _Merge.
		/// </summary>
		private void OnMergeClicked(object sender, EventArgs e)
    {
      ProgressWindow progress = new ProgressWindow();
      progress.Text = string.Format("{0} - Merging", DomainManager.Instance.Domain);

      object[] parameters = new object[] { progress };
      // The worker runs in a single-threaded apartment; it shows message boxes itself and reports
      // through the progress window passed in the parameter array.
      Thread thread = new Thread(_Merge);
      thread.SetApartmentState(ApartmentState.STA);
      thread.Start(parameters);

      progress.StartPosition = FormStartPosition.CenterScreen;
      progress.ShowDialog(this);

      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Merges each group on the worker thread; the finally block always ends the progress callback,
    /// including on early return or an exception.
    /// </summary>
    private void _Merge(object threadState)
    {
      IProgressCallback callback = (threadState as object[])[0] as IProgressCallback;

      callback.Begin(0, controlToPageLookup.Count);

      // Captured before the loop so later groups can be repointed to the entity record, and the
      // entity group itself merges this same instance.
      IDataDrivenInfo entityInfo = entityControl != null ? entityControl.DataDrivenInfo : null;

      try
      {
        callback.Begin(0, controlToPageLookup.Count);
        callback.StepTo(1);
        List<DataDrivenControlEx> mergeOrder = new List<DataDrivenControlEx>(controlToPageLookup.Keys);
        mergeOrder.Sort(new DataDrivenMergeOrderComparer());

        foreach (DataDrivenControlEx control in mergeOrder)
        {
          XtraTabPage page = controlToPageLookup[control];
          // Stops the whole loop, leaving later groups unmerged.
          if (page == null) return;

          MergeAlternatives alternatives = page.Tag as MergeAlternatives;

          IDataDrivenInfo info = control == entityControl ? entityInfo : control.DataDrivenInfo;

          // The entity will contain aggregations to other entities; need to merge those aggregations with the new entity key field
          if (control != entityControl && entityInfo != null)
          {
            // A single reference is replaced by the entity record; a one-to-many collection is
            // replaced by a new collection with the same FKId holding only the entity record.
            IDataDrivenAttribute aggregateAttribute = EntityUtil.GetAggregatedEntityAttribute(info);

            if (aggregateAttribute != null)
            {
              if (aggregateAttribute.Value is IDataDrivenInfo)
                aggregateAttribute.Value = entityInfo;

              else if (aggregateAttribute.Value is OneToManyCollection)
              {
                OneToManyCollection otmCollection = new OneToManyCollection((aggregateAttribute.Value as OneToManyCollection).FKId);
                otmCollection.Add(entityInfo);
                aggregateAttribute.Value = otmCollection;
              }
            }
          }

          // A client with existing cases is skipped when the user lacks UPDATE permission on
          // "Cases- Move"; clients without cases are merged regardless.
          if ((info is IClientInfo) && !RoleController.Instance.HasPermission("Cases- Move", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID)
            && DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(info.ID).Count > 0)
          {
            MessageBox.Show(string.Format("Skipping '{0}' as you do not have permission to move {1}.",
              info.Model.ModelName, DomainManager.Instance.CasePlural), DomainManager.Instance.Domain,
              MessageBoxButtons.OK, MessageBoxIcon.Information);
            
            callback.StepTo(mergeOrder.IndexOf(control));

            continue;
          }

          // A failed merge ends the loop silently; earlier groups stay merged.
          if (!Merge(ref info, alternatives, callback))
          {
            return;
          }
          else
          {
            // Each redundant gets a DELETE notification; a redundant client also gets one for
            // every case still listed under its ID.
            foreach (IDataDrivenInfo redundant in alternatives.Redundants)
            {
              IClientInfo client = redundant as IClientInfo;

              if (client != null)
              {
                foreach (ICaseInfoDescriptor caseInfo in DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(client.ID))
                  EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.DELETE, caseInfo));

                Guid uniqueId = EntityUtil.ParseClientUniqueId(client);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CLIENT, NotificationType.DELETE, new ClientInfoDescriptor(client, uniqueId)));
              }
              else
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(redundant.ModelId, NotificationType.DELETE, new DataDrivenEntityInfoDescriptor(redundant)));


            }

            primarys[info.ModelId] = info; // So, outer method has info pointing to correct underlying object / ID

            // Merge resets the range to 0..1, so the overall range is restored before stepping to
            // this group's position.
            callback.Begin(0, controlToPageLookup.Count);
            callback.StepTo(mergeOrder.IndexOf(control));
          }
        }
      }
      catch (Exception ex)
      {
        // Any exception aborts the remaining groups, shows a generic message and is logged.
        MessageBox.Show("Failed to complete Merge", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
        CMSLogger.Logger.Error(ex);
      }
      finally
      {
        callback.End();
      }
    }

		/// <summary>
		/// For each group, collects the primary's descendants and reports every redundant whose ID
		/// matches one of them; a redundant appears once for each matching descendant.
		/// </summary>
		private List<IDataDrivenInfo> CheckForMergeAttributeConflicts()
		{
			List<IDataDrivenInfo> conflictEntities = new List<IDataDrivenInfo>();
			foreach (var entity in Alternatives)
			{
				var mainEntity = entity.Primary;

				if (mainEntity != null)
				{
					var allChildrenEntity = GetChildrenOfEntityRecursively(new DataDrivenEntityInfoDescriptor(mainEntity));
					foreach (var redundant in entity.Redundants)
					{
						if (allChildrenEntity.Where(x => x.ID == redundant.ID).Any())
						{
							conflictEntities.Add(redundant);
						}
					}
				}
			}

			return conflictEntities;
		}

		/// <summary>
		/// Depth-first: each level is a session call returning a compressed serialised dictionary
		/// whose keys are the children; a child reached by two paths is listed twice.
		/// </summary>
		private List<IDataDrivenEntityInfoDescriptor> GetChildrenOfEntityRecursively(IDataDrivenEntityInfoDescriptor parent)
		{
			List<IDataDrivenEntityInfoDescriptor> children = new List<IDataDrivenEntityInfoDescriptor>();
			var searchResult = EntityUtil.Instance.Session.FindEntityChildrenWithContexts(parent);
			var unzippedResult = ZipUtil.DecompressSerialisedBytes<Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>>(searchResult);
			var childrenWithContext = unzippedResult.Keys;
			if (childrenWithContext.Count > 0)
			{
				children.AddRange(childrenWithContext.ToList());
				foreach (var child in childrenWithContext)
				{
					children.AddRange(GetChildrenOfEntityRecursively(child));
				}
			}
			return children;
		}
		
		/// <summary>
		/// Non-client records merge in one session call that may replace primaryInfo through ref;
		/// clients merge one redundant at a time, and non-client redundants are skipped by OfType.
		/// </summary>
		private bool Merge(ref IDataDrivenInfo primaryInfo, MergeAlternatives alternatives, IProgressCallback progress)
    {
      int min = 0;
      int max = 1;

      // The progress range is narrowed to 0..1 for this group; _Merge restores it afterwards.
      progress.Begin(min, max);
      progress.SetText(string.Format("Merging '{0}'", primaryInfo.Name));

      progress.StepTo(1);

      if (!(primaryInfo is IClientInfo))
      {
        if (!EntityUtil.Instance.Session.Merge(ref primaryInfo, alternatives.Redundants))
          return false;
        else
        {
          EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(primaryInfo.ModelId, NotificationType.UPDATE, new DataDrivenEntityInfoDescriptor(primaryInfo)));

          return true;
        }
      }
      else
      {
        IClientInfo primaryClientInfo = (IClientInfo)primaryInfo;

        progress.SetText(string.Format("Merging Client '{0}'", primaryInfo.Name));
        foreach (IClientInfo secondaryInfo in alternatives.Redundants.OfType<IClientInfo>())
        {
          // Returns false on the first failure, leaving clients merged before it merged.
          if (!ClientMgmtSessionSingleton.Session.MergeClient(secondaryInfo, ref primaryClientInfo))
            return false;

          // Updated on every pass so the caller's ref sees the latest merged client even if a
          // later merge fails.
          primaryInfo = primaryClientInfo;
        }

        Guid uniqueId = EntityUtil.ParseClientUniqueId(primaryClientInfo);
        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CLIENT, NotificationType.UPDATE, new ClientInfoDescriptor(primaryClientInfo, uniqueId)));

        // Every case now under the merged client gets an UPDATE notification.
        foreach (ICaseInfoDescriptor caseInfo in DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(primaryInfo.ID))
          EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, caseInfo));

        return true;
      }
    }

    private void OnCancelClicked(object sender, EventArgs e)
    {
      // Confirmation is asked whenever the Merge button is enabled; answering No sets cancelClose
      // so the next FormClosing is vetoed.
      if (acceptButton.Enabled)
      {
        if (MessageBox.Show("Are you sure you want to cancel this merge?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
        {
          cancelClose = true;
          return;
        }
      }

      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
      // Vetoes one close and clears the flag, so a later close goes through.
      if (cancelClose)
      {
        e.Cancel = true;
        cancelClose = false;
      }
    }

    /// <summary>
    /// Stopping the timer is its only effect; OnSizeChanged restarts it on each resize, so it keeps
    /// running until 500 ms pass without one.
    /// </summary>
    private void OnTimerElapsed(object sender, EventArgs e)
    {
      try
      {
        if (timer != null) timer.Stop();
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex);
      }
    }

    private void OnSizeChanged(object sender, EventArgs e)
    {
      timer.Stop();
      timer.Start();

      // Redraws every tab on each size change, not only after the timer settles.
      RedrawDataDrivenControls();
    }

    private void OnTabChanged(object sender, TabPageChangedEventArgs e)
    {
      RedrawDataDrivenControls(e.Page);
    }

    private void RedrawDataDrivenControls()
    {
      if (controlToPageLookup == null) return;

      foreach (XtraTabPage page in tabControl.TabPages)
      {
        RedrawDataDrivenControls(page);
      }
    }

    /// <summary>
    /// Only tabs mapped to the given page are drawn, and only when their first panel is a
    /// DataDrivenAttributePanel.
    /// </summary>
    private void RedrawDataDrivenControls(XtraTabPage page)
    {
      foreach (DataDrivenControlEx control in controlToPageLookup.Keys)
      {
        if (controlToPageLookup[control] != page) continue;

        if (control.DataDrivenPanels.Count == 0 || !(control.DataDrivenPanels[0] is DataDrivenAttributePanel)) continue;

        (control.DataDrivenPanels[0] as DataDrivenAttributePanel).Draw(new Size(control.ClientSize.Width - 14, control.ClientSize.Height), true);
      }
    }

    private void OnDataDrivenTabPageDirty(object sender, EventArgs e)
    {
      acceptButton.Enabled = true;
      // Clearing CancelButton unbinds Escape once the user has edited anything.
      CancelButton = null;  // Dont want the escape key accidentally closing the form
      
      // Set tab page dirty

      DataDrivenControlEx control = sender as DataDrivenControlEx;
      // Unknown senders and pages already marked dirty return early, so the asterisk is added at
      // most once.
      if (control == null || (!controlToPageLookup.ContainsKey(control)) || dirtyPages.ContainsKey(controlToPageLookup[control])) return;

      XtraTabPage page = controlToPageLookup[control];

      dirtyPages[page] = true;

      if (!page.Text.EndsWith("*"))
        page.Text = string.Format("{0}*", page.Text);
    }


    private void OnAlternativeSelected(object sender, EventArgs e)
    {
      DevExpress.XtraTreeList.TreeList tree = sender as DevExpress.XtraTreeList.TreeList;

      if (tree == null)
        return;

      XtraTabPage page = tree.Tag as XtraTabPage;
      DataDrivenControlEx control = null;

      foreach (Control c in page.Controls)
      {
        if (c is DataDrivenControlEx)
        {
          control = c as DataDrivenControlEx;
          break;
        }
      }

      // Only a single selected child node holds a value; parent nodes have no ParentNode and are
      // ignored.
      if (control == null || tree.Selection.Count != 1 || tree.Selection[0].ParentNode == null)
        return;

      TreeListNode node = tree.Selection[0];
      IDataDrivenAttributeModel attribute = node.Tag as IDataDrivenAttributeModel;
      string attributeName = attribute.Name;

      if (!control.Renderers.ContainsKey(attributeName))
        return;

      IRenderer renderer = control.Renderers[attributeName] as IRenderer;
      object desiredValue = node.GetValue(0);

      // A prompt appears only when both the chosen value and the current value are one-to-many
      // collections and the current one is non-empty; otherwise the value is simply replaced.
      if (desiredValue is OneToManyCollection && renderer.Value is OneToManyCollection && (renderer.Value as OneToManyCollection).Count > 0)
      {
        // Need to prompt
        MessageBoxEx.Register();
        // The standard Yes, No and Cancel buttons are relabelled for this one prompt and restored
        // by Unregister.
        MessageBoxEx.Yes = "Merge";
        MessageBoxEx.No = "Replace";
        MessageBoxEx.Cancel = "Cancel";
        DialogResult result = MessageBox.Show("Would you like to merge these fields, rather than replace them?", DomainManager.Instance.Domain, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        MessageBoxEx.Unregister();
        if (result == DialogResult.Cancel) return;

        // Merge builds a new collection with the current FKId, current items first: current {A, B}
        // and chosen {C} give {A, B, C}.
        if (result == DialogResult.Yes)
        {
          // Merge
          OneToManyCollection merge = new OneToManyCollection((renderer.Value as OneToManyCollection).FKId);
          merge.AddRange(renderer.Value as OneToManyCollection);
          merge.AddRange(desiredValue as OneToManyCollection);
          renderer.Value = merge;
          return;
        }
      }

      // Reached for Replace, for non-collection values and when the current collection is empty.
      renderer.Value = desiredValue;
    }

    #endregion

    #region Designer

    /// <summary>
    /// Escape triggers cancelButton until a tab becomes dirty; FormClosing is wired here so the
    /// cancelClose veto works.
    /// </summary>
    private void InitializeComponent()
    {
      bottomPanel = new Panel();
      acceptButton = new Button();
      cancelButton = new Button();
      fillPanel = new Panel();
      bottomPanel.SuspendLayout();
      SuspendLayout();
      // 
      // bottomPanel
      // 
      bottomPanel.Controls.Add(acceptButton);
      bottomPanel.Controls.Add(cancelButton);
      bottomPanel.Dock = DockStyle.Bottom;
      bottomPanel.Location = new Point(0, 506);
      bottomPanel.Name = "bottomPanel";
      bottomPanel.Size = new Size(711, 39);
      bottomPanel.TabIndex = 0;
      // 
      // acceptButton
      // 
      acceptButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      acceptButton.Location = new Point(543, 3);
      acceptButton.Name = "acceptButton";
      acceptButton.Size = new Size(75, 23);
      acceptButton.TabIndex = 1;
      acceptButton.Text = "Merge";
      acceptButton.UseVisualStyleBackColor = true;
      // 
      // cancelButton
      // 
      cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      cancelButton.Location = new Point(624, 3);
      cancelButton.Name = "cancelButton";
      cancelButton.Size = new Size(75, 23);
      cancelButton.TabIndex = 0;
      cancelButton.Text = "Cancel";
      cancelButton.UseVisualStyleBackColor = true;
      // 
      // fillPanel
      // 
      fillPanel.Dock = DockStyle.Fill;
      fillPanel.Location = new Point(0, 0);
      fillPanel.Name = "fillPanel";
      fillPanel.Size = new Size(711, 506);
      fillPanel.TabIndex = 1;
      // 
      // DataDrivenMergeForm
      // 
      AcceptButton = acceptButton;
      CancelButton = cancelButton;
      FormClosing += OnFormClosing;
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(711, 545);
      Controls.Add(fillPanel);
      Controls.Add(bottomPanel);
      FormBorderStyle = FormBorderStyle.Sizable;
      Icon = CMS.Ui.Forms.Properties.Resources.App;
      Name = "DataDrivenMergeForm";
      bottomPanel.ResumeLayout(false);
      ResumeLayout(false);
    }

    #endregion
  }
}
