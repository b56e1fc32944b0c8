/*
 * Loads a workflow from a XOML file into a workflow designer host and writes it back. Callers set
 * Xoml to the file path before loading. PerformLoad deserializes the markup, registers the root
 * and every nested activity with the host's container, and then activates the host. Flush
 * serializes the root activity back to the same path and raises WorkflowSaved. Initialize installs
 * toolbox, property-value UI, type-provider and menu-command services on the host, and Dispose
 * removes services from the host before the base loader is disposed; changes reported by the
 * property-value UI service are forwarded as WorkflowChanged.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using System.Text;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using CMS.Business.Util;
using System.IO;
using System.Drawing.Design;
using CMS.Ui.Workflow.Activities;
using System.Workflow.ComponentModel.Design;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;

namespace CMS.Ui.Workflow.Designer
{
    /// <summary>
    /// Configures a WorkflowDesignerLoader that loads and saves the workflow
    /// from and to the XOML file set in <see cref="Xoml"/>.
    /// <see cref="GetFileReader"/> and <see cref="GetFileWriter"/> open files as UTF-8 text.
    /// </summary>
    public sealed class WorkflowLoader : WorkflowDesignerLoader
    {
        /// <summary>
        /// Raised from OnWorkflowChanged whenever the property-value UI service reports changed
        /// items.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler WorkflowChanged;
        /// <summary>
        /// Raised at the end of PerformFlush, unless the target file carries the read-only
        /// attribute.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler WorkflowSaved;
        /// <summary>
        /// Holds a file path: PerformLoad reads from it, and PerformFlush checks its attributes and
        /// overwrites it. Empty means that nothing is loaded.
        /// </summary>
        private string xoml = string.Empty;
        /// <summary>
        /// Fixed at construction and passed to WorkflowMenuCommandService, which then withholds the
        /// selection menu.
        /// </summary>
        private bool readOnly = false;
        public bool ReadOnly
        {
            get { return readOnly; }
        }

        #region Constructors
        internal WorkflowLoader()
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor and then records the read-only flag.
        /// </summary>
        internal WorkflowLoader(bool readOnly)
            : this()
        {
            this.readOnly = readOnly;
        }

        /// <summary>
        /// Provides a reference to the loader host of the designer.
        /// </summary>
        public IDesignerLoaderHost ServiceHost
        {
            get
            {
                return LoaderHost;
            }
        }

        #endregion

        /// <summary>
        /// Calls the base first; if there is no loader host, no services are added at all.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            IDesignerLoaderHost host = LoaderHost;
            if (host == null)
                return;
            host.AddService(typeof(IToolboxService), new ToolboxService(host));

            PropertyValueUIService propValueUIService = new PropertyValueUIService();
            host.AddService(typeof(System.Drawing.Design.IPropertyValueUIService), propValueUIService);
            // Every change to the property UI value items is forwarded as WorkflowChanged.
            propValueUIService.PropertyUIValueItemsChanged += OnWorkflowChanged;

            TypeProvider typeProvider = new TypeProvider(host);
            host.AddService(typeof(ITypeProvider), typeProvider);
            // The read-only flag decides whether the menu service offers the selection menu.
            host.AddService(typeof(IMenuCommandService), new WorkflowMenuCommandService(host, readOnly));
        }

        /// <summary>
        /// WorkflowDesignerLoader has a Dispose method that can be used to clean up resources.
        /// When the designer loader object is disposed it should cleanup the services that were added in Initialize.
        /// </summary>
        public override void Dispose()
        {
            IDesignerLoaderHost host = LoaderHost;
            if (host != null)
            {
                // The menu command service is removed only when the loader is not read-only.
                if (!readOnly)
                {
                    host.RemoveService(typeof(IMenuCommandService));
                }

                host.RemoveService(typeof(IToolboxService));
                host.RemoveService(typeof(System.Drawing.Design.IPropertyValueUIService));
                host.RemoveService(typeof(ITypeProvider));
            }

            base.Dispose();
        }


        /// <summary>
        /// Opens the given file as UTF-8 text, creating it when it does not exist.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public override TextReader GetFileReader(string filePath)
        {
            return new System.IO.StreamReader(new System.IO.FileStream(filePath, FileMode.OpenOrCreate), Encoding.UTF8);
        }

        /// <summary>
        /// FileMode.Create truncates an existing file, so the writer always starts from empty
        /// content.
        /// </summary>
        public override TextWriter GetFileWriter(string filePath)
        {
            return new System.IO.StreamWriter(new System.IO.FileStream(filePath, FileMode.Create), Encoding.UTF8);
        }

        /// <summary>
        /// Always empty; the file that is actually loaded and saved is the one in Xoml.
        /// </summary>
        public override string FileName
        {
            get
            {
                return string.Empty;
            }
        }

        public string Xoml
        {
            get { return xoml; }
            set { xoml = value; }
        }

        protected override void PerformLoad(IDesignerSerializationManager serializationManager)
        {
            // A null or empty Xoml returns before the base load runs, so nothing is deserialized
            // or added to the host.
            if (string.IsNullOrEmpty(xoml))
                return;

            base.PerformLoad(serializationManager);

            //
            // Activate Workflow Designer

            IDesignerHost designerHost = (IDesignerHost)GetService(typeof(IDesignerHost));

            //
            // Deserialize XOML file

            XmlTextReader textReader = new XmlTextReader(new StreamReader(xoml, Encoding.UTF8));
            // With no resolver, external resources referenced by the markup are not fetched while
            // reading.
            textReader.XmlResolver = null;
            XmlReader reader = textReader;
            Activity activity = null;

            try
            {
                WorkflowMarkupSerializer xomlSerializer = new WorkflowMarkupSerializer();
                activity = xomlSerializer.Deserialize(reader) as Activity;
            }
            finally
            {
                // The reader, and with it the file, is closed even when deserialization throws.
                reader.Close();
            }

            //
            // Load Activity object into root object of Workflow Designer

            if (activity != null && designerHost != null)
            {
                // Registration happens only for a deserialized Activity with an available host;
                // markup whose root is not an Activity skips it.
                AddObjectGraphToDesignerHost(designerHost, activity);
                // When the x:Class value in the markup resolves to a Type, its full name becomes
                // the base component class name.
                Type classType = activity.GetValue(WorkflowMarkupSerializer.XClassProperty) as Type;
                if (classType != null)
                {
                    SetBaseComponentClassName(classType.FullName);
                }
            }

            //
            // Configure Workflow Designer and refresh content

            designerHost.Activate();
        }

        public override void Flush()
        {
            // Public save entry point; it passes no serialization manager because PerformFlush
            // does not use one.
            PerformFlush(null);
        }

        protected override void PerformFlush(IDesignerSerializationManager manager)
        {
            // File.GetAttributes requires the file to exist, so flushing assumes that Xoml names a
            // file already on disk.
            FileAttributes attributes = File.GetAttributes(xoml);
            // A read-only file is only logged and left untouched, and WorkflowSaved is not raised.
            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                CMS.Business.Util.CMSLogger.Logger.WarnFormat("Attempt to save readonly xoml '{0}'", xoml);
                return;
            }

            //
            // Serialize XOML file

            IDesignerHost designerHost = (IDesignerHost)GetService(typeof(IDesignerHost));
            RootWorkflowActivity rootActivity = designerHost.RootComponent as RootWorkflowActivity;
            // When the root component is not a RootWorkflowActivity nothing is written, but
            // WorkflowSaved is still raised below.
            if (designerHost != null && rootActivity != null)
            {
                //
                // Clean up root object name and XClassProperty
                rootActivity.Name = Path.GetFileNameWithoutExtension(xoml);
                // The root was just renamed after the file, so Approve.xoml yields Approve.
                // Clearing x:Class keeps a class name out of the saved markup.
                rootActivity.SetValue(WorkflowMarkupSerializer.XClassProperty, null);
                // Creates or overwrites the file at Xoml and writes UTF-8.
                XmlTextWriter writer = new XmlTextWriter(xoml, Encoding.UTF8);
                try
                {
                    WorkflowMarkupSerializer xomlSerializer = new WorkflowMarkupSerializer();
                    xomlSerializer.Serialize(writer, rootActivity);
                }
                finally
                {
                    // Closing in finally releases the file even if serialization throws.
                    writer.Close();
                }
            }

            if (WorkflowSaved != null)
                WorkflowSaved(this, EventArgs.Empty);
        }

        /// <summary>
        /// Re-raises the property-value UI change with this loader as the sender, keeping the
        /// original event arguments.
        /// </summary>
        private void OnWorkflowChanged(Object sender, EventArgs e)
        {
            if (WorkflowChanged != null)
                WorkflowChanged(this, e);
        }

        #region private static methods
        /// <summary>
        /// Adds the given activity to the host's container first, then every descendant in
        /// breadth-first order. Each is named by its QualifiedName, except a root, which gets a
        /// short name.
        /// </summary>
        private static void AddObjectGraphToDesignerHost(
            IDesignerHost designerHost, Activity activity)
        {
            // Key into the activity's UserData under which a user-given component name may be
            // stored.
            Guid WorkflowComponentNameKey = new Guid("3FA84B23-B15B-4161-8EB8-37A54EFEEFC7");
            if (designerHost == null)
                throw new ArgumentNullException("designerHost");
            if (activity == null)
                throw new ArgumentNullException("activity");

            //
            // Create name
            string componentName = activity.QualifiedName;
            // A root's name comes from UserData or else its type name, keeping only the part after
            // the last dot. For example, CMS.Ui.Workflow.Activities.RootWorkflowActivity yields
            // RootWorkflowActivity, and a name with no dot is used whole.
            if (activity.Parent == null)
            {
                string userGivenName = activity.UserData[WorkflowComponentNameKey] as string;
                if (userGivenName == null)
                    userGivenName = activity.GetType().FullName;
                componentName = userGivenName.LastIndexOf('.') != -1 ?
                    userGivenName.Substring(userGivenName.LastIndexOf('.') + 1) : userGivenName;
                designerHost.Container.Add(activity, componentName);
            }
            else
            {
                designerHost.Container.Add(activity, activity.QualifiedName);
            }

            //
            // Add nested activities
            if (activity is CompositeActivity)
            {
                // GetNestedActivities already flattens all levels, so no recursion is needed here.
                foreach (Activity subActivity in
                    GetNestedActivities(activity as CompositeActivity))
                {
                    designerHost.Container.Add(subActivity, subActivity.QualifiedName);
                }
            }
        }

        /// <summary>
        /// Returns every descendant breadth first, excluding compositeActivity itself. For a root
        /// with children A (a composite holding A1) and B, the result is A, B, A1; an empty
        /// composite gives an empty array.
        /// </summary>
        private static System.Workflow.ComponentModel.Activity[] GetNestedActivities(
            System.Workflow.ComponentModel.CompositeActivity compositeActivity)
        {
            if (compositeActivity == null)
                throw new ArgumentNullException("compositeActivity");

            //
            // Collect child activities breadth first
            IList<Activity> enabledActivities = null;
            ArrayList childActivities = new ArrayList();
            Queue activityQueue = new Queue();
            activityQueue.Enqueue(compositeActivity);
            while (activityQueue.Count > 0)
            {
                CompositeActivity parentActivity = (CompositeActivity)activityQueue.Dequeue();
                // Walks the full Activities collection of each queued composite.
                enabledActivities = parentActivity.Activities;

                foreach (Activity activity in enabledActivities)
                {
                    childActivities.Add(activity);
                    // Only composites are queued, because only they have children to visit.
                    if (activity is CompositeActivity)
                        activityQueue.Enqueue(activity);
                }
            }

            return (Activity[])childActivities.ToArray(typeof(Activity));
        }

        internal static void DestroyObjectGraphFromDesignerHost(
            IDesignerHost designerHost, Activity activity)
        {
            if (designerHost == null)
                throw new ArgumentNullException("designerHost");
            if (activity == null)
                throw new ArgumentNullException("activity");

            // Destroys the activity first and then each descendant, in the breadth-first order of
            // GetNestedActivities.
            designerHost.DestroyComponent(activity);
            if (activity is CompositeActivity)
            {
                foreach (Activity subActivity in
                    GetNestedActivities(activity as CompositeActivity))
                {
                    designerHost.DestroyComponent(subActivity);
                }
            }
        }
        #endregion
    }
}
