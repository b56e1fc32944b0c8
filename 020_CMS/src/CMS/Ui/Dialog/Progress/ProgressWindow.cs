using System;
using System.Drawing;
using System.Windows.Forms;

using CMS.Ui.Util;

namespace CMS.Ui.Dialog.Progress
{
    /// <summary>
    /// The modal progress dialog shown while a worker thread runs: the worker reports through
    /// IProgressCallback (calls from any thread are passed to the window's thread) and End closes
    /// the window; the Cancel button makes IsAborting true and raises Cancelled.
    /// </summary>
    public class ProgressWindow : Form, IProgressCallback
    {
        private readonly Label label = new Label();
        private readonly ProgressBar bar = new ProgressBar();
        private readonly Button cancelButton = new Button();
        private volatile bool aborting;
        private volatile bool ended;

        public event EventHandler Cancelled;

        public ProgressWindow()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            ControlBox = false;
            ClientSize = new Size(360, 100);
            label.SetBounds(12, 10, 336, 20);
            bar.SetBounds(12, 36, 336, 18);
            cancelButton.SetBounds(273, 64, 75, 25);
            cancelButton.Text = "Cancel";
            cancelButton.Click += (s, e) => Cancel();
            Controls.AddRange(new Control[] { label, bar, cancelButton });
        }

        /// <summary>Whether the Cancel button is offered.</summary>
        public bool CanCancel
        {
            get { return cancelButton.Visible; }
            set { cancelButton.Visible = value; }
        }

        /// <summary>The bar's style: Marquee for work whose length is not known.</summary>
        public ProgressBarStyle Style
        {
            get { return bar.Style; }
            set { bar.Style = value; }
        }

        public bool IsAborting
        {
            get { return aborting; }
        }

        public bool UserCanceled
        {
            get { return aborting; }
        }

        public void Begin()
        {
            Begin(0, 100);
        }

        public void Begin(int minimum, int maximum)
        {
            SetRange(minimum, maximum);
        }

        public void SetRange(int minimum, int maximum)
        {
            OnWindowThread(() =>
            {
                bar.Minimum = minimum;
                bar.Maximum = Math.Max(minimum, maximum);
                bar.Value = bar.Minimum;
            });
        }

        public void SetText(string text)
        {
            OnWindowThread(() => label.Text = text);
        }

        public void StepTo(int val)
        {
            OnWindowThread(() => bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, val)));
        }

        public void Increment(int val)
        {
            OnWindowThread(() => bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, bar.Value + val)));
        }

        /// <summary>Closes the window; an End that comes before the window is shown closes it as it opens.</summary>
        public void End()
        {
            ended = true;
            if (IsHandleCreated)
            {
                OnWindowThread(Close);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (ended)
            {
                Close();
            }
        }

        private void Cancel()
        {
            aborting = true;
            cancelButton.Enabled = false;
            Cancelled?.Invoke(this, EventArgs.Empty);
        }

        private void OnWindowThread(Action action)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                try
                {
                    BeginInvoke(action);
                }
                catch (InvalidOperationException)
                {
                    // the window closed meanwhile
                }
                return;
            }
            action();
        }
    }
}
