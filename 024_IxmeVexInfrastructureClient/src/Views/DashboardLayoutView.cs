/*
 * A fixed-size dialog view that edits the name, subtitle and description of a DashboardLayoutInfo
 * in place. LoadLayout must run before the view closes with OK, because Close writes the editors'
 * texts back into the very object LoadLayout received. Cancel leaves that object untouched. After
 * closing, the caller reads DialogResult and SaveAsNew to learn what the user chose.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IxmeVex.Infrastructure.Interface.Dashboard;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace IxmeVex.Infrastructure.Client.Views
{
    /// <summary>A dashboard layout's name, subtitle and description, saved over it or as a new layout.</summary>
    [SmartPart]
    public class DashboardLayoutView : BaseView
    {
        /// <summary>
        /// Editors are placed by absolute position: labels at left 10, editors at left 100, rows 28
        /// pixels apart.
        /// </summary>
        private readonly TextEdit nameTextEdit = new TextEdit { Left = 100, Top = 10, Width = 260 };
        private readonly TextEdit subtitleTextEdit = new TextEdit { Left = 100, Top = 38, Width = 260 };
        private readonly MemoEdit descriptionMemoEdit = new MemoEdit { Left = 100, Top = 66, Width = 260, Height = 60 };
        private readonly CheckEdit saveAsNewCheckEdit = new CheckEdit { Left = 100, Top = 132, Width = 260 };
        private readonly SimpleButton okButton = new SimpleButton { Text = "OK", Left = 204, Top = 160 };
        private readonly SimpleButton cancelButton = new SimpleButton { Text = "Cancel", Left = 285, Top = 160 };
        /// <summary>
        /// The object being edited. On OK the edits go into this instance, not a copy.
        /// </summary>
        private DashboardLayoutInfo layout;

        public DashboardLayoutView()
        {
            Size = new System.Drawing.Size(380, 195);
            saveAsNewCheckEdit.Properties.Caption = "Save as a new layout";
            // Both buttons pass through Close, so the result is recorded before the view closes.
            okButton.Click += (s, e) => Close(DialogResult.OK);
            cancelButton.Click += (s, e) => Close(DialogResult.Cancel);
            Controls.AddRange(new Control[]
            {
                new LabelControl { Text = "Name:", Left = 10, Top = 13 }, nameTextEdit,
                new LabelControl { Text = "Subtitle:", Left = 10, Top = 41 }, subtitleTextEdit,
                new LabelControl { Text = "Description:", Left = 10, Top = 69 }, descriptionMemoEdit,
                saveAsNewCheckEdit, okButton, cancelButton
            });
        }

        /// <summary>
        /// Set only by Close. Until then it keeps its default value.
        /// </summary>
        public DialogResult DialogResult { get; private set; }

        public bool SaveAsNew
        {
            get { return saveAsNewCheckEdit.Checked; }
        }

        public void LoadLayout(DashboardLayoutInfo layout)
        {
            this.layout = layout;
            nameTextEdit.Text = layout.Name;
            subtitleTextEdit.Text = layout.Subtitle;
            descriptionMemoEdit.Text = layout.Description;
            // A layout whose LayoutID is 0 opens with "Save as a new layout" checked; any other
            // opens unchecked. The user can change either.
            saveAsNewCheckEdit.Checked = layout.LayoutID == 0;
        }

        private void Close(DialogResult result)
        {
            // Only OK copies the texts back. With no prior LoadLayout, layout is null and this
            // throws.
            if (result == DialogResult.OK)
            {
                layout.Name = nameTextEdit.Text;
                layout.Subtitle = subtitleTextEdit.Text;
                layout.Description = descriptionMemoEdit.Text;
            }
            // Set before CloseView, so code reacting to the close already sees the result.
            DialogResult = result;
            CloseView();
        }
    }
}
