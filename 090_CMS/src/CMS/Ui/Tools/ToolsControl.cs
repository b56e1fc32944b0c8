/*
 * Singleton panel, created on first use, that holds one toolbar control; its data step is empty,
 * so all its content comes from InitializeComponent.
 */
using System.Windows.Forms;
using Localisation = CMS.Business.Localisation;

namespace CMS.Ui.Tools
{
	public class ToolsControl : Panel
	{
		private static ToolsControl instance = null;
		public static ToolsControl Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ToolsControl();
				}
				return instance;
			}
		}

		private ToolsControl()
		{
			InitializeComponent();

			InitializeData();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.Text = Localisation.Local.Instance.GetText(100048);
			this.Name = "ToolsControl";
			this.Size = new System.Drawing.Size(500, 10);

			this.ResumeLayout(false);

            this.Controls.Add(new CMSToolBarControl());
        }

        private void InitializeData()
		{

		}
	}
}
