/*
 * Adds a "Show Searchable Content" tool for documents: IsSupported accepts only IDocumentInfo
 * objects, and Invoke fetches the document's searchable text by ID and shows it in a modal,
 * read-only, resizable window with a single Close button. The text box is kept in a field so the
 * Shown handler can clear its selection once the window appears.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CMS.Ui.SnapIn;
using DevExpress.XtraEditors;
using CMS.Business.Search;
using CMS.Ui.Util;
using CMS.Ui.Controls.Dialog;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Ui.Forms
{
    public class ShowSearchableContentSnapIn : ISnapIn
    {
        #region ISnapIn Members

        public string Product { get { return "Tools"; } }
        public string Title { get { return "Show Searchable Content"; } }
        public int Group { get { return 1; } }
        public int Importance { get { return 2; } }
        public string IconName { get { return string.Empty; } }

        public bool IsSupported(object obj, IUserInfo userInfo)
		{
			return obj is IDocumentInfo;
		}

		/// <summary>
		/// Returns true after the dialog closes, or false with a user message when anything throws;
		/// e.g. a non-document obj makes documentInfo null, the ID access throws, and that lands in
		/// the catch.
		/// </summary>
		public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
		{
			try
			{
                IDocumentInfo documentInfo = obj as IDocumentInfo;

                string searchableTextContent = BusinessAdapter.Instance.Search.GetSearchableContent(documentInfo.ID);

                CMSTitleForm form = new CMSTitleForm();
                form.Text = form.TitleControl.Title = "Searchable content for " + documentInfo.Name;
                form.Size = new Size(633, 891);
                form.TitleControl.Description = string.Empty;

                form.FormBorderStyle = FormBorderStyle.Sizable;

                textBox = new MemoEdit();
                textBox.Name = "textBox";
                textBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
                textBox.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
                textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
                textBox.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
                textBox.Enabled = true;
                textBox.Properties.ReadOnly = true;
                textBox.BackColor = System.Drawing.Color.White;
                textBox.ForeColor = System.Drawing.Color.Black;
                textBox.Dock = DockStyle.Fill;
                textBox.Text = searchableTextContent;

                form.ContentPanel.Controls.Add(textBox);

                //clear select at start
                form.Shown += OnSearchableContentShown;

                // The third button slot is reused as Close and also set as CancelButton, so Esc
                // closes the dialog too.
                Button button = form.ButtonControl.GetButton3();
                button.Text = "Close";
                button.Visible = true;
                button.Click += (sender,e) =>
                {
                    form.Close();
                };

                form.CancelButton = button;
                // ShowDialog blocks until the window closes, so msg is set only after the user
                // dismisses it.
                form.ShowDialog();
    
                msg = string.Empty;
                return true;
            }

			catch (Exception ex)
			{
				msg = "The content of this document is not currently searchable";
				CMSLogger.Logger.Error(ex);
				return false;
			}
		}

        /// <summary>
        /// Setting both to zero leaves the caret at the start with nothing selected.
        /// </summary>
        private void OnSearchableContentShown(object sender, EventArgs e)
        {
            textBox.SelectionStart = 0;
            textBox.SelectionLength = 0;
        }

        #endregion

        private MemoEdit textBox = null;
    }
}
