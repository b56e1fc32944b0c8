/*
 * Paints everything in OnPaint: a grey track arc, a blue arc over it in proportion to
 * Value/MaxValue, the formatted value centred, and optionally the formatted maximum beneath it.
 * Every property setter calls Invalidate, so any change repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    /// <summary>
    /// A circular gauge: an arc of 270 degrees filled in the share of <see cref="MaxValue"/> that <see cref="Value"/>
    /// reaches (full beyond it), the value written in its middle and, when shown, the maximum under it.
    /// </summary>
    public class CircularGaugeControl : Control
    {
        private float value;
        private float maxValue = 100F;
        private string valueFormat = "{0}";
        private string maxValueFormat = "{0}";
        private bool showMaxValue;

        public CircularGaugeControl()
        {
            // UserPaint, with all painting done in WM_PAINT and double buffered, avoids flicker.
            // ResizeRedraw repaints the whole control after a resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public float Value { get { return value; } set { this.value = value; Invalidate(); } }

        public float MaxValue { get { return maxValue; } set { maxValue = value; Invalidate(); } }

        public string ValueFormat { get { return valueFormat; } set { valueFormat = value; Invalidate(); } }

        public string MaxValueFormat { get { return maxValueFormat; } set { maxValueFormat = value; Invalidate(); } }

        public bool ShowMaxValue { get { return showMaxValue; } set { showMaxValue = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The gauge is a square of the shorter side less 20 pixels of margin, which keeps the
            // 12-pixel pen inside the control. A side of 20 pixels or less draws nothing.
            int side = Math.Min(ClientSize.Width, ClientSize.Height) - 20;
            if (side <= 0)
                return;
            var bounds = new Rectangle((ClientSize.Width - side) / 2, (ClientSize.Height - side) / 2, side, side);
            // The share is clamped to 0..1, and is 0 when MaxValue is not positive. For example,
            // 50 of 200 gives 0.25, a 67.5-degree fill, and 300 of 200 gives 1, the full 270
            // degrees.
            float share = MaxValue <= 0 ? 0F : Math.Max(0F, Math.Min(1F, Value / MaxValue));
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // The arc starts at 135 degrees, clockwise from the x axis, and sweeps 270 clockwise,
            // so the gap is at the bottom.
            using (var track = new Pen(Color.Gainsboro, 12F))
                e.Graphics.DrawArc(track, bounds, 135F, 270F);
            // A zero share skips the fill pen entirely.
            if (share > 0)
                using (var fill = new Pen(Color.SteelBlue, 12F))
                    e.Graphics.DrawArc(fill, bounds, 135F, 270F * share);
            var centre = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            using (var font = new Font(Font.FontFamily, 14F, FontStyle.Bold))
                e.Graphics.DrawString(string.Format(ValueFormat ?? "{0}", Value), font, Brushes.Black, bounds, centre);
            if (ShowMaxValue)
            {
                // The maximum is drawn 14 pixels below the centre line, in a box one font height
                // plus 4 tall.
                var below = new RectangleF(bounds.X, bounds.Y + bounds.Height / 2F + 14F, bounds.Width, Font.Height + 4);
                e.Graphics.DrawString(string.Format(MaxValueFormat ?? "{0}", MaxValue), Font, Brushes.DimGray, below, centre);
            }
        }
    }
}
