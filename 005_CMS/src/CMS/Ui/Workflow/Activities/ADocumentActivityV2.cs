/*
 * Gives document-based workflow activities a Collection setting that can be edited in the
 * designer, and works out at run time which documents they act on. Documents finds the current
 * workflow instance. It then takes either that instance's source object ID on its own (when
 * Collection is empty) or the IDs stored for the instance under that collection name. Each ID is
 * loaded through the source object broker, and a message is tracked for each one that yields no
 * document. DocumentDescriptors wraps each loaded document in a descriptor, and nothing is cached,
 * so each read of either property repeats the lookup and the loading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Data.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities
{
    public abstract class ADocumentActivityV2 : AActivityV2
    {
        /// <summary>
        /// Backing workflow dependency property for Collection, registered against this abstract
        /// base so every derived activity uses the same property key.
        /// </summary>
        public static DependencyProperty CollectionProperty =
            DependencyProperty.Register("Collection", typeof (string),
                                        typeof (ADocumentActivityV2));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof (CMS.Ui.Workflow.Editors.TextTypeEditor), typeof (System.Drawing.Design.UITypeEditor))]
        [Description("This is the name of the Collection used to identify the documents.")]
        [DefaultValue("")]
        public string Collection
        {
            get
            {
                object value = GetValue(CollectionProperty);
                // A value that was never set reads as null and is turned into an empty string
                // here, so callers can treat both as 'no collection' with a single IsNullOrEmpty
                // test.
                return value != null ? Convert.ToString(value) : string.Empty;
            }
            set { SetValue(CollectionProperty, value); }
        }

        [Browsable(false)]
        public override string Category
        {
            get { return "Documents"; }
        }

        /// <summary>
        /// A new list is built on every read; when the workflow instance can't be found, the result
        /// is an empty list, not null.
        /// </summary>
        protected List<IDocumentInfo> Documents
        {
            get
            {
                List<IDocumentInfo> documents = new List<IDocumentInfo>();

                WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(
                    WorkflowInstanceId);

                if (instance == null)
                    return documents;

                // An empty Collection means the activity works on the one document that started
                // the workflow. Otherwise the IDs are whatever was stored for this instance under
                // that name; for example, Collection "Invoices" yields the IDs saved under
                // "Invoices" for this instance.
                List<int> documentIds = string.IsNullOrEmpty(Collection)
                                            ? new List<int> {instance.SourceObject.ID}
                                            : NewDocumentCollectionPersistence.Instance.Find(
                                                instance.InstanceId, Collection);

                foreach (int documentId in documentIds)
                {
                    // Only the document ID changes from one call to the next; the other descriptor
                    // parts are fixed to invalid IDs and an empty string.
                    IDocumentInfo document = SourceObjectBroker.Broker.Obtain<IDocumentInfo>(
                        new DocumentInfoDescriptor(KnownDataDrivenEntities.DOCUMENT, documentId,
                                                   InfoBase.INVALID_ID, InfoBase.INVALID_ID, string.Empty),
                        null, false);

                    // A document that can't be loaded is tracked and skipped instead of failing
                    // the activity, so the returned list can be shorter than the ID list.
                    if (document == null)
                    {
                        TrackData(new UserActionTrackData(instance.InstanceOwner, Name, Title,
                                                          string.Format(
                                                              "    The document '{0}' no longer exists.",
                                                              instance.SourceObject.Name)));
                        continue;
                    }

                    documents.Add(document);
                }

                // Only a named collection that yields nothing is tracked; with no Collection, the
                // caller just gets an empty list back.
                if (!string.IsNullOrEmpty(Collection) && documents.Count == 0)
                {
                    TrackData(new UserActionTrackData(instance.InstanceOwner,
                                                      Name, Title,
                                                      string.Format(
                                                          "There were no documents to Print within the Collection '{0}' at this time.",
                                                          Collection)));
                }

                return documents;
            }
        }

        protected List<IDocumentInfoDescriptor> DocumentDescriptors
        {
            get
            {
                List<IDocumentInfoDescriptor> result = new List<IDocumentInfoDescriptor>();

                // Re-running Documents here means its tracking messages are raised again every
                // time this property is read.
                List<IDocumentInfo> documents = Documents;

                if (documents == null || documents.Count == 0)
                {
                    return result;
                }

                foreach (var document in documents)
                {
                    result.Add(new DocumentInfoDescriptor(document));
                }

                return result;
            }
        }
    }
}
