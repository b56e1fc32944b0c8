/*
 * Adds a "Share with Client" document menu command that uploads a document to Perfect Portal with
 * a required comment. Invoke first checks through the management session that the document's case
 * is a Perfect Portal case. It then prompts for a comment until one is entered or Cancel is
 * clicked, and calls AddAttachment. On success the user may open the case's chatroom URL; on
 * failure any returned message is shown. Invoke returns false only for a case that is not a
 * Perfect Portal case; every other path, including Cancel, returns true with msg set for the
 * caller.
 */
namespace CMS.PerfectPortal.Jalravel.Server
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using CMS.Business.Doc;
    using CMS.Business.Doc.Impl;
    using CMS.Business.Domain;
    using CMS.Business.Util;
    using CMS.PerfectPortal.Jalravel.Interface;
    using CMS.Ui.Archive.Beta.MenuCommands;
    using CMS.Ui.SnapIn;
    using global::DevExpress.XtraEditors;

    public class PerfectPortalDocumentSnapIn : ExplorerDocumentMenuCommand, ISnapIn
    {
        /// <summary>
        /// Resolved through SessionResolver on every access rather than cached, so each use in
        /// Invoke does a fresh lookup under the key shown.
        /// </summary>
        private IPerfectPortalMgmtSession PerfectPortalMgmtSession => (IPerfectPortalMgmtSession)SessionResolver.Resolve(typeof(IPerfectPortalMgmtSession), "PefectPortalMgmtSession");

        public string Product
        {
            get { return "Perfect Portal"; }
        }

        public string Title
        {
            get { return "Share with Client"; }
        }

        public int Group
        {
            get { return 1; }
        }

        public int Importance
        {
            get { return 1; }
        }

        public string IconName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Accepts only the concrete DocumentInfo type; Invoke relies on this, since it casts obj
        /// to IDocumentInfo and reads InfoID without a null check.
        /// </summary>
        public bool IsSupported(object obj, CMS.Business.User.IUserInfo userInfo)
        {
            return obj is DocumentInfo;
        }

        public bool Invoke(ref object obj, CMS.Business.User.IUserInfo userInfo, out string msg)
        {
            var docInfo = obj as IDocumentInfo;

            if (!this.PerfectPortalMgmtSession.IsPerfectPortalCase(docInfo.InfoID))
            {
                msg = "Only valid for Perfect Portal cases.";
                return false;
            }

            msg = string.Empty;

            var xtraInputBoxArgs = new XtraInputBoxArgs
            {
                Caption = DomainManager.Instance.Domain,
                Prompt = "Comment (Required):",
                Editor = new TextEdit(),
                DefaultResponse = string.Empty,
                Buttons = new[] { DialogResult.OK, DialogResult.Cancel }
            };

            // The loop uses this flag rather than the returned text to detect Cancel; the Showing
            // handler hooks the Cancel button's Click each time the box is shown, and the lambda
            // sets this captured local.
            bool cancelClicked = false;
            xtraInputBoxArgs.Showing += (s, eventArgs) =>
            {
                var cancelButton = eventArgs.Buttons[DialogResult.Cancel];
                cancelButton.Click += (btn, btnEventArgs) =>
                {
                    cancelClicked = true;
                };
            };

            var validCommentEntered = false;
            var commentEntered = string.Empty;
            // Shows the prompt again until a non-empty comment is entered or Cancel is clicked.
            while (!validCommentEntered)
            {
                commentEntered = XtraInputBox.Show(xtraInputBoxArgs) as string;
                // Only the exact empty string is rejected, so a comment made of spaces is
                // accepted.
                if (commentEntered == string.Empty && !cancelClicked)
                {
                    MessageBox.Show("You must enter a comment.", DomainManager.Instance.Domain, MessageBoxButtons.OK);
                }
                else
                {
                    if (cancelClicked)
                    {
                        msg = "No document was sent to Perfect Portal.";
                        return true;
                    }
                    else
                    {
                        validCommentEntered = true;
                    }
                }
            }

            var result = this.PerfectPortalMgmtSession.AddAttachment(docInfo, userInfo, commentEntered);
            if (result.Item1)
            {
                // For example, an Item2 of "Saved" gives "Saved", a blank line, then the question;
                // an empty Item2 leaves just the question. msg keeps this text after the method
                // returns.
                msg = $"{(string.IsNullOrEmpty(result.Item2) ? string.Empty : result.Item2 + Environment.NewLine + Environment.NewLine)}Do you want to open the Perfect Portal Chatroom?";
                if (MessageBox.Show(msg, DomainManager.Instance.Domain, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    var url = this.PerfectPortalMgmtSession.GetChatRoom(docInfo.InfoID);
                    if (url != null)
                    {
                        // UseShellExecute lets the operating system open the URL with its default
                        // handler.
                        Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
                    }
                    else
                    {
                        MessageBox.Show("No chatroom was found for this matter", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(result.Item2))
                {
                    MessageBox.Show(result.Item2, DomainManager.Instance.Domain, MessageBoxButtons.OK);
                }
            }

            return true;
        }
    }
}
