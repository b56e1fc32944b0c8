using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.ApplicationUpdater.Client;
using SelbeRa.ApplicationUpdater.Interface;
using Xunit;
using Task = LANBEREX.Infrastructure.Domain.Task;

namespace Program.Tests
{
    // 108/066/021 (the smart client's business core and accounting entities) and 072 (the application
    // updater client), as the modules use them.
    public class SmartClientBusinessCoreTests
    {
        private class Licences : ILicenseRegistryService
        {
            public ApplicationLicense[] Granted = new ApplicationLicense[0];
            public ApplicationLicense[] GetLicenses() { return Granted; }
        }

        private class UpdateServer : IApplicationUpdaterService
        {
            public readonly List<string> Asked = new List<string>();
            public PackageManifest InstalledSeen;

            public UpdateInstruction GetUpdateManifest(string licenseKey, string applicationId, PackageManifest installedPackage)
            {
                Asked.Add(licenseKey + "/" + applicationId);
                InstalledSeen = installedPackage;
                return new UpdateInstruction { Action = UpdateActions.DownloadAndInstall };
            }

            public Stream DownloadImage(string requestKey, byte[] existingImageHash)
            {
                throw new NotSupportedException();
            }
        }

        private static PackageManifest Package(string code, string version, string file)
        {
            return new PackageManifest { Application = new ApplicationInfo { ApplicationCode = code, ApplicationName = code }, Version = version, FileName = file };
        }

        [Fact]
        public void UpdatesAreAskedForOnlyForLicensedApplicationsWithTheInstalledPackage()
        {
            string code = "Test" + Guid.NewGuid().ToString("N");
            var server = new UpdateServer();
            var licences = new Licences();
            var client = new ApplicationUpdaterClient { ApplicationUpdaterService = server, LicenseRegistryService = licences };

            Assert.Equal(UpdateActions.NoAction, client.CheckForUpdates(code).Action);
            Assert.Empty(server.Asked);

            ManifestStore.SaveManifest(code, Package(code, "1.0", "setup.msi"));
            licences.Granted = new[] { new ApplicationLicense { ApplicationID = code, LicenseKey = "KEY" } };
            Assert.Equal(UpdateActions.DownloadAndInstall, client.CheckForUpdates(code).Action);
            Assert.Equal(new[] { "KEY/" + code }, server.Asked);
            Assert.Equal("1.0", server.InstalledSeen.Version);
        }

        [Fact]
        public void UpdateIsFetchedFromItsLocationIntoTheUpdaterFolderAndHandedToTheInstaller()
        {
            string code = "Test" + Guid.NewGuid().ToString("N");
            string source = Path.Combine(Path.GetTempPath(), code);
            Directory.CreateDirectory(Path.Combine(source, code, "2.0"));
            File.WriteAllText(Path.Combine(source, code, "2.0", "setup.msi"), "installer");
            var instruction = new UpdateInstruction { Action = UpdateActions.DownloadAndInstall, Location = new Uri(source), LatestPackage = Package(code, "2.0", "setup.msi") };
            var client = new ApplicationUpdaterClient();

            // No Windows Installer runs here, so the update stops at the installer with the image in place.
            var error = Assert.Throws<ApplicationUpdaterException>(() => client.ProcessUpdate(instruction));
            var processor = new MsiProcessor();
            processor.Init(instruction, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EvlaLinUpdater"), WindowsInstaller.MsiUILevel.msiUILevelBasic);
            Assert.Equal("installer", File.ReadAllText(processor.ImagePath));
            Assert.EndsWith("/qb", processor.Arguments);
            Assert.Equal("2.0", ManifestStore.GetCurrentManifest(code).Version);
        }

        [Fact]
        public void UpdatePackageCannotBeWrittenOutsideTheUpdaterFolder()
        {
            string code = "Test" + Guid.NewGuid().ToString("N");
            var instruction = new UpdateInstruction { Action = UpdateActions.DownloadAndInstall, Location = new Uri(Path.GetTempPath()), LatestPackage = Package(code, "1.0", "../../" + code + ".msi") };

            var error = Assert.Throws<ApplicationUpdaterException>(() => new ApplicationUpdaterClient().ProcessUpdate(instruction));
            Assert.IsType<InvalidDataException>(error.InnerException);
        }

        [Fact]
        public void UncheckedTaskGoesBackInProgress()
        {
            var task = new FormattedTask(new Task { TaskStatus = (short)TaskStatusType.OnHold });
            task.Completed = true;
            Assert.Equal((short)TaskStatusType.Completed, task.TaskStatus);
            task.Completed = false;
            Assert.Equal((short)TaskStatusType.InProgress, task.TaskStatus);
        }

        [Fact]
        public void MatterIsWrittenAsDocumentXmlWithItsClientAndAssociates()
        {
            var person = new Entity { EntityID = 7, EntityTypeID = (short)EntityType.Individual, FirstName = "Ann", LastName = "Lee" };
            var matter = new Matter { MatterID = 3, MatterNumber = "M-1", Details = "Sale", Client = new Client { ClientID = 2, ClientNumber = "C-9", Entity = person } };
            matter.MatterAssociates.Add(new MatterAssociate { AssociationName = "Other Side", Entity = person });
            var text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(text))
            {
                new FormattedMatter(matter).WriteXml(writer);
            }

            var xml = new XmlDocument();
            xml.LoadXml(text.ToString());
            Assert.Equal("M-1", xml.SelectSingleNode("/Matter/@MatterNumber").Value);
            Assert.NotNull(xml.SelectSingleNode("/Matter/Client/Entity[@LastName='Lee']"));
            Assert.NotNull(xml.SelectSingleNode("/Matter/Associates/OtherSide[@FirstName='Ann']"));
        }

        [Fact]
        public void MatterSummaryReadsTheAmountsUnderTheNamesTheServerSends()
        {
            var summary = new MatterAccountSummary
            {
                SummaryAmounts = new Dictionary<SummaryAmountType, Amount>
                {
                    { SummaryAmountType.TrustBalance, new Amount(120m) },
                    { SummaryAmountType.ControlledMoniesBalance, new Amount(30m) },
                    { SummaryAmountType.UnbilledDisbursementTotal, new Amount(45m) }
                }
            };

            var ui = new UIMatterAccountSummary(summary);
            Assert.Equal(120m, ui.TrustBalance);
            Assert.Equal(30m, ui.ControlledMoniesBalance);
            Assert.Null(ui.OfficeBalance);
        }
    }
}
