/*
 * Edits one safe custody paper document for the view. The edited document is held in `document`,
 * and for transit money documents also in `transit`. CreateDocument and LoadDocument fill these
 * fields, ChangeDocumentType moves the data between a plain document and a transit cheque, and
 * Commit saves through the business service. Each of these steps ends by passing both objects to
 * the view through OnUpdateData. Commit compares the current StorageID with the one recorded at
 * load or save to decide whether to upload and delete attachments, then fires
 * SafeCustodyCommitted. The DetailedCompare extension uses reflection to list the public
 * properties whose values differ between two objects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.BusinessCore.Interface;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.BusinessCore.Interface.Security;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using SelbeRa.BusinessCore.Interface;
using SelbeRa.BusinessCore.Interface.Constants;
using SelbeRa.Client.BusinessCore.BusinessEntities;

namespace SelbeRa.Client.BusinessCore.Views
{
    #region Custom Extension Methods
    internal static class extentions
    {

        /// <summary>
        /// Reads the public instance properties of val1's runtime type and reads each one from both
        /// objects, so val2 must have those same properties or GetValue throws. Values are compared
        /// with object.Equals, so boxed values compare by value. Only properties whose values
        /// differ are returned, sorted by the name they are reported under.
        /// </summary>
        public static List<Variance> DetailedCompare<T>(this T val1, T val2, Dictionary<string, string> Properties = null, Dictionary<Guid, string> SequenceNames = null)
        {
            List<Variance> list = new List<Variance>();
            var p = val1.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy).ToArray();
            foreach (var item in p)
            {
                // When Properties is given, it acts as a filter and a rename table: with
                // {"DeedNumber": "Deed Number"}, only DeedNumber is compared and it is reported as
                // "Deed Number".
                if (Properties != null && !Properties.ContainsKey(item.Name))
                {
                    continue;
                }

                Variance v = new Variance();
                v.Prop = item.Name;
                v.valA = item.GetValue(val1);
                v.valB = item.GetValue(val2);
                if (!object.Equals(v.valA, v.valB))
                {
                    // Sequence Guids are replaced by their names so the difference reads clearly.
                    // A Guid missing from SequenceNames, or a null value, is left as it is.
                    if (item.Name == "_NumberSequenceID" && SequenceNames != null)
                    {
                        Guid? k = v.valA as Guid?;
                        if (k != null)
                        {
                            v.valA = (SequenceNames.ContainsKey(k.Value) ? SequenceNames[k.Value] : v.valA);
                        }
                        k = v.valB as Guid?;
                        if (k != null)
                        {
                            v.valB = (SequenceNames.ContainsKey(k.Value) ? SequenceNames[k.Value] : v.valB);
                        }
                    }

                    if (Properties != null)
                    {
                        // The key is present here because the filter above skipped every property
                        // not in the dictionary.
                        v.Prop = Properties[item.Name];
                    }

                    list.Add(v);
                }
            }

            return list.OrderBy(v => v.Prop).ToList();
        }
    }

    /// <summary>
    /// One differing property, where valA comes from the first object and valB from the second.
    /// </summary>
    internal class Variance
    {
        public string Prop { get; set; }
        public object valA { get; set; }
        public object valB { get; set; }
    }
    #endregion
    public class SafeCustodyEditViewPresenter : BaseBusinessCorePresenter<ISafeCustodyEditView>
    {
        /// <summary>
        /// Injected by the CompositeUI container and used for every attachment upload, download,
        /// check and delete.
        /// </summary>
        [ServiceDependency]
        public IStorageService StorageService
        {
            get;
            set;
        }

        /// <summary>
        /// Null until CreateDocument or LoadDocument runs, and every method below except
        /// PeekNextDeedNumber and the attachment helpers that take only a Uri relies on it.
        /// </summary>
        FormattedPaperDocument document = null;
        /// <summary>
        /// Set only when a TransitCheque is involved, and sent to the view together with document.
        /// </summary>
        UITransitMoney transit = null;

        protected override void OnViewSet()
        {
            base.OnViewSet();
            // Translates each property value from the service into the client PropertyValue type
            // before handing the list to the view as lookup data.
            IList<PropertyValue> availableValues = BusinessCoreService.FindPropertyValues(0x1eL)
                                                                        .Select(pva => EntityTranslatorService.Translate<PropertyValue>(pva))
                                                                        .ToList();
            View.OnUpdateLookUp(availableValues);
            // Each flag is checked by building a permission with a single right set and calling
            // IsGranted. The results are cached once, so the getters below never check again.
            _canChangeCheckOutBy = new LANBEREX.BusinessCore.Interface.Security.SafeCustodyPermission { CanChangeCheckOutBy = true }.IsGranted();
            _canChangeCheckOutOn = new LANBEREX.BusinessCore.Interface.Security.SafeCustodyPermission { CanChangeCheckOutOn = true }.IsGranted();
            _canCheckOut = new LANBEREX.BusinessCore.Interface.Security.SafeCustodyPermission { CanCheckOut = true }.IsGranted();
        }

        private bool _canChangeCheckOutBy;

        public bool CanChangeCheckOutBy
        {
            get
            {
                return _canChangeCheckOutBy;
            }
        }

        private bool _canChangeCheckOutOn;

        public bool CanChangeCheckOutOn
        {
            get
            {
                return _canChangeCheckOutOn;
            }
        }

        private bool _canCheckOut;

        public bool CanCheckOut
        {
            get
            {
                return _canCheckOut;
            }
        }

        /// <summary>
        /// Builds a new unsaved document marked New and stamped with the local time. For the
        /// transit money type it builds a TransitCheque, which is wrapped both by transit and by
        /// document.
        /// </summary>
        public void CreateDocument(DocumentPacket packet, string receivedFrom, string documentType)
        {
            PaperDocument paperDoc;

            // Only the enum name matches here, while ChangeDocumentType also accepts the display
            // name.
            if (documentType == PaperDocumentType.TransitMoney.ToString())
            {
                paperDoc = new TransitCheque();
                transit = new UITransitMoney(paperDoc as TransitCheque);
            }
            else
            {
                paperDoc = new PaperDocument();
            }

            document = new FormattedPaperDocument(paperDoc);
            paperDoc.PacketID = packet.PacketID;
            paperDoc.ReceivedOn = DateTime.Now;
            paperDoc.ReceivedFrom = receivedFrom;
            paperDoc.DeedStatus = (short)PaperDocumentStatus.New;
            View.OnUpdateData(document, transit);
        }

        /// <summary>
        /// Throws when no document exists and does nothing once the document has an ID. If the
        /// target is not transit money and no transit object exists, only the view is refreshed and
        /// the type is not written here.
        /// </summary>
        public void ChangeDocumentType(string documentType)
        {
            if (document == null)
            {
                throw new ApplicationException("There is no document to change type for");
            }

            // document type cannot change when it's saved
            if (document.DocumentID != 0)
            {
                return;
            }

            // if the paper document is type of TransitMoney
            if (documentType == PaperDocumentType.TransitMoney.ToString() ||
                documentType == EnumUtils.GetDisplayName<PaperDocumentType>(PaperDocumentType.TransitMoney.ToString()))
            {
                if (transit == null)
                {
                    transit = new UITransitMoney(new TransitCheque());
                }

                transit.DeedNumber = document.DeedNumber;
                transit.DivisionID = document.DivisionID;
                transit.NumberSequenceID = document.NumberSequenceID;
                transit.PacketID = document.PacketID;
                transit.ReceivedOn = document.ReceivedOn;
                transit.ReceivedFrom = document.ReceivedFrom;
                transit.DocumentDate = document.DocumentDate;
                transit.DocumentType = PaperDocumentType.TransitMoney.ToString();
                transit.DocumentName = document.DocumentName;
                transit.Description = document.Description;
                transit.Memo = document.Memo;
                transit.ReviewedBy = document.ReviewedBy;
                transit.ReviewedOn = document.ReviewedOn;
                transit.SentOutOn = document.SentOutOn;
                transit.SentOutPerm = document.SentOutPerm;
                transit.SentOutTo = document.SentOutTo;
                transit.SentOutToID = document.SentOutToID;
                transit.SentToAddress = document.SentToAddress;
                transit.StorageID = document.StorageID;
                // The status is copied between the inner objects.
                transit.Inner.DeedStatus = document.Inner.DeedStatus;

                // Rebuilding document on transit.Inner makes both wrappers refer to the same
                // TransitCheque.
                document = new FormattedPaperDocument(transit.Inner);
            }
            else if (transit != null)
            {
                // transit is kept rather than cleared, so switching back to transit money reuses
                // that object.
                document = new FormattedPaperDocument(new PaperDocument());

                document.DeedNumber = transit.DeedNumber;
                document.DivisionID = transit.DivisionID;
                document.NumberSequenceID = transit.NumberSequenceID;
                document.PacketID = transit.PacketID;
                document.ReceivedOn = transit.ReceivedOn;
                document.ReceivedFrom = transit.ReceivedFrom;
                document.DocumentDate = transit.DocumentDate;
                // The requested type string is stored as it was given.
                document.DocumentType = documentType;
                document.DocumentName = transit.DocumentName;
                document.Description = transit.Description;
                document.Memo = transit.Memo;
                document.ReviewedBy = transit.ReviewedBy;
                document.ReviewedOn = transit.ReviewedOn;
                document.SentOutOn = transit.SentOutOn;
                document.SentOutPerm = transit.SentOutPerm;
                document.SentOutTo = transit.SentOutTo;
                document.SentOutToID = transit.SentOutToID;
                document.SentToAddress = transit.SentToAddress;
                document.StorageID = transit.StorageID;
                document.Inner.DeedStatus = transit.Inner.DeedStatus;
            }

            View.OnUpdateData(document, transit);
        }

        /// <summary>
        /// StorageID as of the last load or save. CreateDocument does not set it. Commit compares
        /// it with document.StorageID to detect attachment changes.
        /// </summary>
        string originalStorageID;

        public void LoadDocument(PaperDocument paperDocument)
        {
            PaperDocument item = paperDocument;

            if (item is TransitCheque)
            {
                transit = new UITransitMoney(item as TransitCheque);
            }

            document = new FormattedPaperDocument(item);
            originalStorageID = document.StorageID;
            View.OnUpdateData(document, transit);
        }

        /// <summary>
        /// Returns null on any failure instead of throwing, so callers must handle null.
        /// </summary>
        public string PeekNextDeedNumber(string sequenceName)
        {
            try
            {
                return BusinessCoreService.PeekNextNumber(sequenceName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Requires a current document. The saved result replaces both wrappers, and the attachment
        /// baseline is reset from it.
        /// </summary>
        public void Commit(SafeCustodyUpdateAggregate updateAggregate, string safeFileName, string fileName)
        {
            string info = string.Empty;

            // Handle Attachment
            if (0 != string.Compare(originalStorageID, document.StorageID, true))
            {
                if (!string.IsNullOrWhiteSpace(document.StorageID))
                {
                    // The current StorageID is used as the upload container. new Uri throws if it
                    // is not an absolute URI.
                    UploadAttachment(new Uri(document.StorageID), safeFileName, fileName);
                    info = string.Format("Added Attachment: {0}", safeFileName);
                }

                if (!string.IsNullOrWhiteSpace(originalStorageID))
                {
                    // The delete runs after the upload, so a failed upload stops Commit before the
                    // old attachment is removed.
                    DeleteAttachment(new Uri(originalStorageID));
                    info = string.IsNullOrWhiteSpace(info) ? string.Format("Removed Attachment") : string.Format("Updated Attachment: {0}", safeFileName);
                }
            }

            if (!string.IsNullOrWhiteSpace(info))
            {
                // The note is appended on a new line after any existing activity text.
                updateAggregate.Activity = (string.IsNullOrWhiteSpace(updateAggregate.Activity) ? string.Empty : updateAggregate.Activity + Environment.NewLine) + info;
            }

            // After an upload, StorageID already holds the location returned by the upload, so the
            // saved document points to it.
            updateAggregate.Document = document.Inner;

            PaperDocument item = this.BusinessCoreService.SaveSafeCustody(updateAggregate);

            if (item is TransitCheque)
            {
                transit = new UITransitMoney(item as TransitCheque);
            }

            // originalStorageID is refreshed from the saved document for the next commit.
            document = new FormattedPaperDocument(item);
            originalStorageID = document.StorageID;
            // Publishes the saved inner document to subscribers in this WorkItem.
            this.WorkItem.EventTopics["SafeCustodyCommitted"].Fire(this, new EventArgs<Document>(document.Inner), WorkItem, PublicationScope.WorkItem);
            View.OnUpdateData(document, transit);
        }

        /// <summary>
        /// Only records the storage ID. The upload itself waits until Commit sees that the ID
        /// changed.
        /// </summary>
        public void PrepareAttachment(string storageID)
        {
            this.document.StorageID = storageID;
        }

        /// <summary>
        /// Returns null when nothing exists at the given storage location.
        /// </summary>
        public string GetAttachmentFileName(string storageID)
        {
            string fileName = null;

            if (StorageService.Exists(new Uri(storageID)))
            {
                fileName = StorageService.GetFileName(new Uri(storageID));
            }

            return fileName;
        }

        /// <summary>
        /// Replaces document.StorageID with the location returned by the storage service. A missing
        /// local file is sent with null Data.
        /// </summary>
        public void UploadAttachment(Uri container, string safeFileName, string fileName)
        {
            document.StorageID = StorageService.Upload(new RemoteFileInfo
                                                           {
                                                               FileName = safeFileName,
                                                               Location = container,
                                                               Data = File.Exists(fileName) ? File.ReadAllBytes(fileName) : null
                                                           }).Location.ToString();
        }

        public void DeleteAttachment(Uri filePath)
        {
            StorageService.Delete(filePath);
        }

        /// <summary>
        /// Returns quietly if the remote file is gone. Otherwise it writes the file into a new
        /// folder under the temp path, named by a fresh Guid so files of the same name do not
        /// collide. It then opens the file through the shell, and the temp copy is not deleted
        /// here.
        /// </summary>
        public void OpenAttachment(Uri filePath, string fileName)
        {
            if (!StorageService.Exists(filePath))
            {
                return;
            }

            RemoteFileInfo file = StorageService.Download(new TransferRequest { Location = filePath });

            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            Directory.CreateDirectory(path);
            string name = Path.Combine(path, fileName);

            File.WriteAllBytes(name, file.Data);

            if (File.Exists(name))
            {
                Process.Start(name);
            }
        }

        /// <summary>
        /// The confirmation defaults to No. Clearing StorageID lets Commit see a change and delete
        /// the original attachment.
        /// </summary>
        public void MarkAttachmentForDeletion(Uri filePath)
        {
            if (DialogResult.Yes != MessageBoxService.Show("Are you sure you want to remove the attachment from the document?",
                "Safe Custody",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation,
                MessageBoxDefaultButton.Button2))
            {
                return;
            }

            document.StorageID = null;
        }

        /// <summary>
        /// Closing is handed to the base CloseView.
        /// </summary>
        public override void OnCloseView()
        {
            CloseView();
        }
    }
}
