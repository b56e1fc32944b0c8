/*
 * Plugin contract for case references: NextReference and PeekNextReference take a case, and
 * OverwriteExistingReference and IsSupported are read-only flags.
 */
using CMS.Business.DataDriven.Case;

namespace CMS.Business.Plugin
{
    public interface ICaseReferencePlugin : IPlugin
    {
        bool OverwriteExistingReference
        {
            get;
        }

        string NextReference(IDataDrivenCaseInfo caseinfo);

        string PeekNextReference(IDataDrivenCaseInfo caseinfo);

        bool IsSupported
        {
            get;
        }
    }
}
