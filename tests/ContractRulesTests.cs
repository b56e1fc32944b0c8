using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.Accounting.Resources;
using Xunit;

namespace Program.Tests
{
    // The contracts' rules that run without a server: change tracking of the lists the services
    // return (023), the data-contract serializer of the service operations (105) and the accounting
    // texts and formats (032).
    public class ContractRulesTests
    {
        [Fact]
        public void ATrackingListRecordsWhatWasAddedChangedAndRemoved()
        {
            var kept = new Row();
            var removed = new Row();
            var list = new ItemTrackingList<Row>(new List<Row> { kept, removed });
            var added = new Row();
            var addedThenRemoved = new Row();

            list.Add(added);
            list.Add(addedThenRemoved);
            list.Remove(addedThenRemoved);
            list.Remove(removed);
            kept.Name = "changed";

            Assert.Equal(new[] { added }, list.GetChanges(EntityChangeType.Added));
            Assert.Equal(new[] { kept }, list.GetChanges(EntityChangeType.Updated));
            Assert.Equal(new[] { removed }, list.GetChanges(EntityChangeType.Deleted));
            Assert.Equal(new[] { kept, added }, list.ToArray());
        }

        [Fact]
        public void ARowEditedThenRemovedIsPutBackAsItWasWhenTheChangesAreRejected()
        {
            var row = new Row { Name = "saved" };
            var list = new ItemTrackingList<Row>(new List<Row> { row });

            row.BeginEdit();
            row.Name = "edited";
            list.Remove(row);
            list.RejectChanges();

            Assert.Equal(new[] { row }, list.ToArray());
            Assert.False(list.HasChanges);
            Assert.Equal("saved", row.Name);
        }

        [Fact]
        public void TheOperationSerializerKnowsTheDomainEntities()
        {
            var serializer = HttpSerializerOperationBehavior.CreateDataContractSerializer(typeof(EntityBase), "value", "urn:test", null);
            var matter = new Matter { MatterID = 42, MatterNumber = "M-42" };

            var stream = new MemoryStream();
            using (var writer = XmlDictionaryWriter.CreateTextWriter(stream, System.Text.Encoding.UTF8, false))
            {
                serializer.WriteObject(writer, matter);
            }

            stream.Position = 0;
            var read = Assert.IsType<Matter>(serializer.ReadObject(stream));
            Assert.Equal(42, read.MatterID);
            Assert.Equal("M-42", read.MatterNumber);
        }

        [Fact]
        public void TheAccountingTextsAndFormatsAreShipped()
        {
            Assert.Contains("Smith", string.Format(MemoResources.OfficeReceipt, "Smith"));
            Assert.EndsWith("CR", string.Format(System.Globalization.CultureInfo.InvariantCulture, FormatResources.CurrencyDebitCredit, -5m));
            Assert.EndsWith("DR", string.Format(System.Globalization.CultureInfo.InvariantCulture, FormatResources.CurrencyDebitCredit, 5m));
            Assert.False(string.IsNullOrEmpty(UIResources.TrustReceipt));
        }

        private sealed class Row : INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
        {
            private string name;
            private string before;

            public event PropertyChangingEventHandler PropertyChanging;

            public event PropertyChangedEventHandler PropertyChanged;

            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    PropertyChanging?.Invoke(this, new PropertyChangingEventArgs("Name"));
                    this.name = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Name"));
                }
            }

            public void BeginEdit()
            {
                before = before ?? name;
            }

            public void CancelEdit()
            {
                if (before != null)
                    Name = before;
            }

            public void EndEdit()
            {
                before = null;
            }
        }
    }
}
