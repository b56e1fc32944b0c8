/*
 * Connects a decimal field on a data-driven form to iManage, and decides whether the field is
 * shown before the base renderer sets it up. Initialise returns false when the iManage plugin is
 * off, when the field's SqlName is not in the configured visible-fields list, or when any step
 * throws. Otherwise it edits the attribute model's UiControl attributes: the visibility flag, an
 * optional iManage caption and a default for decimal.places. Only after these edits does it pass
 * the same config table to the base renderer.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.DataDriven;
using iManage.Jalravel.Interface;
using iManage.Jalravel.Interface.Plugin;
using iManage.Jalravel.Interface.Consts;

namespace CMS.Ui.DataDriven.Render
{
    public class iManageDecimalTypeRenderer : DecimalTypeRenderer, IRenderer
    {
        /// <summary>
        /// Session taken from the plugin in Initialise; it is null until Initialise gets that far.
        /// </summary>
        private IiManageInterface iManageService;
        /// <summary>
        /// Document from the "info.object" entry; it is read only once the field is known to be
        /// visible.
        /// </summary>
        private IDocumentInfo docInfo;
        public iManageDecimalTypeRenderer() : base() { }
        public override bool Initialise(Hashtable configAttributes)
        {
            try
            {
                IDataDrivenAttributeModel attributeModel = configAttributes["info.attributemodel"] as IDataDrivenAttributeModel;
                if (!iManageDocumentStoragePlugin.Instance.IsEnabled) return false;
                iManageService = iManageDocumentStoragePlugin.Instance.iManageMgmtSession;
                // The setting is split on ';' and matched exactly. With "custom1;custom3", only
                // custom1 and custom3 are shown, and " custom3" with a leading space would not
                // match. An empty setting yields one empty entry, so every named field is hidden.
                string[] visibleFields = iManageService.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_DOCUMENT_VISIBLE_FIELDS, string.Empty).Split(';');
                bool isVisible = visibleFields.Contains(attributeModel.SqlName);
                // Writes "True" or "False" before the hidden-field return, so the model records
                // the result either way.
                if (attributeModel.UiControl.Attributes.ContainsKey("visibility"))
                {
                    attributeModel.UiControl.Attributes["visibility"] = isVisible.ToString();
                }
                else
                {
                    attributeModel.UiControl.Attributes.Add("visibility", isVisible.ToString());
                }
                if (!isVisible) return false;
                docInfo = (IDocumentInfo)configAttributes["info.object"];
                // && binds before ||, so custom1 and custom2 are always read-only. Other fields
                // are read-only only when the document has a valid owner and its ID is not a
                // library info ID.
                if (docInfo.Owner != InfoBase.INVALID_ID && !iManageService.IsLibraryInfoId(docInfo.ID) || attributeModel.SqlName == "custom1" || attributeModel.SqlName == "custom2")
                {
                    Enabled = false;
                }

                // Only fields whose SqlName starts with "custom" get an iManage caption. If the
                // caption array is empty, the label title is set to null.
                if (configAttributes["info.attributemodel"] is IDataDrivenAttributeModel && attributeModel.SqlName.StartsWith("custom"))
                {
                    var captions = iManageService.GetiManageCaptions();
                    if (captions.ContainsKey(attributeModel.SqlName))
                    {
                        var caption = (GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes.ApiCaption)captions[attributeModel.SqlName].FirstOrDefault();
                        if (attributeModel.UiControl.Attributes.ContainsKey("label.title"))
                        {
                            attributeModel.UiControl.Attributes["label.title"] = caption?.Label;
                        }
                        else
                        {
                            attributeModel.UiControl.Attributes.Add("label.title", caption?.Label);
                        }
                    }
                }
                // Defaults to one decimal place on a visible field whose form definition sets none.
                if (!attributeModel.UiControl.Attributes.ContainsKey("decimal.places"))
                {
                    attributeModel.UiControl.Attributes["decimal.places"] = "1";
                }
                // Called last, so the base setup runs after the visibility, label and
                // decimal-places edits.
                return base.Initialise(configAttributes);
            }
            catch (Exception ex)
            {
                // Logs the inner exception if there is one, otherwise the exception itself, to
                // both loggers. It then returns false, like the other refusal paths.
                if (ex.InnerException != null)
                {
                    CMSLogger.Logger.Error(ex.InnerException);
                    ImanageLoggerHelper.Instance.LogError(ex.InnerException);
                }
                else
                { 
                    CMSLogger.Logger.Error(ex);
                    ImanageLoggerHelper.Instance.LogError(ex);
                }
                return false;
            }
        }

        /// <summary>
        /// Delegates unchanged to the base control.
        /// </summary>
        protected override Control getValueControl()
        {
            return base.getValueControl();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
