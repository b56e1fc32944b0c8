// Stand-in for DevExpress (DevExpress.XtraBars.Alerter): alerts. Show opens a small window with the alert's image,
// caption and text in a corner of the owner's screen; clicking it raises AlertClick, and it closes by itself after
// AutoFormDelay milliseconds.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraBars.Alerter
{
    public enum AlertFormLocation { TopLeft, TopRight, BottomLeft, BottomRight }

    public class AlertInfo
    {
        public AlertInfo(string caption, string text) : this(caption, text, text, null, null) { }
        public AlertInfo(string caption, string text, string hotTrackedText, Image image, object tag)
        {
            Caption = caption;
            Text = text;
            HotTrackedText = hotTrackedText;
            Image = image;
            Tag = tag;
        }

        public string Caption { get; set; }
        public string Text { get; set; }
        public string HotTrackedText { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }
    }

    public delegate void AlertClickEventHandler(object sender, AlertClickEventArgs e);

    public class AlertClickEventArgs : EventArgs
    {
        public AlertClickEventArgs(AlertInfo info, Form alertForm) { Info = info; AlertForm = alertForm; }
        public AlertInfo Info { get; private set; }
        public Form AlertForm { get; private set; }
    }

    public class AlertControl : Component
    {
        /// <summary>
        /// The look and feel is only kept. The alert here is a plain WinForms tool window, while
        /// DevExpress paints its alerts in the skin this object chooses.
        /// </summary>
        readonly UserLookAndFeel lookAndFeel;

        public AlertControl() { lookAndFeel = new UserLookAndFeel(this); }

        public event AlertClickEventHandler AlertClick;

        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public AlertFormLocation FormLocation { get; set; } = AlertFormLocation.BottomRight;
        /// <summary>How long, in milliseconds, an alert stays open.</summary>
        public int AutoFormDelay { get; set; } = 7000;

        public void Show(Form owner, AlertInfo info)
        {
            var form = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow, ShowInTaskbar = false, TopMost = true,
                StartPosition = FormStartPosition.Manual, Size = new Size(320, 100), Text = info.Caption
            };
            var picture = new PictureBox { Image = info.Image, Dock = DockStyle.Left, Width = 40, SizeMode = PictureBoxSizeMode.CenterImage };
            var text = new LinkLabel { Text = info.Text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(4) };
            text.MouseEnter += (s, e) => text.Text = info.HotTrackedText ?? info.Text;
            text.MouseLeave += (s, e) => text.Text = info.Text;
            text.LinkClicked += (s, e) => AlertClick?.Invoke(this, new AlertClickEventArgs(info, form));
            form.Controls.Add(text);
            form.Controls.Add(picture);
            Rectangle area = owner != null ? Screen.FromControl(owner).WorkingArea : Screen.PrimaryScreen.WorkingArea;
            bool right = FormLocation == AlertFormLocation.TopRight || FormLocation == AlertFormLocation.BottomRight;
            bool bottom = FormLocation == AlertFormLocation.BottomLeft || FormLocation == AlertFormLocation.BottomRight;
            // Every alert goes in the same corner, so several open alerts cover one another here.
            // DevExpress stacks them one above another.
            form.Location = new Point(right ? area.Right - form.Width : area.Left, bottom ? area.Bottom - form.Height : area.Top);
            var timer = new Timer { Interval = Math.Max(1, AutoFormDelay) };
            timer.Tick += (s, e) => form.Close();
            form.FormClosed += (s, e) => timer.Dispose();
            form.Show(owner);
            timer.Start();
        }
    }
}
