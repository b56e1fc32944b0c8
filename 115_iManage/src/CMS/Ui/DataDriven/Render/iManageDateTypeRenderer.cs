namespace CMS.Ui.DataDriven.Render
{
    using System;
    using System.Collections;
    using System.Linq;
    using System.Windows.Forms;
    using CMS.Business.DataDriven;
    using CMS.Business.Doc;
    using CMS.Business.Util;
    using iManage.Jalravel.Interface;
    using iManage.Jalravel.Interface.Consts;
    using iManage.Jalravel.Interface.Plugin;
    using GARVARO.Integrations.iManageCloud.Domain;

    /// <summary>
    /// iManage-specific date-type renderer.
    /// </summary>
    public class iManageDateTypeRenderer : DateTypeRenderer, IRenderer
    {
        /// <summary>
        /// A local reference to the iManageManagementSession object.
        /// </summary>
        private IiManageInterface iManageService = null;

        /// <summary>
        /// A local reference to the iManage-enabled Document Info object.
        /// </summary>
        private IDocumentInfo docInfo = null;

        #region iManageDateTypeRenderer Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="iManageDateTypeRenderer"/> class.
        /// </summary>
        public iManageDateTypeRenderer()
            : base()
        {
        }
        #endregion  // iManageDateTypeRenderer Constructors

        #region iManageDateTypeRenderer IRenderer Members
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
            // Any failure is logged and returned as false, so the date field is not rendered.
            try
            {
                IDataDrivenAttributeModel configModel = configAttributes["info.attributemodel"] as IDataDrivenAttributeModel;

                if (!iManageDocumentStoragePlugin.Instance.IsEnabled)
                {
                    return false;
                }

                this.iManageService = iManageDocumentStoragePlugin.Instance.iManageMgmtSession;

                // The visible-fields setting is split on ';' and matched exactly against SqlName.
                // An empty setting hides the field.
                string[] configuredFields = this.iManageService.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_DOCUMENT_VISIBLE_FIELDS, string.Empty)
                                                               .Split(';');
                bool found = configuredFields.Contains(configModel.SqlName);

                // Visibility is recorded on the model before the early return, so hidden fields
                // carry "False".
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

                this.docInfo = (IDocumentInfo)configAttributes["info.object"];
                
                // disallow editing of external fields
                if ((docInfo.Owner != InfoBase.INVALID_ID && !this.iManageService.IsLibraryInfoId(docInfo.ID)) || configModel.SqlName == "custom1" || configModel.SqlName == "custom2")
                {
                    this.Enabled = false;
                }

                // rename caption to iManage caption
                if (configAttributes["info.attributemodel"] is IDataDrivenAttributeModel configAttributeModel &&
                    configModel.SqlName.StartsWith("custom"))
                {
                    var captions = this.iManageService.GetiManageCaptions();
                    if (captions.ContainsKey(configAttributeModel.SqlName))
                    {
                        // The first caption entry's label is used. A missing label leaves the
                        // title null.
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

                // The base setup runs after the visibility and caption attributes are set, so it
                // picks them up.
                return base.Initialise(configAttributes);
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
                return false;
            }
        }

        /// <summary>
        /// Gets the iManageDateTypeRenderer renderer control.
        /// </summary>
        /// <returns>
        /// Control for this iManageDateTypeRenderer. 
        /// </returns>
        protected override Control getValueControl()
        {
            return base.getValueControl();
        }
        #endregion  // iManageDateTypeRenderer IRenderer Members

        #region iManageDateTypeRenderer Disposable Members
        /// <summary>
        /// Releases the resources used by the DateTypeRenderer.
        /// </summary>
        /// <param name="disposing">
        /// True to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion  // iManageDateTypeRenderer Disposable Members
    }
}
