using System;
using System.Collections.Generic;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow.Activities;
using Xunit;

namespace Program.Tests
{
    // The workflow activities' requests (005, 054) as the request persistence stores and reloads them.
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
    }
}
