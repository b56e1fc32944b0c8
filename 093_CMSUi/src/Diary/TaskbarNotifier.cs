using System;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui
{
    /// <summary>
    /// A small pop-up drawn on a background bitmap above the taskbar: a title and a message, a close
    /// button, gone after the stay time; a click on the message raises ContentClick with the tag.
    /// </summary>
    public class TaskbarNotifier : Form
    {
        private readonly Timer stayTimer = new Timer();
        private string titleText = string.Empty;
        private string contentText = string.Empty;
        private Image closeBitmap;
        private Point closeLocation;

        public event Action<object[]> ContentClick;

        public object TagObject { get; set; }
        public Image BackgroundBitmap { get; private set; }
        public Rectangle TitleRectangle { get; set; }
        public Rectangle ContentRectangle { get; set; }

        public TaskbarNotifier()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            stayTimer.Tick += (sender, e) => Close();
        }

        public void SetBackgroundBitmap(Image image, Color transparencyColor)
        {
            BackgroundBitmap = image;
            BackgroundImage = image;
            TransparencyKey = transparencyColor;
            Size = image.Size;
        }

        public void SetCloseBitmap(Image image, Color transparencyColor, Point location)
        {
            closeBitmap = image;
            closeLocation = location;
        }

        /// <summary>
        /// Shows the pop-up at the bottom right of the working area; it closes after timeToStay
        /// milliseconds (the show and hide times are those of the slide, which is not drawn).
        /// </summary>
        public void Show(string title, string content, int timeToShow, int timeToStay, int timeToHide)
        {
            titleText = title;
            contentText = content;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width, area.Bottom - Height);
            stayTimer.Interval = Math.Max(1, timeToStay);
            stayTimer.Start();
            Show();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (closeBitmap != null) e.Graphics.DrawImage(closeBitmap, closeLocation);
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                TextRenderer.DrawText(e.Graphics, titleText, bold, TitleRectangle, ForeColor, TextFormatFlags.WordBreak);
            }
            TextRenderer.DrawText(e.Graphics, contentText, Font, ContentRectangle, ForeColor, TextFormatFlags.WordBreak);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (closeBitmap != null && new Rectangle(closeLocation, closeBitmap.Size).Contains(e.Location))
            {
                Close();
            }
            else if (ContentRectangle.Contains(e.Location) && ContentClick != null)
            {
                ContentClick(new object[] { TagObject });
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            stayTimer.Dispose();
            base.OnFormClosed(e);
        }
    }
}
