/*
 * Shows one data-driven third party in a dialog, either to create it or to edit it. The first time
 * ThirdParty is assigned, the form builds a renderer control from the model's UiControl type name
 * and hosts it as a bar button. Later assignments push the object into that renderer, and each
 * assignment retitles the form. Reading ThirdParty first pulls the renderer's current object back.
 * In the two-argument constructor, DisplayOnly is set before ThirdParty, so the renderer is made
 * read-only as it is created.
 */
using System;
using System.Text;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Ui.DataDriven.Render;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Business.DataDriven.Case;

namespace CMS.Ui.DataDriven.Forms.ThirdParty
{
	/// <summary>
	/// Summary description for DataDrivenThirdPartyForm.
	/// </summary>
	public class DataDrivenThirdPartyForm : System.Windows.Forms.Form
	{
		IThirdPartyRenderer renderer = null;
		private DataDrivenBarPanel dataDrivenBarPanel;
		bool displayOnly = false;
		IDataDrivenThirdParty thirdParty = null;
		private System.ComponentModel.IContainer components = null;

		private bool Initialised
		{
			// Becomes true once DynamicInitializeComponent has added its button. If the renderer
			// could not be created, no button is added, so the next assignment tries again.
			get { return dataDrivenBarPanel.ButtonCount != 0; }
		}

		public bool DisplayOnly
		{
			get { return displayOnly; }
			set
			{
				displayOnly = value;
				if (displayOnly)
				{
					// Setting false does not re-enable the Accept button.
					dataDrivenBarPanel.AcceptButton.Enabled = false; 
				}
			}
		}

		public IDataDrivenThirdParty ThirdParty
		{
			get
			{
				// Callers and RunValidation therefore see the edits held in the renderer, not the
				// object originally passed in.
				GetValues();
				return thirdParty;
			}
			set
			{
				// remember
				thirdParty = value;

				// initialize
				if (!Initialised)
				{
					DynamicInitializeComponent();
				}

				// New objects (INVALID_ID) are skipped here because DynamicInitializeComponent has
				// already given them to the renderer.
				if (value.ID != InfoBase.INVALID_ID)
				{
					SetValues(value);
				}
				SetTitle();
			}
		}

		public DataDrivenThirdPartyForm(IDataDrivenThirdParty dataDrivenThirdParty)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.ThirdParty = dataDrivenThirdParty;

			//	attach event listeners
			dataDrivenBarPanel.AcceptButton.Click += new EventHandler(this.AcceptButton_Click);
			dataDrivenBarPanel.CancelButton.Click += new EventHandler(this.CancelButton_Click);
		}

	    public DataDrivenThirdPartyForm(IDataDrivenThirdParty dataDrivenThirdParty, bool displayOnly)
	    {
	        //
	        // Required for Windows Form Designer support
	        //
	        InitializeComponent();

	        this.DisplayOnly = displayOnly;
	        this.ThirdParty = dataDrivenThirdParty;

	        //	attach event listeners
	        dataDrivenBarPanel.AcceptButton.Click += new EventHandler(this.AcceptButton_Click);
	        dataDrivenBarPanel.CancelButton.Click += new EventHandler(this.CancelButton_Click);
	    }

		private void DynamicInitializeComponent()
		{
			//
			// Dynamically generate form from ThirdParty model
			//

			DataDrivenBarButton button = new DataDrivenBarButton();
			button.Text = thirdParty.Model.Name;
			button.Tag = thirdParty;

			// initialize the rendering control
			renderer = Activator.CreateInstance(Type.GetType(thirdParty.Model.UiControl)) as IThirdPartyRenderer;
			if (renderer == null)
			{
				MessageBox.Show("It is not possible to create this item at this time.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.DialogResult = DialogResult.Cancel;
				this.Close();
				return; 
			}

			if (this.DisplayOnly)
			{
				if (renderer is DataDrivenPanel)
				{
					DataDrivenPanel panel = renderer as DataDrivenPanel;
					panel.DisplayOnly = true;
				}
			}
            
			renderer.ThirdParty = thirdParty;
			button.UiControl = renderer as DataDrivenPanel;

			dataDrivenBarPanel.AddButton(button);
		}

		/// <summary>
		/// Goes through the ThirdParty getter, so it checks the name the user typed. A null or
		/// empty name shows a prompt and returns false.
		/// </summary>
		private bool RunValidation()
		{
			// Validate
			if ((ThirdParty.ThirdPartyName == null) || (ThirdParty.ThirdPartyName == string.Empty))
			{
				MessageBox.Show("Please enter a Name before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}

			return true;
		}

		private void SetValues(IDataDrivenThirdParty thirdParty)
		{
			if (renderer == null)
			{
				return;
			}

			renderer.ThirdParty = thirdParty;
		}

		private void GetValues()
		{
			if (renderer == null)
			{
				return;
			}

			// Replaces the field with the renderer's object. Without a renderer the field is left
			// as it is.
			thirdParty = renderer.ThirdParty; 
		}

		private void SetTitle()
		{
			StringBuilder title = new StringBuilder();
			title.Append(DomainManager.Instance.Domain);
			title.Append(" - [");
			// A new item is titled with its model name, for example "Domain - [ModelName]". A
			// saved one uses the Name of its Value read as PersonInfo.
			title.Append((thirdParty.ID == InfoBase.INVALID_ID) ? thirdParty.Model.Name : ((InfoBase)(thirdParty.Value as CMS.Business.Person.PersonInfo)).Name);
			title.Append("]");
			this.Text = title.ToString();
		}

		private void CancelButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void AcceptButton_Click(object sender, EventArgs e)
		{
			if (!RunValidation())
			{
				// Returning without setting DialogResult keeps the dialog open so the user can
				// correct the name.
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataDrivenThirdPartyForm));
			this.dataDrivenBarPanel = new CMS.Ui.DataDriven.Forms.DataDrivenBarPanel();
			this.SuspendLayout();
			// 
			// dataDrivenBarPanel
			// 
			this.dataDrivenBarPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataDrivenBarPanel.Location = new System.Drawing.Point(0, 0);
			this.dataDrivenBarPanel.Name = "dataDrivenBarPanel";
			this.dataDrivenBarPanel.Size = new System.Drawing.Size(522, 454);
			this.dataDrivenBarPanel.TabIndex = 1;
			// 
			// DataDrivenThirdPartyForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(522, 454);
			this.Controls.Add(this.dataDrivenBarPanel);
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.Name = "DataDrivenThirdPartyForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
