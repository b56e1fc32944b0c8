/*
 * Provides a flat, auto-sizing toolbar with one 70 by 70 button per tool snap-in, and forwards
 * each click to that button's own OnClick. It also accepts files dropped from other applications.
 * A file drop manager is registered when the window handle is created and unregistered when the
 * handle is destroyed. Qualifying drops are passed to DragAndDropUiController.
 */
namespace CMS.Ui.Tools
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Aspose.Email.Windows.Forms;

	using CMS.Ui.DragAndDrop;
	using CMS.Ui.Forms.Properties;
	using CMS.Ui.Images;
	using CMS.Ui.SnapIn;

	public class CMSToolBarControl : System.Windows.Forms.ToolBar
	{
		#region variables
		private FileDropTargetManager asposeFileDropMgr;
		#endregion

		#region constructors
		public CMSToolBarControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		#region InitializeComponent
		private void InitializeComponent()
		{ 			
			this.AllowDrop = true;
			this.Dock = DockStyle.Fill;
			this.ImageList = CMSImageList.Instance.Icons;
			this.Appearance = ToolBarAppearance.Flat;			
			this.SetAutoSizeMode(System.Windows.Forms.AutoSizeMode.GrowAndShrink);

			this.AutoSize = true;

			//Add the snapin buttons
			System.Collections.Generic.List<IToolSnapIn> snapins = SnapInManager.Instance.ToolSnapIns;
			foreach(IToolSnapIn snapin in snapins)
			{
				Buttons.Add(new ToolSnapInToolBarButton(snapin));
			}
			ButtonSize = new Size (70,70);

			ButtonClick += new ToolBarButtonClickEventHandler(OnButtonClick);
		}
		#endregion

		#region event handlers

		#region ButtonClick
		private void OnButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{		
			// Buttons of any other type are ignored, so a new kind of button must derive from
			// CMSToolBarButton or get its own branch here.
			if ((e.Button is CMSToolBarButton) == false )
			{
				//maybe it is a snapIn button
				if ((e.Button is ToolSnapInToolBarButton) == false )
				{
					//We don't know about this one, so just return
					return ;
				}
				(e.Button as ToolSnapInToolBarButton).OnClick ();
			}
			else 
			{							
				(e.Button as CMSToolBarButton).OnClick();			
			}
		}	
		#endregion

		#region OnDragDrop
		/// <summary>
		/// Override Windows.Forms default drag drop to handle application file drag/drops
		/// </summary>
		/// <param name="drgevent"></param>
		protected override void OnDragDrop(System.Windows.Forms.DragEventArgs drgevent)
		{
			// Only drops delivered as FileDragEventArgs are handled. The base method is not
			// called, so DragDrop event subscribers are not raised.
			if (!(drgevent is FileDragEventArgs asposeEvent))
			{
				return;
			}

			// Masking with Copy turns a source that does not offer copying into None, which the
			// next check ignores.
			drgevent.Effect = asposeEvent.Effect & System.Windows.Forms.DragDropEffects.Copy;
			
			if (drgevent.Effect != System.Windows.Forms.DragDropEffects.Copy)
			{
				return;
			}
			DragAndDropUiController.Instance.HandleApplicationDragDrop(asposeEvent);
		}
		#endregion

		#region OnHandleCreated
		protected override void OnHandleCreated(EventArgs e)
		{
			this.AllowDrop = true;
			// A new manager is made for each handle, since a control's handle can be recreated;
			// OnHandleDestroyed unregisters the one for the current handle.
			asposeFileDropMgr = new FileDropTargetManager(this);
			asposeFileDropMgr.EnsureRegistered(this);
			base.OnHandleCreated(e);
		}
		#endregion

		#region OnHandleDestroyed
		protected override void OnHandleDestroyed(EventArgs e)
		{
			asposeFileDropMgr.EnsureUnRegistered(this);
			base.OnHandleDestroyed(e);
		}
		#endregion

		#endregion
	}
	#region CMSToolBarButton
	/// <summary>
	/// Base for toolbar buttons that handle their own clicks; OnButtonClick calls OnClick on any
	/// subclass instance.
	/// </summary>
	public abstract class CMSToolBarButton : ToolBarButton
	{
		#region constructors
		public CMSToolBarButton()
		{						
		}
		#endregion

		#region methods		
		public abstract void OnClick();
		#endregion
	}
	#endregion


}
