/*
 * Checks two rules the approval setup keeps on its UI entities. Switching a step to a matter's
 * responsible person drops its assigned group and marks it for matter items. Validating a stream
 * renumbers its steps by rank.
 */
using System;
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.Views.ApprovalSetupView;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using Xunit;

namespace Program.Tests
{
    // 107 (the accounting module's views): the approval setup's rules as its screen edits them.
    public class AccountingViewsTests
    {
        [Fact]
        public void ApprovalStep_AssigneeRules()
        {
            var group = Guid.NewGuid();
            // The step starts as a user-or-group step, so setting a security entity that wraps a
            // group makes AssigneeSID that group's SecurityGuid.
            var step = new UIApprovalStep { AssigneeType = (short)ApprovalAssigneeType.UserOrGroup };
            step.AssigneeSecurityEntity = new UISecurityEntity(new Group { GroupName = "Partners", SecurityGuid = group });
            Assert.Equal(group, step.AssigneeSID);
            // NotEqual(true) passes for both false and null, so an unset flag is accepted here.
            Assert.NotEqual(true, step.AppliesToMatterRelated);

            // A matter's person takes the step: the group goes and the step applies to matter items.
            step.AssigneeType = (short)ApprovalAssigneeType.ResponsiblePerson;
            Assert.Null(step.AssigneeSecurityEntity);
            Assert.Null(step.AssigneeSID);
            Assert.Equal(true, step.AppliesToMatterRelated);
        }

        [Fact]
        public void ApprovalStream_ValidateRenumbersSteps()
        {
            var stream = new UIApprovalStream();
            foreach (var index in new long[] { 9, 3, 7 })
                stream.Steps.Add(new UIApprovalStep { OrderIndex = index });

            stream.Validate();

            // The numbers become each step's rank among the old ones while the list keeps its
            // order: 3 ranks 0, 7 ranks 1 and 9 ranks 2, so 9, 3, 7 reads 2, 0, 1.
            Assert.Equal(new long[] { 2, 0, 1 }, stream.Steps.Select(s => s.OrderIndex).ToArray());
        }
    }
}
