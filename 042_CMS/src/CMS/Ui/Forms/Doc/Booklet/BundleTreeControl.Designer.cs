namespace CMS.Ui.Forms.Doc.Booklet
{
    using CMS.Business.Booklet;
    using CMS.Business.Doc;
    using CMS.Business.Doc.Booklet;
    using CMS.Business.Domain;
    using CMS.Business.Exceptions;
    using CMS.Business.Notification;
    using CMS.Business.Util;
    using CMS.Config;
    using CMS.Document.Ui;
    using CMS.Ui;
    using CMS.Ui.Forms.Doc;
    using CMS.Ui.Forms.Doc.Booklet;
    using CMS.Ui.Forms.Util;
    using CMS.Ui.Images;
    using CMS.Ui.MenuCommands;
    using CMS.Ui.Notification;
    using CMS.Ui.Preference;
    using CMS.Ui.SnapIn;
    using CMS.Ui.Util;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using System;
    using System.Threading;
    using System.Windows.Forms;

    partial class BundleTreeControl
    {
        public static String P_BOOKLET_TREE_CONTROL = "bookletTreeControl";
        public static String BUNDLE_TREE_CONTROL = "bundleTreeControl";
        public static String BUNDLE_PREVIEW_CONTROL = "bundlePreviewControl";
        
        /// <summary>
        /// Thread-safe delegate.
        /// </summary>
        private delegate void ThreadSafeDelegate();
    }
}
