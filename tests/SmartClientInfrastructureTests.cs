using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using Xunit;

namespace Program.Tests
{
    // 010/012/017/024/052: the smart client's infrastructure (decorators, security entities, the
    // action catalog, the module's views and services) as the client's modules join them.
    public class SmartClientInfrastructureTests
    {
        [Fact]
        public void DecoratedListTracksEditsAndMirrorsAddsAndRemovesOntoTheEntities()
        {
            var labels = new List<Label> { new Label { LabelID = 1, Name = "Urgent" }, new Label { LabelID = 2, Name = "Billing" } };
            var list = new DecoratedItemTrackingList<Label, LabelDecorator>(labels, l => new LabelDecorator(l));

            list[0].Name = "Very urgent";
            var added = new LabelDecorator(new Label { Name = "Trust" });
            list.Add(added);
            var removed = list[1];
            list.Remove(removed);

            Assert.Equal("Very urgent", labels[0].Name);
            Assert.Equal(new[] { "Very urgent", "Trust" }, labels.Select(l => l.Name));
            Assert.Same(list[0], list.GetChanges(EntityChangeType.Updated).Single());
            Assert.Same(added, list.GetChanges(EntityChangeType.Added).Single());
            Assert.Same(removed, list.GetChanges(EntityChangeType.Deleted).Single());
        }
    }
}
