using CMS.Ui.Forms;

namespace CMS.Ui.DataDriven.Render.Forms
{
	public partial class AutoAddressConfirmationForm
	{
		/// <summary>
		/// 	Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 	Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// 	Required method for Designer support - do not modify
		/// 	the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listView = new BaseListView();
			this.suburbHeader = new System.Windows.Forms.ColumnHeader();
			this.stateHeader = new System.Windows.Forms.ColumnHeader();
			this.postcodeHeader = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.suburbHeader,
            this.stateHeader,
            this.postcodeHeader});
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.Location = new System.Drawing.Point(0, 0);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(347, 173);
			this.listView.TabIndex = 0;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.DoubleClick += new System.EventHandler(this.OnDoubleClick);
			// 
			// suburbHeader
			// 
			this.suburbHeader.Text = "Suburb";
			this.suburbHeader.Width = 211;
			// 
			// stateHeader
			// 
			this.stateHeader.Text = "State";
			this.stateHeader.Width = 70;
			// 
			// postcodeHeader
			// 
			this.postcodeHeader.Text = "Postcode";
			this.postcodeHeader.Width = 61;
			// 
			// AutoAddressConfirmationForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(347, 173);
			this.Controls.Add(this.listView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "AutoAddressConfirmationForm";
			this.Text = "{0} - Confirm Address";
			this.ResumeLayout(false);

		}
		#endregion

		private BaseListView listView;
		private System.Windows.Forms.ColumnHeader suburbHeader;
		private System.Windows.Forms.ColumnHeader stateHeader;
		private System.Windows.Forms.ColumnHeader postcodeHeader;
	}
}
