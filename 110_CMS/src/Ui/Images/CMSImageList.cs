/*
 * Keeps one shared set of Windows Forms image lists for the UI and hands out pictures, or indexes
 * into those lists, loading each picture the first time it is asked for. A name that is an
 * existing file path is read from disk; any other name is looked up in the Icons resource set
 * through a ResourceManager. Data-driven icons come from a folder taken from configuration. The
 * 16x16 list is filled by LoadIcon, by the Folder property and by the data-driven loader, while
 * the 32x32 list is filled only by GetImage32x32. Named properties keep their index in their own
 * field and name-keyed lookups keep it in hashtables, so a picture that loads is added once per
 * cache entry rather than once per call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;

using CMS.Config;
using CMS.Business.Util;

namespace CMS.Ui.Images
{
    /// <summary>
    /// Holds the shared image lists and the per-name caches. Only the private constructor creates
    /// an object, so code outside the class reaches it through Instance or supplies one through its
    /// setter. Indexes handed out are positions in the lists of the object that produced them.
    /// </summary>
    public class CMSImageList
    {
        ///<summary>
        /// Returns an instance of the ImageList object.
        /// <returns>Instance of ImageList</returns>
        /// </summary>
        static CMSImageList instance;
        /// <summary>
        /// The getter builds the object on the first read while the field is null and returns that
        /// same object afterwards. Assigning through the setter replaces it, so later reads see the
        /// new object with its own lists and caches; assigning null makes the next read build a
        /// fresh, empty one.
        /// </summary>
        public static CMSImageList Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CMSImageList();
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Folder prefix for data-driven icon files, set once in the constructor. GetDataDrivenIcon
        /// joins it to an icon name by plain concatenation, so a configured value must end with a
        /// path separator: a prefix of C:/Icons/ with the name case.ico gives C:/Icons/case.ico. As
        /// a public field it can be reassigned later, which only affects names not yet cached in
        /// ddIcons.
        /// </summary>
        public string ICON_LOCATION = string.Empty;
        /// <summary>
        /// The 16x16 list. Every int returned by the index properties, SnapInIcon, GroupActionIcon
        /// and GetDataDrivenIcon is a position in this list, and the Icons property hands the list
        /// to controls so those positions work as image indexes.
        /// </summary>
        System.Windows.Forms.ImageList icons = null;
        /// <summary>
        /// The 32x32 list, filled only by GetImage32x32(string). Its positions are unrelated to
        /// those of the 16x16 list, so an index from one list must not be used with the other.
        /// </summary>
        System.Windows.Forms.ImageList _icons32x32 = null;
        /// <summary>
        /// Reads the Icons resource set by name; it is the lookup source for every name that is not
        /// an existing file path.
        /// </summary>
        private System.Resources.ResourceManager _rm = null;
        /// <summary>
        /// Maps a name to the boxed int from LoadIcon and is shared by SnapInIcon and the 16x16
        /// fallback of GetRibbonImage. A -1 is stored when nothing was found, so a missing name is
        /// looked up and warned about only once.
        /// </summary>
        private Hashtable snapInIcons = new Hashtable();
        /// <summary>
        /// Same shape as snapInIcons but a separate table, so a name used both as a snap-in icon
        /// and as a group action icon is loaded twice and gets two different indexes.
        /// </summary>
        private Hashtable groupActionIcons = new Hashtable();

        /// <summary>
        /// Maps the key used by GetImage32x32 to a position in the 32x32 list. Only successful
        /// loads are recorded, so a name with no 32x32 picture is looked up in the resources again
        /// on every call.
        /// </summary>
        private Dictionary<string, int> _imageIcons32x32 = new Dictionary<string, int>();

        /// <summary>
        /// Each of these fields caches the index of one fixed picture in the 16x16 list. -1 means
        /// not loaded yet, but LoadIcon also returns -1 when nothing is found, so a missing picture
        /// leaves its field at -1 and the property repeats the lookup and logs another warning on
        /// every read.
        /// </summary>
        private int folder = -1;
        private int draftFolder = -1;
        private int docDocument = -1;
        private int post = -1;
        private int pdfDocument = -1;
        private int msgDocument = -1;
        private int otherDocument = -1;
        private int dwgDocument = -1;
        private int excelDocument = -1;
        private int unknownDocument = -1;
        private int docDocumentConfidential = -1;
        private int pdfDocumentConfidential = -1;
        private int otherDocumentConfidential = -1;
        private int dwgDocumentConfidential = -1;
        private int excelDocumentConfidential = -1;
        private int unknownDocumentConfidential = -1;
        private int clients = -1;
        private int client = -1;
        private int offlineClient = -1;
        private int createClient = -1;
        private int openClient = -1;
        private int modifyClient = -1;
        private int deleteClient = -1;
        private int archiveClient = -1;
        private int myClient = -1;
        private int contact = -1;

        private int conflictChecks = -1;
        private int createContact = -1;
        private int openContact = -1;
        private int modifyContact = -1;
        private int deleteContact = -1;
        private int court = -1;
        private int createCourt = -1;
        private int openCourt = -1;
        private int modifyCourt = -1;
        private int deleteCourt = -1;
        private int caseIcon = -1;
        private int caseTracking = -1;
        private int createCaseTrack = -1;
        private int modifyCaseTrack = -1;
        private int deleteCaseTrack = -1;
        private int createCase = -1;
        private int closeCase = -1;
        private int openCase = -1;
        private int modifyCase = -1;
        private int deleteCase = -1;
        private int open = -1;
        private int print = -1;
        private int fax = -1;
        private int email = -1;
        private int internalEmail = -1;
        private int replyInternalEmail = -1;
        private int archivedInternalEmail = -1;
        private int deleteInternalEmail = -1;
        private int dictation = -1;
        private int dictationHigh = -1;
        private int dictationMedium = -1;
        private int dictationLow = -1;
        private int createDictation = -1;
        private int openDictation = -1;
        private int deleteDictation = -1;
        private int modifyDictation = -1;
        private int brief = -1;
        private int modify = -1;
        private int undo = -1;
        private int move = -1;
        private int save = -1;
        private int sms = -1;
        private int delete = -1;
        private int copy = -1;
        private int importNew = -1;
        private int addAbove = -1;
        private int addBelow = -1;
        private int moveAbove = -1;
        private int moveBelow = -1;
        private int importExisting = -1;
        private int importPrecedent = -1;
        private int importScan = -1;
        private int importClosingDocument = -1;
        private int showHistory = -1;
        private int sendTodocuSign = -1;
        private int renameVersion = -1;
        private int importReplyDocument = -1;
        private int renameDocument = -1;
        private int createFolder = -1;
        private int renameFolder = -1;
        private int deleteFolder = -1;
        private int archiveExplorer = -1;
        private int briefEditor = -1;
        private int createBrief = -1;
        private int task = -1;
        private int appointment = -1;
        private int meeting = -1;
        private int user = -1;
        private int refresh = -1;
        private int find = -1;
        private int findNext = -1;
        private int findPrevious = -1;
        private int help = -1;
        private int diary = -1;
        private int createDiary = -1;
        private int deleteDiary = -1;
        private int modifyDiary = -1;
        private int message = -1;
        private int createMessage = -1;
        private int deleteMessage = -1;
        private int modifyMessage = -1;
        private int replyMessage = -1;
        private int callLog = -1;
        private int createCallLog = -1;
        private int deleteCallLog = -1;
        private int modifyCallLog = -1;
        private int handleCallLog = -1;
        private int reminder = -1;
        private int createReminder = -1;
        private int deleteReminder = -1;
        private int modifyReminder = -1;
        private int handleReminder = -1;
        private int timesheet = -1;
        private int createTimesheet = -1;
        private int deleteTimesheet = -1;
        private int synchronise = -1;
        private int modifyTimesheet = -1;
        private int sortByName = -1;
        private int sortByDateCreated = -1;
        private int sortByDateModified = -1;
        private int sortByDocumentDate = -1;
        private int sortAscending = -1;
        private int sortDescending = -1;
        private int previousPage = -1;
        private int firstPage = -1;
        private int nextPage = -1;
        private int lastPage = -1;
        private int crossCircle = -1;
        private int tickCircle = -1;
        private int cross = -1;
        private int tick = -1;
        /// <summary>
        /// Maps a data-driven icon file name to its 16x16 index, or to -1 when the file was absent
        /// on the first request; that -1 is kept, so a file added to the folder later is not picked
        /// up.
        /// </summary>
        private Hashtable ddIcons = new Hashtable();
        #region construction

        /// <summary>
        /// Private, so Instance is the only way in. Sets up both lists and the resource reader and
        /// fixes ICON_LOCATION; no pictures are loaded here, all loading waits for the first
        /// request.
        /// </summary>
        private CMSImageList()
        {
            icons = new System.Windows.Forms.ImageList();
            // The list draws every picture added to it at 16x16, whatever the size of the source.
            icons.ImageSize = new System.Drawing.Size(16, 16);
            icons.TransparentColor = System.Drawing.Color.Transparent;
            // Alpha transparency - you will need to specify the ColorDepth.Depth32Bit image depth.
            icons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;

            //larger 32x32 icons
            _icons32x32 = new System.Windows.Forms.ImageList();
            // Same settings as the small list, 32-bit depth included, at twice the edge length.
            _icons32x32.ImageSize = new System.Drawing.Size(32, 32);
            _icons32x32.TransparentColor = System.Drawing.Color.Transparent;
            // Alpha transparency - you will need to specify the ColorDepth.Depth32Bit image depth.
            _icons32x32.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;

            // Bound to the resources that belong with the CMS.Ui.Forms.Icons type; GetImage32x32,
            // LoadIcon and GetIcon all read through it by resource name.
            _rm = new System.Resources.ResourceManager(typeof(CMS.Ui.Forms.Icons));

            // Reads the cms.icons.location setting; a missing or empty value falls through to the
            // default below.
            ICON_LOCATION = CMSConfigurationSettings.AppSettings["cms.icons.location"];
            if (string.IsNullOrEmpty(ICON_LOCATION))
            {
                // The default climbs one level from the startup folder into Data/Icons, so
                // C:/App/bin gives C:/App/bin/../Data/Icons/. The trailing slash matters because
                // names are appended without a separator.
                ICON_LOCATION = System.Windows.Forms.Application.StartupPath + "/../Data/Icons/";
            }
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes this object, which needs nothing to still
        /// reference it, the static field behind Instance included.
        /// </summary>
        ~CMSImageList()
        {
            try
            {
                // Frees the resource sets the manager has cached; images already added to the
                // lists are separate objects and stay in place.
                _rm.ReleaseAllResources();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed here, because an exception escaping a
                // finalizer ends the process.
                CMSLogger.Logger.Error(ex);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// returns the image for the ribbon - 32x32 if possible
        /// </summary>
        /// <param name="iconName"></param>
        /// <returns>Image</returns>
        public System.Drawing.Image GetRibbonImage(string iconName)
        {
            // A null or empty name gives null at once, without touching either list or any cache.
            if (string.IsNullOrEmpty(iconName)) return null;
            else
            {
                // The 32x32 version is preferred: a name of Save is first looked up as the
                // resource Save_32x32, or read as a file if Save is an existing path.
                var i = GetImage32x32(iconName);
                if (i != null) return i;
                else
                {
                    // No large picture was found, so this falls back to the 16x16 list through the
                    // same cache SnapInIcon uses; a name first seen here is loaded and cached, a
                    // -1 result included.
                    if (!snapInIcons.ContainsKey(iconName))
                    {
                        snapInIcons[iconName] = LoadIcon(iconName);
                        // -1 means LoadIcon found nothing, so null is returned instead of indexing
                        // the list with -1.
                        return (int)snapInIcons[iconName] == -1 ? null : icons.Images[(int)snapInIcons[iconName]];
                    }
                    else return (int)snapInIcons[iconName] == -1 ? null : icons.Images[(int)snapInIcons[iconName]];
                }
            }
        }

        /// <summary>
        /// Returns the index for the given resource from the image list
        /// </summary>
        /// <param name="iconName">The resource name</param>
        /// <returns>The index of the image</returns>
        public int SnapInIcon(string iconName)
        {
            // The first request for a name loads it into the 16x16 list and stores the index, -1
            // included, so later calls only read the hashtable.
            if (!snapInIcons.ContainsKey(iconName))
            {
                snapInIcons[iconName] = LoadIcon(iconName);
            }

            // Gives -1 when the name could not be loaded, and callers must check for it before
            // indexing Icons.Images. A null name throws from the hashtable key check.
            return (int)snapInIcons[iconName];
        }

        /// <summary>
        /// Returns the 32x32 version of the image
        /// </summary>
        /// <param name="imageName"></param>
        /// <returns></returns>
        public System.Drawing.Image GetImage32x32(string imageName)
        {
            // Builds the resource key by appending the name of the ImageSize member, so Save
            // becomes Save_32x32; for resource pictures this key is also the cache key and the key
            // inside the 32x32 list.
            string assy = imageName + Enum.GetName(typeof(CMS.Config.ImageSize), ImageSize._32x32); //hack to get a fully qualified assemblyname separate from main file name 
            var idx = -1;
            // A name that is an existing file path is loaded from disk instead of from resources,
            // and the path itself becomes both the list key and the cache key.
            if (File.Exists(imageName) && File.GetAttributes(imageName) != FileAttributes.Directory)
            {
                //file is present so as above but dont use resourcemanager, instead try use image from file path
                assy = imageName;
                if (!_imageIcons32x32.ContainsKey(assy))
                {
                    // Image.FromFile throws for a file that is not a readable image; the exception
                    // reaches the caller with nothing added or cached.
                    _icons32x32.Images.Add(assy, System.Drawing.Image.FromFile(assy, true));
                    // Adding under a key lets IndexOfKey find the position just appended; caching
                    // that position means the file is read only once.
                    _imageIcons32x32[assy] = _icons32x32.Images.IndexOfKey(assy);
                }
                idx = _imageIcons32x32[assy];
            }
            else
            {
                // For resource pictures only a hit is cached; a miss leaves idx at -1 and adds
                // nothing, so the resource manager is asked again next time.
                if (!_imageIcons32x32.ContainsKey(assy))
                {
                    // GetObject gives null when no resource has this key, and null fails the type
                    // test that follows.
                    object o = _rm.GetObject(assy);
                    if (o is System.Drawing.Image)
                    {
                        _icons32x32.Images.Add(assy, o as System.Drawing.Image);
                        idx = _icons32x32.Images.IndexOfKey(assy);
                        // Dictionary.Add is fine here because the ContainsKey check above has just
                        // ruled out a duplicate key.
                        _imageIcons32x32.Add(assy, idx);
                    }
                }
                else
                {
                    idx = _imageIcons32x32[assy];
                }
            }
            // -1 covers a resource that was missing or was not an Image, such as an Icon stored
            // under the _32x32 key. GetRibbonImage treats the null result as the cue to try the
            // 16x16 list.
            if (idx == -1)
            {
                return null;
            }
            else return _icons32x32.Images[idx];
        }

        /// <summary>
        /// Reads a position in the 32x32 list directly, with no cache and no range check of its
        /// own; the index must come from that list, not from the 16x16 properties.
        /// </summary>
        public System.Drawing.Image GetImage32x32(int imageIndex)
        {
            return _icons32x32.Images[imageIndex];
        }

        /// <summary>
        /// Returns the index for the given group action photo.
        /// </summary>
        /// <param name="iconName">The group action</param>
        /// <returns>The index of the image</returns>
        public int GroupActionIcon(string iconName)
        {
            // Loads and caches on the first request just as SnapInIcon does, but in its own table.
            if (!groupActionIcons.ContainsKey(iconName))
            {
                groupActionIcons[iconName] = LoadIcon(iconName);
            }

            // Gives -1 when the name could not be loaded.
            return (int)groupActionIcons[iconName];
        }

        /// <summary>
        /// Read-only view of ICON_LOCATION, the folder prefix GetDataDrivenIcon uses.
        /// </summary>
        public string IconLocation
        {
            get
            {
                return ICON_LOCATION;
            }
        }

        /// <summary>
        /// Appends one picture to the 16x16 list and returns its new position, or -1 when nothing
        /// could be found. It neither caches nor checks for an earlier copy, so every successful
        /// call adds another entry; callers keep the returned index to avoid loading twice.
        /// </summary>
        private int LoadIcon(string icon)
        {
            // A name that the file layer reports as an existing file, and that is not a directory,
            // is read from disk; every other name is treated as a resource key.
            if (CMS.Business.Doc.FileSystemLayer.FileExists(icon) &&
                File.GetAttributes(icon) != FileAttributes.Directory)
            {
                // Add with a colour makes white the mask colour, so white pixels draw as
                // transparent, and it returns the position of the new image.
                return icons.Images.Add(System.Drawing.Image.FromFile(icon), System.Drawing.Color.White);
            }
            else
            {
                // A resource may hold either an Icon or a plain Image, so the object is tested for
                // both.
                object o = _rm.GetObject(icon);
                if (o is System.Drawing.Icon)
                {
                    // An Icon is turned into a Bitmap first because the image collection takes
                    // Image objects.
                    return icons.Images.Add((System.Drawing.Image)((System.Drawing.Icon)o).ToBitmap(),
                        System.Drawing.Color.White);
                }
                else if (o is System.Drawing.Image)
                {
                    return icons.Images.Add(o as System.Drawing.Image, System.Drawing.Color.White);
                }
                else
                {
                    // Nothing usable under this name, so a warning is logged and -1 returned.
                    // Hashtable callers log this once per name; the index properties log it on
                    // each read that retries.
                    CMSLogger.Logger.Warn("No icon found for - " + icon);
                    return -1;
                }
            }
        }

        public System.Drawing.Icon GetIcon(string icon)
        {
            // Returns the raw resource as an Icon, or null when it is missing or of another type;
            // nothing is added to a list or cache, so each call goes to the resource manager.
            return _rm.GetObject(icon) as System.Drawing.Icon;
        }

        #endregion
        #region Properites
        /// <summary>
        /// Controls take this list; the int properties below are positions in it.
        /// </summary>
        public System.Windows.Forms.ImageList Icons
        {
            get
            { return icons; }
        }
        /// <summary>
        /// Unlike the other properties this one gets its picture from an IconExtractor call with
        /// the argument folder instead of LoadIcon, and adds it through Instance.Icons, the list of
        /// whatever object Instance holds, which is this one unless the setter has replaced it.
        /// </summary>
        public int Folder
        {
            get
            {
                if (folder == -1)
                {
                    IconExtractor getIcon = new IconExtractor();
                    System.Drawing.Icon icon = getIcon.Extract("folder", false);
                    folder = Instance.Icons.Images.Add(icon.ToBitmap(), System.Drawing.Color.White);
                }

                return folder;
            }
        }

        /// <summary>
        /// From here on each property follows one pattern: on the first read, or while the stored
        /// index is still -1, it asks LoadIcon for a fixed name and keeps the result in its own
        /// field.
        /// </summary>
        public int DraftFolder
        {
            get
            {
                if (draftFolder == -1)
                {
                    draftFolder = LoadIcon("DraftFolder");
                }

                return draftFolder;
            }
        }

        public int DOCDocument
        {
            get
            {
                if (docDocument == -1)
                {
                    docDocument = LoadIcon("DOC");
                }

                return docDocument;
            }
        }

        public int Post
        {
            get
            {
                if (post == -1)
                {
                    post = LoadIcon("PDF");
                }

                return post;
            }
        }

        public int PDFDocument
        {
            get
            {
                if (pdfDocument == -1)
                {
                    pdfDocument = LoadIcon("PDF");
                }

                return pdfDocument;
            }
        }

        public int MSGDocument
        {
            get
            {
                if (msgDocument == -1)
                {
                    msgDocument = LoadIcon("MSG");
                    // When no MSG picture exists, EMail is tried next. Resource lookups are case
                    // sensitive by default, so EMail is a different key from the Email name the
                    // Email property reads; if both miss, the field stays -1 and both are tried
                    // again on the next read.
                    if (msgDocument == -1)
                    {
                        msgDocument = LoadIcon("EMail");
                    }
                }
                return msgDocument;
            }
        }

        public int OTHERDocument
        {
            get
            {
                if (otherDocument == -1)
                {
                    otherDocument = LoadIcon("OTHER");
                }

                return otherDocument;
            }
        }

        public int DWGDocument
        {
            get
            {
                if (dwgDocument == -1)
                {
                    dwgDocument = LoadIcon("DWG");
                }

                return dwgDocument;
            }
        }

        public int EXCELDocument
        {
            get
            {
                if (excelDocument == -1)
                {
                    excelDocument = LoadIcon("EXCEL");
                }

                return excelDocument;
            }
        }

        public int UNKNOWNDocument
        {
            get
            {
                if (unknownDocument == -1)
                {
                    unknownDocument = LoadIcon("UNKNOWN");
                }

                return unknownDocument;
            }
        }

        /// <summary>
        /// The Confidential properties read the base names with Confidential appended, so DOC
        /// becomes DOCConfidential, each stored in its own field and list entry.
        /// </summary>
        public int DOCDocumentConfidential
        {
            get
            {
                if (docDocumentConfidential == -1)
                {
                    docDocumentConfidential = LoadIcon("DOCConfidential");
                }

                return docDocumentConfidential;
            }
        }

        public int PDFDocumentConfidential
        {
            get
            {
                if (pdfDocumentConfidential == -1)
                {
                    pdfDocumentConfidential = LoadIcon("PDFConfidential");
                }

                return pdfDocumentConfidential;
            }
        }

        public int OTHERDocumentConfidential
        {
            get
            {
                if (otherDocumentConfidential == -1)
                {
                    otherDocumentConfidential = LoadIcon("OTHERConfidential");
                }

                return otherDocumentConfidential;
            }
        }

        public int DWGDocumentConfidential
        {
            get
            {
                if (dwgDocumentConfidential == -1)
                {
                    dwgDocumentConfidential = LoadIcon("DWGConfidential");
                }

                return dwgDocumentConfidential;
            }
        }

        public int EXCELDocumentConfidential
        {
            get
            {
                if (excelDocumentConfidential == -1)
                {
                    excelDocumentConfidential = LoadIcon("EXCELConfidential");
                }

                return excelDocumentConfidential;
            }
        }

        public int UNKNOWNDocumentConfidential
        {
            get
            {
                if (unknownDocumentConfidential == -1)
                {
                    unknownDocumentConfidential = LoadIcon("UNKNOWNConfidential");
                }

                return unknownDocumentConfidential;
            }
        }

        /// <summary>
        /// Clients and Client read different resource names and so can carry different pictures.
        /// </summary>
        public int Clients
        {
            get
            {
                if (clients == -1)
                {
                    clients = LoadIcon("Clients");
                }

                return clients;
            }
        }

        public int Client
        {
            get
            {
                if (client == -1)
                {
                    client = LoadIcon("Client");
                }

                return client;
            }
        }

        public int OfflineClient
        {
            get
            {
                if (offlineClient == -1)
                {
                    offlineClient = LoadIcon("OfflineClient");
                }

                return offlineClient;
            }
        }

        public int CreateClient
        {
            get
            {
                if (createClient == -1)
                {
                    createClient = LoadIcon("CreateClient");
                }

                return createClient;
            }
        }

        public int OpenClient
        {
            get
            {
                if (openClient == -1)
                {
                    openClient = LoadIcon("OpenClient");
                }

                return openClient;
            }
        }

        public int ModifyClient
        {
            get
            {
                if (modifyClient == -1)
                {
                    modifyClient = LoadIcon("ModifyClient");
                }

                return modifyClient;
            }
        }

        public int DeleteClient
        {
            get
            {
                if (deleteClient == -1)
                {
                    deleteClient = LoadIcon("DeleteClient");
                }

                return deleteClient;
            }
        }

        public int ArchiveClient
        {
            get
            {
                if (archiveClient == -1)
                {
                    archiveClient = LoadIcon("ArchiveClient");
                }

                return archiveClient;
            }
        }

        public int MyClient
        {
            get
            {
                if (myClient == -1)
                {
                    myClient = LoadIcon("MyClient");
                }

                return myClient;
            }
        }

        /// <summary>
        /// The resource name is the plural Contacts, which differs from the property name.
        /// </summary>
        public int Contact
        {
            get
            {
                if (contact == -1)
                {
                    contact = LoadIcon("Contacts");
                }

                return contact;
            }
        }

        public int ConflictChecks
        {
            get
            {
                if (conflictChecks == -1)
                {
                    conflictChecks = LoadIcon("ConflictChecks");
                }

                return conflictChecks;
            }
        }

        public int CreateContact
        {
            get
            {
                if (createContact == -1)
                {
                    createContact = LoadIcon("CreateContact");
                }

                return createContact;
            }
        }

        public int OpenContact
        {
            get
            {
                if (openContact == -1)
                {
                    openContact = LoadIcon("OpenContact");
                }

                return openContact;
            }
        }

        public int ModifyContact
        {
            get
            {
                if (modifyContact == -1)
                {
                    modifyContact = LoadIcon("ModifyContact");
                }

                return modifyContact;
            }
        }

        public int DeleteContact
        {
            get
            {
                if (deleteContact == -1)
                {
                    deleteContact = LoadIcon("DeleteContact");
                }

                return deleteContact;
            }
        }

        public int Court
        {
            get
            {
                if (court == -1)
                {
                    court = LoadIcon("Court");
                }

                return court;
            }
        }

        public int CreateCourt
        {
            get
            {
                if (createCourt == -1)
                {
                    createCourt = LoadIcon("CreateCourt");
                }

                return createCourt;
            }
        }

        public int OpenCourt
        {
            get
            {
                if (openCourt == -1)
                {
                    openCourt = LoadIcon("OpenCourt");
                }

                return openCourt;
            }
        }

        public int ModifyCourt
        {
            get
            {
                if (modifyCourt == -1)
                {
                    modifyCourt = LoadIcon("ModifyCourt");
                }

                return modifyCourt;
            }
        }

        public int DeleteCourt
        {
            get
            {
                if (deleteCourt == -1)
                {
                    deleteCourt = LoadIcon("DeleteCourt");
                }

                return deleteCourt;
            }
        }

        public int Case
        {
            get
            {
                if (caseIcon == -1)
                {
                    caseIcon = LoadIcon("Case");
                }

                return caseIcon;
            }
        }

        public int CaseTracking
        {
            get
            {
                if (caseTracking == -1)
                {
                    caseTracking = LoadIcon("CaseTracking");
                }

                return caseTracking;
            }
        }

        public int CreateCaseTrack
        {
            get
            {
                if (createCaseTrack == -1)
                {
                    createCaseTrack = LoadIcon("CreateCaseTrack");
                }

                return createCaseTrack;
            }
        }

        public int ModifyCaseTrack
        {
            get
            {
                if (modifyCaseTrack == -1)
                {
                    modifyCaseTrack = LoadIcon("CreateCaseTrack");
                }

                return modifyCaseTrack;
            }
        }

        public int DeleteCaseTrack
        {
            get
            {
                if (deleteCaseTrack == -1)
                {
                    deleteCaseTrack = LoadIcon("CreateCaseTrack");
                }

                return deleteCaseTrack;
            }
        }

        public int CreateCase
        {
            get
            {
                if (createCase == -1)
                {
                    createCase = LoadIcon("CreateCase");
                }

                return createCase;
            }
        }

        public int CloseCase
        {
            get
            {
                if (closeCase == -1)
                {
                    closeCase = LoadIcon("CloseCase");
                }

                return closeCase;
            }
        }

        public int OpenCase
        {
            get
            {
                if (openCase == -1)
                {
                    openCase = LoadIcon("OpenCase");
                }

                return openCase;
            }
        }

        public int ModifyCase
        {
            get
            {
                if (modifyCase == -1)
                {
                    modifyCase = LoadIcon("ModifyCase");
                }

                return modifyCase;
            }
        }

        public int DeleteCase
        {
            get
            {
                if (deleteCase == -1)
                {
                    deleteCase = LoadIcon("DeleteCase");
                }

                return deleteCase;
            }
        }

        public int Open
        {
            get
            {
                if (open == -1)
                {
                    open = LoadIcon("Open");
                }

                return open;
            }
        }

        public int Print
        {
            get
            {
                if (print == -1)
                {
                    print = LoadIcon("Print");
                }

                return print;
            }
        }

        public int Fax
        {
            get
            {
                if (fax == -1)
                {
                    fax = LoadIcon("Fax");
                }

                return fax;
            }
        }

        public int Email
        {
            get
            {
                if (email == -1)
                {
                    email = LoadIcon("Email");
                }

                return email;
            }
        }

        /// <summary>
        /// The resource name is InternalMail, which differs from the property name.
        /// </summary>
        public int InternalEmail
        {
            get
            {
                if (internalEmail == -1)
                {
                    internalEmail = LoadIcon("InternalMail");
                }

                return internalEmail;
            }
        }

        public int ReplyInternalEmail
        {
            get
            {
                if (replyInternalEmail == -1)
                {
                    replyInternalEmail = LoadIcon("ReplyInternalEmail");
                }

                return replyInternalEmail;
            }
        }

        public int ArchivedInternalEmail
        {
            get
            {
                if (archivedInternalEmail == -1)
                {
                    archivedInternalEmail = LoadIcon("ArchivedInternalEmail");
                }

                return archivedInternalEmail;
            }
        }

        public int DeleteInternalEmail
        {
            get
            {
                if (deleteInternalEmail == -1)
                {
                    deleteInternalEmail = LoadIcon("DeleteInternalEmail");
                }

                return deleteInternalEmail;
            }
        }

        public int Dictation
        {
            get
            {
                if (dictation == -1)
                {
                    dictation = LoadIcon("Dictation");
                }

                return dictation;
            }
        }

        /// <summary>
        /// The three priority levels each read their own resource name, so DictationHigh,
        /// DictationMedium and DictationLow resolve to distinct entries.
        /// </summary>
        public int DictationHigh
        {
            get
            {
                if (dictationHigh == -1)
                {
                    dictationHigh = LoadIcon("DictationHigh");
                }

                return dictationHigh;
            }
        }

        public int DictationMedium
        {
            get
            {
                if (dictationMedium == -1)
                {
                    dictationMedium = LoadIcon("DictationMedium");
                }

                return dictationMedium;
            }
        }

        public int DictationLow
        {
            get
            {
                if (dictationLow == -1)
                {
                    dictationLow = LoadIcon("DictationLow");
                }
                return dictationLow;
            }
        }

        public int CreateDictation
        {
            get
            {
                if (createDictation == -1)
                {
                    createDictation = LoadIcon("CreateDictation");
                }

                return createDictation;
            }
        }

        public int OpenDictation
        {
            get
            {
                if (openDictation == -1)
                {
                    openDictation = LoadIcon("OpenDictation");
                }

                return openDictation;
            }
        }

        public int DeleteDictation
        {
            get
            {
                if (deleteDictation == -1)
                {
                    deleteDictation = LoadIcon("DeleteDictation");
                }

                return deleteDictation;
            }
        }

        public int ModifyDictation
        {
            get
            {
                if (modifyDictation == -1)
                {
                    modifyDictation = LoadIcon("ModifyDictation");
                }

                return modifyDictation;
            }
        }

        public int Brief
        {
            get
            {
                if (brief == -1)
                {
                    brief = LoadIcon("Brief");
                }

                return brief;
            }
        }

        public int Modify
        {
            get
            {
                if (modify == -1)
                {
                    modify = LoadIcon("Modify");
                }

                return modify;
            }
        }

        public int Undo
        {
            get
            {
                if (undo == -1)
                {
                    undo = LoadIcon("Undo");
                }

                return undo;
            }
        }

        public int Move
        {
            get
            {
                if (move == -1)
                {
                    move = LoadIcon("Move");
                }

                return move;
            }
        }

        public int Save
        {
            get
            {
                if (save == -1)
                {
                    save = LoadIcon("Save");
                }

                return save;
            }
        }

        public int SMS
        {
            get
            {
                if (sms == -1)
                {
                    sms = LoadIcon("SMS");
                }

                return sms;
            }
        }

        public int Delete
        {
            get
            {
                if (delete == -1)
                {
                    delete = LoadIcon("Delete");
                }

                return delete;
            }
        }

        public int Copy
        {
            get
            {
                if (copy == -1)
                {
                    copy = LoadIcon("Copy");
                }

                return copy;
            }
        }

        public int ImportNew
        {
            get
            {
                if (importNew == -1)
                {
                    importNew = LoadIcon("ImportNew");
                }

                return importNew;
            }
        }

        public int AddAbove
        {
            get
            {
                if (addAbove == -1)
                {
                    addAbove = LoadIcon("AddAbove");
                }

                return addAbove;
            }
        }

        public int AddBelow
        {
            get
            {
                if (addBelow == -1)
                {
                    addBelow = LoadIcon("AddBelow");
                }

                return addBelow;
            }
        }

        /// <summary>
        /// MoveAbove and MoveBelow read the MoveUp and MoveDown resources rather than names
        /// matching the properties.
        /// </summary>
        public int MoveAbove
        {
            get
            {
                if (moveAbove == -1)
                {
                    moveAbove = LoadIcon("MoveUp");
                }

                return moveAbove;
            }
        }

        public int MoveBelow
        {
            get
            {
                if (moveBelow == -1)
                {
                    moveBelow = LoadIcon("MoveDown");
                }

                return moveBelow;
            }
        }

        public int ImportExisting
        {
            get
            {
                if (importExisting == -1)
                {
                    importExisting = LoadIcon("ImportExisting");
                }

                return importExisting;
            }
        }

        public int ImportPrecedent
        {
            get
            {
                if (importPrecedent == -1)
                {
                    importPrecedent = LoadIcon("ImportPrecedent");
                }

                return importPrecedent;
            }
        }

        /// <summary>
        /// Reads the Scans resource.
        /// </summary>
        public int ImportScan
        {
            get
            {
                if (importScan == -1)
                {
                    importScan = LoadIcon("Scans");
                }

                return importScan;
            }
        }

        public int ImportClosingDocument
        {
            get
            {
                if (importClosingDocument == -1)
                {
                    importClosingDocument = LoadIcon("ImportPrecedent");
                }

                return importClosingDocument;
            }
        }

        /// <summary>
        /// Reads the History resource; ActivityExplorer returns this same index.
        /// </summary>
        public int ShowHistory
        {
            get
            {
                if (showHistory == -1)
                {
                    showHistory = LoadIcon("History");
                }

                return showHistory;
            }
        }

        /// <summary>
        /// Reads the EditTask_16x16 resource.
        /// </summary>
        public int SendTodocuSign
        {
            get
            {
                if (sendTodocuSign == -1)
                {
                    sendTodocuSign = LoadIcon("EditTask_16x16");
                }

                return sendTodocuSign;
            }
        }

        /// <summary>
        /// Reads the Rename resource, while RenameDocument and RenameFolder read names of their
        /// own.
        /// </summary>
        public int RenameVersion
        {
            get
            {
                if (renameVersion == -1)
                {
                    renameVersion = LoadIcon("Rename");
                }

                return renameVersion;
            }
        }

        /// <summary>
        /// Has no field of its own and returns ShowHistory, so both share one list entry and
        /// whichever is read first triggers the load.
        /// </summary>
        public int ActivityExplorer
        {
            get
            {
                return ShowHistory;
            }
        }

        /// <summary>
        /// Reads the ImportReply resource.
        /// </summary>
        public int ImportReplyDocument
        {
            get
            {
                if (importReplyDocument == -1)
                {
                    importReplyDocument = LoadIcon("ImportReply");
                }

                return importReplyDocument;
            }
        }

        public int RenameDocument
        {
            get
            {
                if (renameDocument == -1)
                {
                    renameDocument = LoadIcon("RenameDocument");
                }

                return renameDocument;
            }
        }

        /// <summary>
        /// Reads the NewFolder resource.
        /// </summary>
        public int CreateFolder
        {
            get
            {
                if (createFolder == -1)
                {
                    createFolder = LoadIcon("NewFolder");
                }

                return createFolder;
            }
        }

        public int RenameFolder
        {
            get
            {
                if (renameFolder == -1)
                {
                    renameFolder = LoadIcon("RenameFolder");
                }

                return renameFolder;
            }
        }

        public int DeleteFolder
        {
            get
            {
                if (deleteFolder == -1)
                {
                    deleteFolder = LoadIcon("DeleteFolder");
                }

                return deleteFolder;
            }
        }

        public int ArchiveExplorer
        {
            get
            {
                if (archiveExplorer == -1)
                {
                    archiveExplorer = LoadIcon("ArchiveExplorer");
                }

                return archiveExplorer;
            }
        }

        public int BriefEditor
        {
            get
            {
                if (briefEditor == -1)
                {
                    briefEditor = LoadIcon("BriefEditor");
                }

                return briefEditor;
            }
        }

        public int CreateBrief
        {
            get
            {
                if (createBrief == -1)
                {
                    createBrief = LoadIcon("CreateBrief");
                }

                return createBrief;
            }
        }

        /// <summary>
        /// Task, Appointment and Meeting each read a resource of the same name as the property.
        /// </summary>
        public int Task
        {
            get
            {
                if (task == -1)
                {
                    task = LoadIcon("Task");
                }

                return task;
            }
        }

        public int Appointment
        {
            get
            {
                if (appointment == -1)
                {
                    appointment = LoadIcon("Appointment");
                }

                return appointment;
            }
        }

        public int Meeting
        {
            get
            {
                if (meeting == -1)
                {
                    meeting = LoadIcon("Meeting");
                }

                return meeting;
            }
        }

        public int User
        {
            get
            {
                if (user == -1)
                {
                    user = LoadIcon("User");
                }

                return user;
            }
        }

        public int Refresh
        {
            get
            {
                if (refresh == -1)
                {
                    refresh = LoadIcon("Refresh");
                }

                return refresh;
            }
        }

        public int Find
        {
            get
            {
                if (find == -1)
                {
                    find = LoadIcon("Find");
                }

                return find;
            }
        }

        public int FindNext
        {
            get
            {
                if (findNext == -1)
                {
                    findNext = LoadIcon("FindNext");
                }

                return findNext;
            }
        }

        public int FindPrevious
        {
            get
            {
                if (findPrevious == -1)
                {
                    findPrevious = LoadIcon("FindPrevious");
                }

                return findPrevious;
            }
        }

        public int Help
        {
            get
            {
                if (help == -1)
                {
                    help = LoadIcon("Help");
                }

                return help;
            }
        }

        /// <summary>
        /// The Diary, Message and CallLog groups each pair a base picture with Create, Delete and
        /// Modify variants, every one under its own resource name and field; Message adds Reply and
        /// CallLog adds Handle.
        /// </summary>
        public int Diary
        {
            get
            {
                if (diary == -1)
                {
                    diary = LoadIcon("Diary");
                }

                return diary;
            }
        }

        public int CreateDiary
        {
            get
            {
                if (createDiary == -1)
                {
                    createDiary = LoadIcon("CreateDiary");
                }

                return createDiary;
            }
        }

        public int DeleteDiary
        {
            get
            {
                if (deleteDiary == -1)
                {
                    deleteDiary = LoadIcon("DeleteDiary");
                }

                return deleteDiary;
            }
        }

        public int ModifyDiary
        {
            get
            {
                if (modifyDiary == -1)
                {
                    modifyDiary = LoadIcon("ModifyDiary");
                }

                return modifyDiary;
            }
        }

        public int Message
        {
            get
            {
                if (message == -1)
                {
                    message = LoadIcon("Message");
                }

                return message;
            }
        }

        public int CreateMessage
        {
            get
            {
                if (createMessage == -1)
                {
                    createMessage = LoadIcon("CreateMessage");
                }

                return createMessage;
            }
        }

        public int DeleteMessage
        {
            get
            {
                if (deleteMessage == -1)
                {
                    deleteMessage = LoadIcon("DeleteMessage");
                }

                return deleteMessage;
            }
        }

        public int ModifyMessage
        {
            get
            {
                if (modifyMessage == -1)
                {
                    modifyMessage = LoadIcon("ModifyMessage");
                }

                return modifyMessage;
            }
        }

        public int ReplyMessage
        {
            get
            {
                if (replyMessage == -1)
                {
                    replyMessage = LoadIcon("ReplyMessage");
                }

                return replyMessage;
            }
        }

        public int CallLog
        {
            get
            {
                if (callLog == -1)
                {
                    callLog = LoadIcon("CallLog");
                }

                return callLog;
            }
        }

        public int CreateCallLog
        {
            get
            {
                if (createCallLog == -1)
                {
                    createCallLog = LoadIcon("CreateCallLog");
                }

                return createCallLog;
            }
        }

        public int DeleteCallLog
        {
            get
            {
                if (deleteCallLog == -1)
                {
                    deleteCallLog = LoadIcon("DeleteCallLog");
                }

                return deleteCallLog;
            }
        }

        public int ModifyCallLog
        {
            get
            {
                if (modifyCallLog == -1)
                {
                    modifyCallLog = LoadIcon("ModifyCallLog");
                }

                return modifyCallLog;
            }
        }

        public int HandleCallLog
        {
            get
            {
                if (handleCallLog == -1)
                {
                    handleCallLog = LoadIcon("HandleCallLog");
                }

                return handleCallLog;
            }
        }

        /// <summary>
        /// The five Reminder properties read the CallLog resource names (CallLog, CreateCallLog and
        /// so on) into their own fields, so once both groups have been read each of those pictures
        /// is in the list twice under two indexes.
        /// </summary>
        public int Reminder
        {
            get
            {
                if (reminder == -1)
                {
                    reminder = LoadIcon("CallLog");
                }

                return reminder;
            }
        }

        public int CreateReminder
        {
            get
            {
                if (createReminder == -1)
                {
                    createReminder = LoadIcon("CreateCallLog");
                }

                return createReminder;
            }
        }

        public int DeleteReminder
        {
            get
            {
                if (deleteReminder == -1)
                {
                    deleteReminder = LoadIcon("DeleteCallLog");
                }

                return deleteReminder;
            }
        }

        public int ModifyReminder
        {
            get
            {
                if (modifyReminder == -1)
                {
                    modifyReminder = LoadIcon("ModifyCallLog");
                }

                return modifyReminder;
            }
        }

        public int HandleReminder
        {
            get
            {
                if (handleReminder == -1)
                {
                    handleReminder = LoadIcon("HandleCallLog");
                }

                return handleReminder;
            }
        }

        public int Timesheet
        {
            get
            {
                if (timesheet == -1)
                {
                    timesheet = LoadIcon("Timesheet");
                }

                return timesheet;
            }
        }

        public int CreateTimesheet
        {
            get
            {
                if (createTimesheet == -1)
                {
                    createTimesheet = LoadIcon("CreateTimesheet");
                }

                return createTimesheet;
            }
        }

        public int DeleteTimesheet
        {
            get
            {
                if (deleteTimesheet == -1)
                {
                    deleteTimesheet = LoadIcon("DeleteTimesheet");
                }

                return deleteTimesheet;
            }
        }

        /// <summary>
        /// Reads the Synchronise resource; it sits among the timesheet properties but has its own
        /// name and field.
        /// </summary>
        public int Synchronise
        {
            get
            {
                if (synchronise == -1)
                {
                    synchronise = LoadIcon("Synchronise");
                }

                return synchronise;
            }
        }

        public int ModifyTimesheet
        {
            get
            {
                if (modifyTimesheet == -1)
                {
                    modifyTimesheet = LoadIcon("ModifyTimesheet");
                }

                return modifyTimesheet;
            }
        }

        /// <summary>
        /// The sort-field properties read funnel-based resource names: funnel, funnel_new and
        /// funnel_edit.
        /// </summary>
        public int SortByName
        {
            get
            {
                if (sortByName == -1)
                {
                    sortByName = LoadIcon("funnel");
                }

                return sortByName;
            }
        }

        public int SortByDateCreated
        {
            get
            {
                if (sortByDateCreated == -1)
                {
                    sortByDateCreated = LoadIcon("funnel_new");
                }

                return sortByDateCreated;
            }
        }

        public int SortByDateModified
        {
            get
            {
                if (sortByDateModified == -1)
                {
                    sortByDateModified = LoadIcon("funnel_edit");
                }

                return sortByDateModified;
            }
        }

        public int SortByDocumentDate
        {
            get
            {
                if (sortByDocumentDate == -1)
                {
                    sortByDocumentDate = LoadIcon("funnel_edit");
                }

                return sortByDocumentDate;
            }
        }

        /// <summary>
        /// Ascending and descending read sort_az_ascending and sort_az_descending.
        /// </summary>
        public int SortAscending
        {
            get
            {
                if (sortAscending == -1)
                {
                    sortAscending = LoadIcon("sort_az_ascending");
                }

                return sortAscending;
            }
        }

        public int SortDescending
        {
            get
            {
                if (sortDescending == -1)
                {
                    sortDescending = LoadIcon("sort_az_descending");
                }

                return sortDescending;
            }
        }

        /// <summary>
        /// The paging properties read names ending in _16x16: doublefirst, first, doublelast and
        /// last.
        /// </summary>
        public int PreviousPage
        {
            get
            {
                if (previousPage == -1)
                {
                    previousPage = LoadIcon("doublefirst_16x16");
                }

                return previousPage;
            }
        }

        public int FirstPage
        {
            get
            {
                if (firstPage == -1)
                {
                    firstPage = LoadIcon("first_16x16");
                }

                return firstPage;
            }
        }

        public int NextPage
        {
            get
            {
                if (nextPage == -1)
                {
                    nextPage = LoadIcon("doublelast_16x16");
                }

                return nextPage;
            }
        }

        public int LastPage
        {
            get
            {
                if (lastPage == -1)
                {
                    lastPage = LoadIcon("last_16x16");
                }

                return lastPage;
            }
        }

        /// <summary>
        /// CrossCircle, TickCircle, Cross and Tick each read a resource of the same name as the
        /// property.
        /// </summary>
        public int CrossCircle
        {
            get
            {
                if (crossCircle == -1)
                {
                    crossCircle = LoadIcon("CrossCircle");
                }

                return crossCircle;
            }
        }

        public int TickCircle
        {
            get
            {
                if (tickCircle == -1)
                {
                    tickCircle = LoadIcon("TickCircle");
                }

                return tickCircle;
            }
        }

        public int Cross
        {
            get
            {
                if (cross == -1)
                {
                    cross = LoadIcon("Cross");
                }

                return cross;
            }
        }

        public int Tick
        {
            get
            {
                if (tick == -1)
                {
                    tick = LoadIcon("Tick");
                }

                return tick;
            }
        }
        #endregion

        /// <summary>
        /// Gives the 16x16 index of an icon file in ICON_LOCATION, loading it on the first request,
        /// or -1 when the file is missing. Unlike LoadIcon it reads only from disk, never from
        /// resources, and it stores the picture in the list under the icon name as key.
        /// </summary>
        public int GetDataDrivenIcon(string iconName)
        {
            int index = -1;
            // Contains on a Hashtable checks keys, so a name already cached, even with -1, skips
            // the whole load block.
            if (!ddIcons.Contains(iconName))
            {
                //load icon from file into image list
                string fileName = ICON_LOCATION + iconName;
                // A missing file is cached as -1 without logging, so later calls for that name
                // return -1 without touching the disk.
                if (!File.Exists(fileName))
                {
                    ddIcons.Add(iconName, -1);
                    return -1;
                }
                // The file is opened as an Icon, so it must be in icon format; a file that exists
                // but is not one throws here with nothing cached, and the next call tries again.
                icons.Images.Add(iconName, new System.Drawing.Icon(fileName).ToBitmap());
                // The key lookup finds the position just added, and ddIcons then keeps it so the
                // file is read only once.
                index = icons.Images.IndexOfKey(iconName);
                ddIcons.Add(iconName, index);
            }
            // Both paths end here, reading either the index just stored or one cached by an
            // earlier call.
            index = (int)ddIcons[iconName];
            return index;
        }

        /// <summary>
        /// Returns the image index from the data driven model icon, or -1 if the model has no icon
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
		public int GetDataDrivenIcon(CMS.Business.DataDriven.IDataDrivenModel model)
		{
			// The model's icon attribute names a file in ICON_LOCATION; string.Empty is passed as
			// the value to use when the attribute is absent.
			string sIcon = model.Attributes.GetString("icon", string.Empty);
			// An empty name gives -1 without a disk check; otherwise the lookup goes through
			// Instance, which is this object unless the setter has replaced it. An icon attribute
			// of matter.ico, for example, loads the file ICON_LOCATION plus matter.ico.
			return string.IsNullOrEmpty(sIcon) ? -1 : Instance.GetDataDrivenIcon(sIcon);
		}
    }
}
