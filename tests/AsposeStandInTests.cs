/*
 * Checks that the archive's document factory creates a Word document from a .docx template under
 * the target file's name, with a .doc extension. It reports the new name through its out parameter
 * and the new path through its ref parameter. The template is built with NPOI and the result is
 * read back with NPOI, so paragraph texts are compared, not bytes.
 */
using System;
using System.IO;
using System.Linq;
using CMS.Business.Archive;
using NPOI.XWPF.UserModel;
using Xunit;

namespace Program.Tests
{
    // 080: new archive Word documents (ArchiveDocumentFactory), read and written through the
    // Aspose.Words stand-in, which hands .docx to NPOI.
    public class AsposeStandInTests
    {
        [Fact]
        public void NewArchiveDocumentFromATemplateKeepsItsTextUnderADocName()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            try
            {
                var template = Path.Combine(folder, "letter.docx");
                var source = new XWPFDocument();
                source.CreateParagraph().CreateRun().SetText("Dear client");
                source.CreateParagraph().CreateRun().SetText("Yours faithfully");
                using (var stream = File.Create(template))
                    source.Write(stream);

                // The target ends in .txt: the factory swaps that for .doc, rewrites filename to
                // the new path and gives the bare file name in name.
                var filename = Path.Combine(folder, "note.txt");
                string name;
                Assert.True(ArchiveDocumentFactory.Instance.CreateWordDocument(ref filename, out name, template));

                Assert.Equal("note.doc", name);
                Assert.EndsWith("note.doc", filename);
                Assert.True(File.Exists(Path.Combine(folder, "note.doc")));
                using (var stream = File.OpenRead(filename))
                {
                    // The file is named .doc but still opens as a .docx package, so it keeps the
                    // template's format and text.
                    var created = new XWPFDocument(stream);
                    Assert.Equal(new[] { "Dear client", "Yours faithfully" }, created.Paragraphs.Select(p => p.Text).ToArray());
                }
            }
            finally
            {
                // The folder goes even when an assertion above fails.
                Directory.Delete(folder, true);
            }
        }
    }
}
