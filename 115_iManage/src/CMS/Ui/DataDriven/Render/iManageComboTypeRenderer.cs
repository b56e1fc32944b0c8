/*
 * Renders iManage document metadata fields as combo boxes in the data-driven form and keeps their
 * items and stored values in step with the iManage session. Initialise does all the setup: it
 * stops early when the plugin is off or the field is not in the configured visible list, loads the
 * class-to-subclass map or the custom-field items, rewrites a stored custom code into its display
 * text, fills the combo items and hooks the pop-up and leave handlers. Those handlers read the
 * class map and document info that Initialise stores, so they only work once it has run.
 */
namespace CMS.Ui.DataDriven.Render
{
    using CMS.Business.DataDriven;
    using CMS.Business.Doc;
    using CMS.Business.Util;
    using iManage.Jalravel.Interface;
    using iManage.Jalravel.Interface.Consts;
    using iManage.Jalravel.Interface.Plugin;
    using GARVARO.Integrations.iManageCloud.Domain;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// iManage-specific combo-type renderer.
    /// </summary>
    public class iManageComboTypeRenderer : ComboTypeRenderer, IRenderer
    {
        #region iManageComboTypeRenderer Fields
        /// <summary>
        /// iManage document Classes and Subclasses.
        /// </summary>
        private Dictionary<DocumentClass, List<DocumentSubclass>> classes = null;

        /// <summary>
        /// A reference to the CustomItem objects.
        /// </summary>
        private CustomItem[] customFields = null;

        /// <summary>
        /// A local reference to the iManageManagementSession object.
        /// </summary>
        private IiManageInterface iManageService = null;

        /// <summary>
        /// A local reference to the iManage-enabled Document Info object.
        /// </summary>
        private IDocumentInfo docInfo = null;
        #endregion

        #region iManageComboTypeRenderer Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="iManageComboTypeRenderer"/> class.
        /// </summary>
        public iManageComboTypeRenderer()
            : base()
        {
        }
        #endregion  // iManageComboTypeRenderer Constructors

        #region iManageComboTypeRenderer Event Handlers
        /// <summary>
        /// Handles the query of the element pop-up.
        /// </summary>
        /// <param name="sender">
        /// The object that triggered the event.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void ComboBox_QueryPopUp(object sender, CancelEventArgs e)
        {
            // On subsequent edits to Class, refresh the Subclass items accordingly
            if (string.Compare(this.comboBox.Name, "comboboxsubclass", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // The handler does nothing unless the info.object entry is a document info,
                // although the lookups below read the docInfo field stored by Initialise.
                IDocumentInfo info = this.configAttributes["info.object"] as IDocumentInfo;
                if (info != null)
                {
                    // Matches the class id stored in the document's "class" pair against the map
                    // keys; when nothing matches, FirstOrDefault yields a default pair whose Key
                    // is null.
                    var selectedClass
                        = this.classes.Where(c => c.Key.Id
                            == this.docInfo.AttributePairs["class"].Value.ToString()).FirstOrDefault().Key;
                    if (selectedClass == null)
                    {
                        // With no matching class, for example an empty or unknown class value, the
                        // subclass items are left untouched.
                        return;
                    }

                    // Rebuilding at pop-up time makes the list follow any change to Class made
                    // after Initialise filled it.
                    this.comboBox.Properties.Items.Clear();
                    this.comboBox.Properties.Items.AddRange((from s in this.classes[selectedClass]
                                                             select s.Id).ToList());
                    // Example: the class is switched from A to B while the subclass is "A1". "A1"
                    // is not among B's subclass ids, so both the edit value and the stored
                    // "subclass" pair are cleared, keeping the two consistent.
                    if (this.comboBox.EditValue == null || !(from sb in this.classes[selectedClass]
                                                             where sb.Id
                                                                == this.comboBox.EditValue.ToString()
                                                             select sb)
                                                             .Any())
                    {
                        this.comboBox.EditValue = null;
                        this.docInfo.AttributePairs["subclass"].Value = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when focus leaves the subclass combo and only warns: neither message changes the
        /// value or stops focus from moving.
        /// </summary>
        private void ComboBox_Leave(object sender, EventArgs e)
        {
            if (string.Compare(this.comboBox.Name, "comboboxsubclass", StringComparison.OrdinalIgnoreCase) == 0)
            {
                IDocumentInfo info = this.configAttributes["info.object"] as IDocumentInfo;
                if (info != null)
                {
                    var selectedClass
                        = this.classes.Where(c => c.Key.Id
                        == this.docInfo.AttributePairs["class"].Value.ToString()).FirstOrDefault().Key;
                    if (selectedClass == null)
                    {
                        return;
                    }

                    // A null or empty edit value skips this check; only a non-empty value absent
                    // from the current class's subclasses triggers the first warning.
                    if (this.comboBox.EditValue != null && !string.IsNullOrEmpty(this.comboBox.EditValue.ToString()) &&
                        !(from a in this.classes[selectedClass]
                         where a.Id
                            == this.comboBox.EditValue.ToString()
                          select a).Any())
                    {
                        MessageBox.Show("Subclass does not correspond with the class.", "iManage Document Metadata", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    // A null SubclassRequired counts as false. The test reads the stored
                    // "subclass" pair rather than the edit value, so it sees a value cleared by
                    // the pop-up handler; both warnings can show one after the other.
                    if (selectedClass.SubclassRequired.GetValueOrDefault() && string.IsNullOrEmpty(this.docInfo.AttributePairs["subclass"].Value.ToString()))
                    {
                        MessageBox.Show("Subclass is required for the selected Class.", "iManage Document Metadata", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }
        #endregion  // iManageComboTypeRenderer Event Handlers

        #region iManageComboTypeRenderer IRenderer Members
        /// <summary>
        /// Initialise with the specified Control config.
        /// </summary>
        /// <param name="configAttributes">
        /// A hash of configured attributes.
        /// </param>
        /// <returns>
        /// True if successful, otherwise false.
        /// </returns>
        public override bool Initialise(Hashtable configAttributes)
        {
            // Any exception during setup is logged and turned into a false result instead of
            // propagating.
            try
            {
                IDataDrivenAttributeModel configModel = configAttributes["info.attributemodel"] as IDataDrivenAttributeModel;
                // Only the class and subclass attributes need the iManage class map loaded below.
                var compatible = (string.Equals(configModel.Name, "class"))
                    || string.Equals(configModel.Name, "subclass");

                // With the plugin off, the renderer reports failure before touching the session or
                // the visibility attribute.
                if (!iManageDocumentStoragePlugin.Instance.IsEnabled)
                {
                    return false;
                }

                this.iManageService = iManageDocumentStoragePlugin.Instance.iManageMgmtSession;

                // The setting is a semicolon-separated list of SQL names, e.g.
                // "class;subclass;custom3"; a field is shown only on an exact, case-sensitive
                // match of its SqlName.
                string[] configuredFields = this.iManageService.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_DOCUMENT_VISIBLE_FIELDS, string.Empty)
                                                                .Split(';');

                bool found = configuredFields.Contains(configModel.SqlName);

                // The visibility attribute is written as "True" or "False" before the early
                // return, so hidden fields are still marked.
                if (configModel.UiControl.Attributes.ContainsKey("visibility"))
                {
                    configModel.UiControl.Attributes["visibility"] = found.ToString();
                }
                else
                {
                    configModel.UiControl.Attributes.Add("visibility", found.ToString());
                }

                if (!found)
                {
                    return false;
                }

                // class and subclass both require classes to exist
                if (compatible)
                {
                    // The class map comes from GetiManageClasses, falling back to
                    // GetDocumentClasses when that returns null or an empty map.
                    this.classes = this.iManageService.GetiManageClasses();
                    if (this.classes == null || !this.classes.Any())
                    {
                        this.classes = this.iManageService.GetDocumentClasses();
                    }
                }

                // A direct cast: an info.object of another type throws and ends in the catch
                // below.
                this.docInfo = (IDocumentInfo)configAttributes["info.object"];

                // custom fields
                if (configModel.SqlName.StartsWith("custom"))
                {
                    this.customFields = this.iManageService.GetCustoms(configModel.SqlName);
                    // The stored value of a custom field is taken as a custom item id; a missing
                    // pair or value gives null and skips the rewrite.
                    var alias = this.docInfo.AttributePairs[configModel.SqlName]?.Value?.ToString();
                    if (!string.IsNullOrEmpty(alias))
                    {
                        var target = this.customFields.Where(c => c.Id == alias).FirstOrDefault();
                        if (target != null)
                        {
                            // The id is rewritten in the same "Description (Id)" form used for the
                            // combo items below. For example, Description "Tax" and Id "T1" give
                            // "Tax (T1)", so the stored value matches an item.
                            var displayValue = string.Format("{0} ({1})", target.Description, target.Id);
                            this.docInfo.AttributePairs[configModel.SqlName].Value = displayValue;
                        }
                    }
                }
                // Both handlers are attached to every renderer but act only on the control named
                // comboboxsubclass.
                this.comboBox.QueryPopUp += new CancelEventHandler(this.ComboBox_QueryPopUp);
                this.comboBox.Leave += new EventHandler(this.ComboBox_Leave);

                // disallow editing of external fields
                if ((docInfo.Owner != InfoBase.INVALID_ID && !this.iManageService.IsLibraryInfoId(docInfo.ID)) || configModel.SqlName == "custom1" || configModel.SqlName == "custom2")
                {
                    // Editing is blocked when the document has an owner and its id is not a
                    // library info id, and always for custom1 and custom2.
                    this.Enabled = false;
                }

                // This reads the same entry as configModel, so the block runs whenever that value
                // is an attribute model.
                if (configAttributes["info.attributemodel"] is IDataDrivenAttributeModel configAttributeModel)
                {
                    // Items are cleared here so each branch below fills the list from scratch.
                    this.comboBox.Properties.Items.Clear();

                    // rename caption to iManage caption
                    if (configModel.SqlName.StartsWith("custom") && this.customFields != null && this.customFields.Any())
                    {
                        // Custom items are shown as "Description (Id)", matching the rewritten
                        // stored value.
                        this.comboBox.Properties.Items.AddRange(this.customFields.Select(s => $"{s.Description} ({s.Id})").ToList());
                        var captions = this.iManageService.GetiManageCaptions();
                        // The label title is replaced only when the captions map has an entry for
                        // this SqlName; the first entry's label is used and may be null.
                        if (captions.ContainsKey(configAttributeModel.SqlName))
                        {
                            var caption = captions[configAttributeModel.SqlName].FirstOrDefault()?.Label;

                            if (configModel.UiControl.Attributes.ContainsKey("label.title"))
                            {
                                configAttributeModel.UiControl.Attributes["label.title"] = caption;
                            }
                            else
                            {
                                configAttributeModel.UiControl.Attributes.Add("label.title", caption);
                            }
                        }
                    }

                    // Class items are the class ids, taken from the map keys.
                    if (configAttributeModel.Name == "class" && this.classes.Any())
                    {
                        this.comboBox.Properties.Items.AddRange(this.classes.Keys.Select(a => a.Id).ToList());
                    }
                    else if (configAttributeModel.Name == "subclass" && this.classes != null && this.classes.Any())
                    {
                        // Subclass items depend on the class already stored in the document, using
                        // the same null-Key rule as the handlers.
                        var selectedClass
                            = this.classes.Where(c => c.Key.Id
                            == this.docInfo.AttributePairs["class"].Value.ToString()).FirstOrDefault().Key;
                        if (selectedClass != null)
                        {
                            this.comboBox.Properties.Items.AddRange(this.classes[selectedClass].Select(s => s.Id).ToList());
                        }
                        else
                        {
                            // With no matching class, a single empty item is offered, so the list
                            // is not left empty.
                            this.comboBox.Properties.Items.Add(string.Empty);
                        }
                    }
                }
                // The base Initialise runs only after the items, visibility and label attributes
                // are set, and its result is returned.
                return base.Initialise(configAttributes);
            }
            catch (Exception ex)
            {
                // The inner exception, when present, is logged in place of the wrapper, to both
                // the CMS and iManage logs.
                if (ex.InnerException != null)
                {
                    CMSLogger.Logger.Error(ex.InnerException);
                    iManage.Jalravel.Interface.ImanageLoggerHelper.Instance.LogError(ex.InnerException);
                }
                else
                {
                    CMSLogger.Logger.Error(ex);
                    iManage.Jalravel.Interface.ImanageLoggerHelper.Instance.LogError(ex);
                }
                return false;
            }
        }

        /// <summary>
        /// Set the value of the attribute.
        /// </summary>
        /// <param name="value">
        /// A new attribute value.
        /// </param>
        /// <param name="notifyChanges">
        /// Signal new attribute value is to be committed if true.
        /// </param>
        public override void SetValue(object value, bool notifyChanges)
        {
            // Failures are logged and swallowed, so callers get no signal that the value was not
            // stored.
            try
            {
                ImanageLoggerHelper.Instance.LogInfo($"SetValue(value) with value = {value}");
                // The base setter runs first, and the document info pair is updated after it.
                base.SetValue(value, notifyChanges);
                IDataDrivenAttributeModel configModel = configAttributes["info.attributemodel"] as IDataDrivenAttributeModel;
                IDocumentInfo info = (IDocumentInfo)configAttributes["info.object"];
                // Custom fields are stored under their SQL name and others under the attribute
                // name, e.g. "class" or "subclass", which is what the handlers read.
                var sqlName = (configModel.SqlName.StartsWith("custom") ? configModel.SqlName : configModel.Name);
                // A null value throws here after the base call has already run, and lands in the
                // catch.
                info.AttributePairs[sqlName].Value = value.ToString();
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    CMSLogger.Logger.Error(ex.InnerException);
                    iManage.Jalravel.Interface.ImanageLoggerHelper.Instance.LogError(ex.InnerException);
                }
                else
                {
                    CMSLogger.Logger.Error(ex);
                    iManage.Jalravel.Interface.ImanageLoggerHelper.Instance.LogError(ex);
                }
            }
        }

        /// <summary>
        /// Translate the DD attribute to a display value
        /// </summary>
        /// <param name="attribute">
        /// An IDataDrivenAttribute.
        /// </param>
        /// <param name="info">
        /// An IDataDrivenInfo.
        /// </param>
        /// <returns>
        /// A string representing the attribute value.
        /// </returns>
        public new string ToDisplayValue(IDataDrivenAttribute attribute, IDataDrivenInfo info)
        {
            // Declared with new, so it passes straight through to the base and is only reached
            // through a reference typed as this class.
            return base.ToDisplayValue(attribute, info);
        }

        /// <summary>
        /// Gets the iManageComboTypeRenderer renderer control.
        /// </summary>
        /// <returns>
        /// Control for this iManageComboTypeRenderer. 
        /// </returns>
        protected override Control getValueControl()
        {
            // Adds nothing and returns the base control unchanged.
            return base.getValueControl();
        }
        #endregion  // iManageComboTypeRenderer IRenderer Members

        #region iManageComboTypeRenderer Disposable Members
        /// <summary>
        /// Releases the resources used by the ComboTypeRenderer.
        /// </summary>
        /// <param name="disposing">
        /// True to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only the base disposal runs; this class releases nothing of its own.
            base.Dispose(disposing);
        }
        #endregion  // iManageComboTypeRenderer Disposable Members
    }
}
