namespace IxmeVex.Infrastructure.Client.Interface.Views
{
  partial class DashboardModule
  {
    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // Appearance
      // 
      this.Appearance.BackColor = System.Drawing.Color.White;
      this.Appearance.Options.UseBackColor = true;
      // 
      // DashboardModule
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.Name = "DashboardModule";
      this.Size = new System.Drawing.Size(895, 425);
      ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
