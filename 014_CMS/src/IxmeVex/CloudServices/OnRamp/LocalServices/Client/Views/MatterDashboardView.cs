/*
 * Shows an HTML dashboard in an embedded browser for the client or matter picked elsewhere in the
 * shell. A client or matter change event stores the formatted entity and starts a background task.
 * That task maps the entity's ID to an integration ID and fetches the full record. A continuation
 * on the UI scheduler then builds the page: it extracts a template package, runs main.xslt over
 * XML built from the stored matter record, puts the css and js files from a "common" folder into
 * the head, and writes the HTML into the browser. Failures at any stage are sent out as a global
 * error-message event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Windows.Forms;
using IxmeVex.Jalravel.Interface.Services;
using CMS.Business.Client;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using CMS.Business.Case;
using CMS.Business.DataDriven.Case;
using CMS.EvlaLin.Interface.Utils;
using CMS.EvlaLin.Interface.Support;
using System.IO;
using System.Xml.Linq;

using System.Xml;
using System.Security.Policy;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Data;
using System.Threading.Tasks;
using System.Web;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors;







namespace IxmeVex.CloudServices.OnRamp.LocalServices.Client.Views
{
    [SmartPart]
    public partial class MatterDashboardView : 
        BaseView,
        IRibbonTabPageView
    {
        #region privates

        private FormattedMatter _localMatter;
        private IDataDrivenCaseInfo _localOeMatter;

        private FormattedClient _localClient;
        private IClientInfo _localOeClient;

        private ScriptService _scriptService;

        /// <summary>
        /// Captured when the view is constructed, so continuations scheduled on it run on the
        /// thread that built the view, normally the UI thread. FromCurrentSynchronizationContext
        /// throws if there is no synchronization context at that moment.
        /// </summary>
        private TaskScheduler _ui = TaskScheduler.FromCurrentSynchronizationContext();

        #endregion




        #region Constructor

        public MatterDashboardView()
        {
            InitializeComponent();
            _scriptService = new ScriptService(this);
            // Exposes ScriptService to page scripts as window.external, which is why that class is
            // marked ComVisible.
            webBrowser_Dashboard.ObjectForScripting = _scriptService;
           
        }

        #endregion



        #region IRibbonTabPageView

        public void OnPageActivate()
        {
           
        }
        public void OnPageDeactivate()
        {
            
        }
        public void OnPageLoad()
        {

        }

        #endregion

        #region Event Subscription

        [EventSubscription("BusinessCore.ClientEditClientChanged", ThreadOption.UserInterface)]
        public void OnClientChanged(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedClient> e)
        {
            // ThreadOption.UserInterface delivers this on the UI thread, so the field is set
            // before the background task that reads it starts.
            _localClient = e.Data;          
            LoadDataForClient();
        }

        [EventSubscription("BusinessCore.MatterEditMatterChanged", ThreadOption.UserInterface)]
        public void OnMatterChanged(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedMatter> e)
        {
            _localMatter = e.Data;            
            LoadDataForMatter();
        }

        #endregion




        private void LoadDataForClient()
        {
            string subject = "Client";
            // The lookup and fetch run off the UI thread. _ui pins the continuation back onto it,
            // because LoadDashboardPage touches the browser control.
            Task.Factory.StartNew(() =>
                {
                    int? id = IntegrationService.GetJalravelID(subject, _localClient.ClientID);
                    // A null ID means the entity has no mapping. Throwing here faults the task,
                    // and the continuation turns that into an error message instead of loading a
                    // page.
                    if (!id.HasValue)
                    {
                        throw new ApplicationException(
                            string.Format("Client {0} is not setup in Documents", _localClient.ClientID));
                    }
                    // Written on the worker thread and read only in the continuation, which starts
                    // after this task completes.
                    _localOeClient = ClientMgmtSession.Session.GetClientByID(id.Value);

                }).ContinueWith(t =>
                {
                    if (t.IsFaulted)
                    {
                        // t.Exception is the AggregateException wrapping whatever the background
                        // step threw. Returning skips the page load.
                        NotifyException(t.Exception);                        
                        return;
                    }
                    // Without this catch, an exception from the page build would only fault the
                    // unobserved continuation task, and nothing would be shown.
                    try
                    {
                        LoadDashboardPage();
                    }
                    catch (Exception ex)
                    {
                        NotifyException(ex);
                    }

                }, _ui);
        }

        private void LoadDataForMatter()
        {
            string subject = "Matter";
            Task.Factory.StartNew(() =>
                {
                    int? id = IntegrationService.GetJalravelID(subject, _localMatter.MatterID);
                    if (!id.HasValue)
                    {
                        throw new ApplicationException(
                            string.Format("Matter {0} is not setup in Documents", _localMatter.MatterID));
                    }

                    _localOeMatter = (IDataDrivenCaseInfo)DDCaseMgmtSession.Session.GetCaseByCaseID(id.Value); 

                }).ContinueWith(t =>
                {
                    if (t.IsFaulted)
                    {
                        NotifyException(t.Exception);
                        return;
                    }
                    try
                    {
                        LoadDashboardPage();
                    }
                    catch (Exception ex)
                    {
                        NotifyException(ex);
                    }

                }, _ui);
        }

        private void LoadDashboardPage()
        {
            // The template set is always requested for "matter", whichever event started the load.
            // The finally block below attempts to remove this extracted directory.
            String transformDir = GetTransformDir("matter");
            try
            {
                string mainXslt =Path.Combine(transformDir, "main.xslt");
                if (!File.Exists(mainXslt))
                {
                    throw new ApplicationException(String.Format("Cannot find file '{0}'", mainXslt));
                }

                // The page data always comes from the matter record, _localOeMatter.
                XDocument matterData = DataDrivenXmlUtils.BuildMatterDataDoc(_localOeMatter);                
                XDocument transformed = GetTransformedDocument(matterData, mainXslt);

                //Add css and javascript styles into the head section
                XElement head = transformed.Descendants("head").First();
                // Maps marker strings to raw css/js text. XElement text is XML-escaped on
                // serialization, so "a < b" in a script would become "a &lt; b". The markers are
                // swapped back for the raw text after ToString. The First() call above throws if
                // the transform output has no head element.
                Dictionary<string, string> rawContent = new Dictionary<string, string>();
                DirectoryInfo commonDir = new DirectoryInfo(Path.Combine(transformDir, "common"));
                if (commonDir.Exists)
                {
                    // Sorting by name gives a predictable inclusion order, e.g. 01-base.css is
                    // added before 02-theme.css. Files with other extensions are ignored.
                    var files = commonDir.GetFiles().OrderBy(fi => fi.Name);
                    foreach (FileInfo file in files)
                    {
                        // Case-insensitive compare, so "SITE.CSS" matches as well as "site.css".
                        if (String.Compare(file.Extension, ".css", true) == 0)
                        {
                            AddRawContentNode(head, CreateStylesheetNode(file), rawContent);
                        }
                        else if (String.Compare(file.Extension, ".js", true) == 0)
                        {
                            AddRawContentNode(head, CreateJavascriptNode(file), rawContent);
                        }
                    }
                }

                string html = transformed.ToString();
                foreach (KeyValuePair<string, string> entry in rawContent)
                {
                    // Each 32-hex-digit GUID marker appears once in the serialized text, so each
                    // Replace puts back exactly one file's content.
                    html = html.Replace(entry.Key, entry.Value);
                }
                DisplayHtml(html);
            }
            finally
            {
                try
                {
                    // Any failure to delete is ignored, so cleanup never replaces the page result
                    // or the original exception.
                    Directory.Delete(transformDir);
                }
                catch
                {
                    //swallow, it doesn't matter if this fails.
                }
            }


        }


        private void DisplayHtml(string html)
        {          
            // A Document object exists only after something has been loaded. Setting a placeholder
            // text first means OpenNew and Write below have a document to work on.
            webBrowser_Dashboard.DocumentText = "0";            
            webBrowser_Dashboard.Document.OpenNew(true);
            webBrowser_Dashboard.Document.Write(html);
            webBrowser_Dashboard.Refresh();          
           
        }

        private void AddRawContentNode(XElement head, XElement node, IDictionary<string, string> rawContent)
        {
            // Format "N" gives 32 hex digits with no dashes or braces, so the marker has no
            // characters that XML serialization would escape.
            string marker = Guid.NewGuid().ToString("N");
            rawContent[marker] = node.Value;
            // The node now holds only the marker. Its original text is kept in rawContent for the
            // later string replace.
            node.Value = marker;
            head.Add(node);
        }

        private XElement CreateStylesheetNode(FileInfo file)
        {
            string text = File.ReadAllText(file.FullName);
            return new XElement("style", text);
        }

        private XElement CreateJavascriptNode(FileInfo file)
        {
            string text = File.ReadAllText(file.FullName);
            return new XElement("script", text);
        }

        private HtmlElement CreateStylesheetElement(string filepath)
        {            
            // Builds the element on the live browser document. The file path is resolved against
            // the application base directory.
            HtmlElement headElement = webBrowser_Dashboard.Document.CreateElement("style");
            headElement.SetAttribute("type", "text/css");
            headElement.SetAttribute("text", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filepath)));
            return headElement;
        }

        private HtmlElement CreateJavascriptElement(string filepath)
        {            
            // Same as the stylesheet variant, but produces a script element with type
            // text/javascript.
            HtmlElement headElement = webBrowser_Dashboard.Document.CreateElement("script");
            headElement.SetAttribute("type", "text/javascript");
            headElement.SetAttribute("text", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filepath)));
            return headElement;
        }


        private XDocument GetTransformedDocument(XDocument dataDocument, string xsltFilePath)
        {
            // Load the xsl file. Adjust the filename as necessary.
            if (!Path.IsPathRooted(xsltFilePath))
            {
                // Relative paths are taken from the application base directory. LoadDashboardPage
                // already passes a rooted path built from a DirectoryInfo.FullName.
                xsltFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, xsltFilePath);
            }           
            FileStream xslFile = new FileStream(xsltFilePath, FileMode.Open,FileAccess.Read, FileShare.Read);

            // Load the xslt 
            XslCompiledTransform trans = new XslCompiledTransform();
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // With CloseInput set, disposing the reader in the using block also closes the
            // FileStream.
            readerSettings.CloseInput = true; // close the FileStream and clean up resources
            
            // XsltSettings(false, true) turns off the document() function and turns on embedded
            // script blocks. With a null resolver, external resources such as xsl:import are not
            // resolved.
            using (XmlReader reader = XmlReader.Create(xslFile,readerSettings))
            {
                //here we should disable the document() function
                trans.Load(reader, new XsltSettings(false, true), null);
            }

            // transform
            XDocument result = new XDocument();
            // The output is written into an XDocument, so the stylesheet must produce well-formed
            // XML with one root element; otherwise this throws.
            using (XmlWriter writer = result.CreateWriter())
            {
                trans.Transform(dataDocument.CreateNavigator(), writer);
            }

            return result;
        }



        private string GetTransformDir(string subject)
        {
            // The template package stream is unpacked to a directory, and its full path is handed
            // back to the caller, which owns deleting it.
            Stream templateSet = DashboardService.GetTemplateSet(subject);
            DirectoryInfo templateLoc = DashboardUtils.ExtractTemplatePackage(templateSet);
            return templateLoc.FullName;
        }


        private void NotifyException(Exception ex)
        {
            // Only ex.Message is passed on, as a StatusEventArgs on the global error topic; the
            // stack trace and inner exceptions are not.
            WorkItem.EventTopics["E:Infrastructure.Interface.ShowErrorMessage"]
                .Fire(this, new LANBEREX.SmartClient.Infrastructure.Interface.StatusEventArgs(ex.Message, null), null,
                      PublicationScope.Global);
        }

        #region IRibbonTabPageView Members

        public DevExpress.XtraBars.BarCheckItem TabBarItem
        {
            // Always null, so this view supplies no ribbon check item.
            get { return null; }
        }

        #endregion

        #region Service Dependencies

        /// <summary>
        /// Both services are injected by the CompositeUI object builder when the view is added to a
        /// WorkItem. They are null until then.
        /// </summary>
        [ServiceDependency]
        public IDashboardService DashboardService { get; set; }

        [ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }




        #endregion

        private void refreshButton_Click(object sender, EventArgs e)
        {
            // If both a client and a matter have been received, the client load wins.
            if (_localClient != null)
            {
                LoadDataForClient();
            }
            else if (_localMatter != null)
            {
                LoadDataForMatter();
            }           
                      
        }

       
    }


    [ComVisible(true)]
    public class ScriptService
    {
        /// <summary>
        /// Stored at construction; ShowContact does not read it.
        /// </summary>
        private MatterDashboardView _form;

        public ScriptService(MatterDashboardView form)
        {

            _form = form;

        }

        public void ShowContact(object contactId)
        {
            // Called from page script through window.external. A null contactId makes the ToString
            // call throw.
            MessageBox.Show(String.Format(
                    "Messaged called from javascript to show contact with ID {0}", contactId.ToString()));
        }
    }
}
