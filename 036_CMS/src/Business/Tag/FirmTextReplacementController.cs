/*
 * Produces a firm's attribute replacements in up to three contexts: the given one, the empty one
 * and "Firm", each added once. For context "Supplier" the passes run for "Supplier", "" and
 * "Firm". For context "Firm" they run only for "Firm" and "". The firm is matched on Model.ID
 * without regard to case.
 */
using CMS.Business.DataDriven;
using CMS.Business.Util;
using System.Collections.Generic;
using System.Linq;

namespace CMS.Business.Tag
{
    public class FirmTextReplacementController : TextReplacementControllerBase, ITextReplacementController
    {
        public FirmTextReplacementController()
        {
        }

        #region ITextReplacementController implementation
        public bool Convert(TextReplacementState state, IInfo info, string context, OneToManyReplacementAlignment alignment, ref TextReplacementObject textReplacementObject)
        {
            IDataDrivenInfo ddInfo = info as IDataDrivenInfo;
            if (ddInfo == null || 0 != string.Compare(ddInfo.Model.ID, KnownDataDrivenEntities.FIRM, true))
            {
                return false;
            }
            TextReplacementLogUtil.Debug(string.Format("Firm Convert({0})", info.ID));
            
            List<string> contexts = new List<string>() { context };
            if ( !contexts.Contains(string.Empty))
            {
                contexts.Add(string.Empty);
            }
            if ( !contexts.Contains("Firm"))
            {
                contexts.Add("Firm");
            }

            // The visit and the registered "Firm" context are opened before the passes and closed
            // afterwards in reverse order, so they cover every pass.
            state.StartVisit(ddInfo);
            state.RegisterContext(ddInfo, "Firm");
            // Get firm replacements in relevant contexts
            foreach (string c in contexts)
            {
                GetAttributesTextReplacements(state, c, alignment, ddInfo, state.GetReplacementAttributes(ddInfo), textReplacementObject);
            }
            state.UnregisterContext(ddInfo, "Firm");
            state.EndVisit(ddInfo);
            return true;
        }
        #endregion
    }
}
