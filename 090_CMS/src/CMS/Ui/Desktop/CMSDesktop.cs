/*
 * Base ribbon form for the online and offline desktops. It keeps one static instance that other
 * code reaches through Instance, and holds a docking manager that derived forms assign. It accepts
 * files dragged in from outside and passes copy-drops to the drag-and-drop controller.
 */
using CMS.Ui.Status;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using CMS.Ui.DragAndDrop;

namespace CMS.Ui.Desktop
{
	public class CMSDesktop : RibbonForm
	{
		/// <summary>
		/// Derived constructors assign this (the offline desktop assigns itself) before building
		/// the controls that read Instance.
		/// </summary>
		protected static CMSDesktop instance = null;
		/// <summary>
		/// Value of the Win32 close message, which derived forms intercept in WndProc.
		/// </summary>
		protected static int WM_CLOSE = 0x10;

		public static CMSDesktop Instance
		{
			get 
			{ 
				return instance; 
			}
            set
            {
                instance = value;
            }
		}

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CMSDesktop));
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "CMSDesktop";
            this.ShowInTaskbar = true;

        }

        protected DockManager dockingManager = null;
		public DockManager DockingManager
		{
			get { return dockingManager; }
		}

		public CMSDesktop()
		{
            FormBorderStyle = FormBorderStyle.Sizable;
            ShowInTaskbar = true;
            DragDrop += OnDragDrop;
            DragOver += OnDragOver;
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            // Offering Copy for every drag-over lets any dragged item be dropped on the form.
            e.Effect = DragDropEffects.Copy;
        }

        private void OnDragDrop(object sender, DragEventArgs e)
        {
            // Only the Copy bit is kept, so a drop goes on only when Copy was among the agreed
            // effects; for example, Move alone masks to None and is ignored.
            e.Effect = (DragDropEffects)((int)e.Effect & (int)DragDropEffects.Copy);

            if (e.Effect != DragDropEffects.Copy)
                return;

            DragAndDropUiController.Instance.HandleApplicationDragDrop(e);
        }
    }
}
