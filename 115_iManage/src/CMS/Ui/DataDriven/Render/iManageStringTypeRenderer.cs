/*
 * Connects a text field on a data-driven form to iManage, and decides whether the field is shown
 * before the base string renderer sets it up. Initialise returns false when the iManage plugin is
 * off, when the field's SqlName is not in the configured visible-fields list, or when any step
 * throws. Otherwise it records the visibility flag and, for custom fields, an iManage caption in
 * the attribute model's UiControl attributes. It then passes the same config table to the base
 * renderer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Collections;
using System.Windows.Forms;

using CMS.Ui.DataDriven;

using LANBEREX.WebService.ServiceContracts;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Util;
using iManage.Jalravel.Interface;
using iManage.Jalravel.Interface.Plugin;
using iManage.Jalravel.Interface.Consts;
using GARVARO.Integrations.iManageCloud.Domain;
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace CMS.Ui.DataDriven.Render
{
    public class iManageStringTypeRenderer : StringTypeRenderer, IRenderer
    {
        /// <summary>
        /// Session taken from the plugin in Initialise; it is null until then.
        /// </summary>
        private IiManageInterface iManageService;
        /// <summary>
        /// Document from the "info.object" entry; it is read only for a visible field.
        /// </summary>
        private IDocumentInfo docInfo;
        public iManageStringTypeRenderer() : base() { }
        public override bool Initialise(Hashtable configAttributes)
        {
            try
            {
                IDataDrivenAttributeModel attributeModel = configAttributes["info.attributemodel"] as IDataDrivenAttributeModel;
                if (!iManageDocumentStoragePlugin.Instance.IsEnabled) return false;
                iManageService = iManageDocumentStoragePlugin.Instance.iManageMgmtSession;
                // The setting is split on ';' and matched exactly. With "custom1;custom3", custom3
                // is visible, but " custom3" with a leading space would not match. An empty
                // setting hides every named field.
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

                // Only fields whose SqlName starts with "custom" look up an iManage caption. If
                // the caption array is empty, the label title becomes null.
                if (configAttributes["info.attributemodel"] is IDataDrivenAttributeModel && attributeModel.SqlName.StartsWith("custom"))
                {
                    Dictionary<string, Caption[]> captions = iManageService.GetiManageCaptions();
                    if (captions.ContainsKey(attributeModel.SqlName))
                    {
                        ApiCaption caption = captions[attributeModel.SqlName].FirstOrDefault();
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
                // Called last, so the base setup sees the visibility and label edits.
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
