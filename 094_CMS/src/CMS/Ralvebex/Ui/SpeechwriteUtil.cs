/*
 * Opens a dictation request in the configured dictation service. With no document Guid, it first
 * shows a document picker for the case, and cancelling ends the call without opening anything. It
 * then builds a URL whose query holds the case reference, case name and document Guid, and hands
 * that URL to Process.Start.
 */
using System;
using CMS.Business.Util;
using CMS.Config;
using System.Diagnostics;
using CMS.Business.Doc;
using CMS.Ui;
using CMS.Ui.Forms;
using System.Web;
using System.Windows.Forms;
using CMS.Business.DataDriven;

namespace CMS.Ralvebex.Ui
{
    class SpeechwriteUtil
    {
        public void NewDictation(ICaseInfoDescriptor caseDes, Guid documentId)
        {
            if (documentId == Guid.Empty)
            {
                DocumentSelectionForm selectionForm = new DocumentSelectionForm(caseDes, true, true, false, false);
                selectionForm.StartPosition = FormStartPosition.CenterScreen;

                if (selectionForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // Only a value already boxed as a Guid is used; a text value gives Guid.Empty
                // here, unlike the document snap-in, which parses text.
                documentId = (selectionForm.SelectedDocument.GetAttributeForRole("cloud.uniqueid")?.Value as Guid?) ?? Guid.Empty;
            }
            // The configured URL is used when set; otherwise the built-in default is used.
            UriBuilder builder = new UriBuilder(CMSConfigurationSettings.GetConfigString("cms.integrations.speechwrite.url", "https://recorder.tpro.rocks/live/queue"));

            var queryString = HttpUtility.ParseQueryString(string.Empty);
            queryString["subjectId"] = (caseDes == null) ? string.Empty : caseDes.Reference;
            queryString["subjectName"] = (caseDes == null) ? string.Empty : caseDes.Name;
            // The Guid is written in its standard hyphenated text form.
            queryString["externalTemplate"] = documentId.ToString();
            // Values are placed raw into the query collection, whose ToString
            // encodes them.
            builder.Query = queryString.ToString();
            string uri = builder.ToString();

            Process.Start(uri);
        }
    }
}
