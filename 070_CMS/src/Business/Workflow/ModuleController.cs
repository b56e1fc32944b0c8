/*
 * Module controller whose Run adds nothing to the base class; Module.Load calls it at startup.
 */
using CMS.Business.Workflow;
using LANBEREX.SmartClient.Infrastructure.Library;

namespace CMS.Business.Workflow
{
    public class ModuleController : LANBEREX.SmartClient.Infrastructure.Library.ModuleController
    {
        public override void Run()
        {
            base.Run();
        }
    }
}
