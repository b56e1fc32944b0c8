using System;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Controls.Dialog
{
    /// <summary>
    /// The button row at the foot of a titled dialog: three buttons, right-aligned in the order 1, 2,
    /// 3. A button shows once its text is set (SetButtonN) and runs the handler set for it.
    /// </summary>
    public class CMSButtonControl : UserControl
    {
        private const int BUTTON_SPACING = 6;
        private const int RIGHT_MARGIN = 12;

        private readonly Button[] buttons = new Button[3];

        public CMSButtonControl()
        {
            for (int i = buttons.Length - 1; i >= 0; i--)
            {
                buttons[i] = new Button();
                buttons[i].Name = "button" + (i + 1);
                buttons[i].Size = new Size(75, 23);
                buttons[i].Anchor = AnchorStyles.Top | AnchorStyles.Right;
                buttons[i].Visible = false;
                buttons[i].TabIndex = i;
                buttons[i].UseVisualStyleBackColor = true;
                Controls.Add(buttons[i]);
            }
            Size = new Size(540, 55);
            LayoutButtons();
        }

        public Button GetButton1() { return buttons[0]; }

        public Button GetButton2() { return buttons[1]; }

        public Button GetButton3() { return buttons[2]; }

        public void SetButton1(string text) { SetButton(0, text); }

        public void SetButton2(string text) { SetButton(1, text); }

        public void SetButton3(string text) { SetButton(2, text); }

        public void SetButton1ClickHandler(EventHandler handler) { buttons[0].Click += handler; }

        public void SetButton2ClickHandler(EventHandler handler) { buttons[1].Click += handler; }

        public void SetButton3ClickHandler(EventHandler handler) { buttons[2].Click += handler; }

        private void SetButton(int index, string text)
        {
            buttons[index].Text = text;
            buttons[index].Visible = true;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutButtons();
        }

        /// <summary>
        /// Places the buttons from the right edge leftwards, 3 then 2 then 1, centred in the height.
        /// </summary>
        private void LayoutButtons()
        {
            int x = ClientSize.Width - RIGHT_MARGIN;
            for (int i = buttons.Length - 1; i >= 0; i--)
            {
                x -= buttons[i].Width;
                buttons[i].Location = new Point(x, Math.Max(0, (ClientSize.Height - buttons[i].Height) / 2));
                x -= BUTTON_SPACING;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width, 0);
        }
    }
}
