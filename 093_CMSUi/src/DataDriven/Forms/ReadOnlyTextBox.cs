/*
 * A text box that is read-only but keeps a white background.
 */
using System.Windows.Forms;

namespace CMS.Ui.DataDriven.Forms
{
  public class ReadOnlyTextBox: TextBox
  {
      public ReadOnlyTextBox ()
      {
	  this.ReadOnly = true;
	  this.BackColor = System.Drawing.Color.White;
      }
  }
}
