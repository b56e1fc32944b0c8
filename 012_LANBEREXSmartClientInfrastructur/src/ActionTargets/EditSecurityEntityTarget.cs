/*
 * Action payload naming the security entity to edit, plus a SelfManage flag for the receiver to
 * read.
 */
using LANBEREX.Infrastructure.Domain;


namespace LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets
{
    public class EditSecurityEntityTarget
    {
        public ISecurityEntity Entity { get; set; }

        public bool SelfManage { get; set; }

    }
}
