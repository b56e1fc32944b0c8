/*
 * Form view contract: a caller pushes in undertaking descriptors and a case descriptor, and reads
 * nothing back.
 */
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Undertaking.Shared;

namespace CMS.Undertaking.Ui
{
    public interface IUndertakingsFormView
    {
        List<IUndertakingDescriptor> Undertakings { set; }
        void SetCaseDescriptor(ICaseInfoDescriptor caseDescriptor);
    }
}
