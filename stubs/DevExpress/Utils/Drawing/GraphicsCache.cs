// Stand-in for DevExpress (DevExpress.Utils.Drawing): a Graphics with cached brushes and pens, as handed
// to custom-draw events.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache : IDisposable
    {
        readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();
        readonly Dictionary<Color, Pen> pens = new Dictionary<Color, Pen>();

        public GraphicsCache(Graphics graphics) { Graphics = graphics; }
        public GraphicsCache(PaintEventArgs e) : this(e.Graphics) { }

        public Graphics Graphics { get; private set; }
        public DevExpress.Utils.Paint.XPaint Paint { get { return paint ?? (paint = new DevExpress.Utils.Paint.XPaint()); } }
        DevExpress.Utils.Paint.XPaint paint;

        public Brush GetSolidBrush(Color color)
        {
            SolidBrush brush;
            if (!brushes.TryGetValue(color, out brush)) brushes[color] = brush = new SolidBrush(color);
            return brush;
        }

        public Pen GetPen(Color color)
        {
            Pen pen;
            if (!pens.TryGetValue(color, out pen)) pens[color] = pen = new Pen(color);
            return pen;
        }

        public void FillRectangle(Brush brush, Rectangle bounds) { Graphics.FillRectangle(brush, bounds); }
        public void FillRectangle(Color color, Rectangle bounds) { Graphics.FillRectangle(GetSolidBrush(color), bounds); }
        public void DrawRectangle(Pen pen, Rectangle bounds) { Graphics.DrawRectangle(pen, bounds); }
        public void DrawString(string text, Font font, Brush brush, Rectangle bounds, StringFormat format)
        {
            Graphics.DrawString(text, font, brush, bounds, format);
        }
        public void DrawImage(Image image, Rectangle bounds) { if (image != null) Graphics.DrawImage(image, bounds); }

        public void Dispose()
        {
            foreach (var brush in brushes.Values) brush.Dispose();
            foreach (var pen in pens.Values) pen.Dispose();
            brushes.Clear(); pens.Clear();
        }
    }
}
