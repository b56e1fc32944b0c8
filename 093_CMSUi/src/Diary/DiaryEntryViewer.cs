using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace CMS.Ui.Diary
{
	/// <summary>
	/// Diary entry display screen
	/// </summary>
	public class DiaryEntryViewer : System.Windows.Forms.Form
	{
		#region components / properties
		private System.ComponentModel.Container components = null;
		private CMS.Ui.Diary.ListView.DiaryEntryListView innerListView = null;
		#endregion

		public DiaryEntryViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after the designer code so the domain-based title replaces the designer Text.
			CustomInitializeComponent();
		}

		/// <summary>
		/// Write-only. It forwards to the list view created in the constructor.
		/// </summary>
		public ArrayList DiaryEntries
		{
			set
			{
				innerListView.DiaryEntries = value;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The list view is in Controls, so the base Dispose disposes it.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(760, 532);
			this.Name = "DiaryEntryViewer";
			this.Text = "DiaryEntryViewer";
		}
		#endregion

		#region Custom Initialize
		private void CustomInitializeComponent()
		{
			this.Text = CMS.Business.Domain.DomainManager.Instance.Domain + " - Diary Entries";
			
			innerListView = new CMS.Ui.Diary.ListView.DiaryEntryListView();
			innerListView.Dock = DockStyle.Fill;
			this.Controls.Add(innerListView);
		}
		#endregion
	}
}
