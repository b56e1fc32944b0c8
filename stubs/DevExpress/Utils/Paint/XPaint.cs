// Stand-in for DevExpress (DevExpress.Utils.Paint): drawing text in several colours.
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils.Paint
{
    /// <summary>A run of characters drawn in its own colours.</summary>
    public struct CharacterRangeWithFormat
    {
        public CharacterRangeWithFormat(int first, int length, Color foreColor, Color backColor)
        {
            First = first; Length = length; ForeColor = foreColor; BackColor = backColor;
        }
        public int First { get; set; }
        public int Length { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
    }

    public class MultiColorDrawStringParams
    {
        public MultiColorDrawStringParams(AppearanceObject appearance) { Appearance = appearance; }
        public AppearanceObject Appearance { get; private set; }
        public string Text { get; set; }
        public Rectangle Bounds { get; set; }
        public CharacterRangeWithFormat[] Ranges { get; set; }
    }

    public class XPaint
    {
        /// <summary>Draws each range of the text, left to right on one line, in the range's colours.</summary>
        public virtual void MultiColorDrawString(GraphicsCache cache, MultiColorDrawStringParams e)
        {
            var text = e.Text ?? string.Empty;
            var font = e.Appearance.Font;
            var bounds = e.Bounds;
            if (e.Ranges == null || e.Ranges.Length == 0)
            {
                e.Appearance.DrawString(cache, text, bounds);
                return;
            }
            var format = new StringFormat(StringFormat.GenericTypographic) { LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap };
            float x = bounds.X;
            foreach (var range in e.Ranges)
            {
                if (range.First >= text.Length || range.Length <= 0) continue;
                var part = text.Substring(range.First, System.Math.Min(range.Length, text.Length - range.First));
                var width = cache.Graphics.MeasureString(part, font, PointF.Empty, format).Width;
                var rect = new RectangleF(x, bounds.Y, width, bounds.Height);
                if (!range.BackColor.IsEmpty) cache.Graphics.FillRectangle(cache.GetSolidBrush(range.BackColor), rect);
                cache.Graphics.DrawString(part, font, cache.GetSolidBrush(range.ForeColor.IsEmpty ? e.Appearance.GetForeColor() : range.ForeColor), rect, format);
                x += width;
                if (x > bounds.Right) break;
            }
        }
    }
}
