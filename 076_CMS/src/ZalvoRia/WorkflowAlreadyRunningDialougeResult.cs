/*
 * Three named outcomes, Continue, Stop and Skip, for callers to switch on.
 */
using CMS.Business.Util;

namespace ZalvoRia
{
    public enum WorkflowAlreadyRunningDialougeResult
    {
        Continue,
        Stop,
        Skip
    }
}
