using System;
using System.Collections.Generic;
using System.IO;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow.Activities;
using Xunit;

namespace Program.Tests
{
    // The workflow activities (005, 028, 054) are Windows Workflow activities, which Mono cannot load:
    // what runs here is their requests as the request persistence stores and reloads them, and the
    // user-role export that an activity hands to DataManagement (002) when its workflow is exported.
    public class WorkflowActivityTests
    {
        [Fact]
        public void PrecedentRequestDataComesBackFromItsStoredTextAsTheReloadedRequestReadsIt()
        {
            var issued = new VelraFensPrecedentActivityRequestInfo(7, "Letters", Guid.NewGuid(), null, false, -1, null,
                new List<string> { "Letter A", "Letter B" }, new DocumentStatusAttribute(2, "Draft"), true, "Correspondence~2024", false, true);

            string stored = issued.DataFactory.Serialize(issued.Data);
            var reloaded = new VelraFensPrecedentActivityRequestInfo();
            reloaded.Data = reloaded.DataFactory.Deserialize(stored);

            var data = (VelraFensPrecedentActivityRequestData)reloaded.Data;
            Assert.Equal("Letter A:Letter B~Correspondence~2024", stored);
            Assert.Equal(new[] { "Letter A", "Letter B" }, data.Templates);
            Assert.Equal("Correspondence~2024", data.FolderName);
            Assert.Equal(string.Empty, reloaded.DataFactory.Serialize("not request data"));
        }

        [Fact]
        public void ANewFolderRequestsFolderNameComesBackFromItsStoredText()
        {
            var issued = new NewFolderActivityRequestInfo(4, "File the letters", Guid.NewGuid(), null, false, -1, null, "Correspondence", null);

            var reloaded = new NewFolderActivityRequestInfo();
            reloaded.Data = reloaded.DataFactory.Deserialize(issued.DataFactory.Serialize(issued.Data));

            Assert.Equal("Correspondence", ((NewFolderActivityRequestData)reloaded.Data).FolderName);
        }

        [Fact]
        public void AnActivitysUserRoleIsExportedAsAnEmptyRoleFileInTheActivitysFolder()
        {
            string root = Path.Combine(Path.GetTempPath(), "wfexport-" + Guid.NewGuid().ToString("N"));
            // The activity's folder as AActivityV2.Export names it: the export path and its name.
            string activityPath = string.Format("{0}\\{1}", root, "AssignPartner");

            Assert.True(DataManagement.ExportUserRole(activityPath, "Partner"));
            Assert.True(DataManagement.ExportUserRole(activityPath, "Partner"));
            Assert.True(DataManagement.ExportUserRole(string.Format("{0}\\{1}", root, "NoRole"), ""));

            Assert.Equal(new[] { "Partner.userrole" }, Array.ConvertAll(Directory.GetFiles(Path.Combine(root, "AssignPartner")), Path.GetFileName));
            Assert.Equal(0, new FileInfo(Path.Combine(root, "AssignPartner", "Partner.userrole")).Length);
            Assert.Empty(Directory.GetFiles(Path.Combine(root, "NoRole")));
            Directory.Delete(root, true);
        }

        [Fact]
        public void AnActivityWithSeveralUserRolesExportsOneRoleFileForEachRole()
        {
            string root = Path.Combine(Path.GetTempPath(), "wfexport-" + Guid.NewGuid().ToString("N"));

            Assert.True(DataManagement.ExportUserRole(string.Format("{0}\\{1}", root, "AssignStaff"), "Partner;Clerk"));

            string[] files = Array.ConvertAll(Directory.GetFiles(Path.Combine(root, "AssignStaff")), Path.GetFileName);
            Array.Sort(files);
            Assert.Equal(new[] { "Clerk.userrole", "Partner.userrole" }, files);
            Directory.Delete(root, true);
        }
    }
}
