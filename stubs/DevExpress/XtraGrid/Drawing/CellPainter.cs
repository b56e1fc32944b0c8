// Stand-in for DevExpress (painting shared by the grid and tree list): a cell's value drawn as its editor
// shows it (text, a check box, an image, a progress bar, a link), column headers and expand buttons.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraGrid
{
    internal static class CellPainter
    {
        /// <summary>Paints a value in a cell as the repository item shows it, with the appearance's font, colour and alignment.</summary>
        public static void DrawValue(GraphicsCache cache, Rectangle bounds, RepositoryItem item, object value, string text, AppearanceObject appearance)
        {
            var g = cache.Graphics;
            var content = Rectangle.Inflate(bounds, -2, -1);
            if (content.Width <= 0 || content.Height <= 0) return;
            var check = item as RepositoryItemCheckEdit;
            if (check != null)
            {
                var state = check.GetStateByValue(value);
                var size = new Size(13, 13);
                var align = appearance.Options.UseTextOptions ? appearance.TextOptions.HAlignment : check.GlyphAlignment;
                int x = align == HorzAlignment.Near ? content.X : align == HorzAlignment.Far ? content.Right - size.Width : content.X + (content.Width - size.Width) / 2;
                var box = new Rectangle(x, content.Y + (content.Height - size.Height) / 2, size.Width, size.Height);
                var buttonState = state == CheckState.Checked ? ButtonState.Checked : state == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal;
                // The check box is drawn as a flat system check box, unlike DevExpress, which
                // paints check editors with the active skin or look-and-feel.
                ControlPaint.DrawCheckBox(g, box, buttonState | ButtonState.Flat);
                return;
            }
            var image = ToImage(value);
            if (image != null && (item is RepositoryItemPictureEdit || item is RepositoryItemImageEdit || value is Image))
            {
                // Pictures are always shrunk to fit and centred here, whatever size mode the item
                // asks for, unlike a DevExpress picture editor, which draws by its SizeMode, Clip
                // by default.
                DrawImage(g, image, content);
                return;
            }
            var progress = item as RepositoryItemProgressBar;
            if (progress != null && value != null && !(value is DBNull))
            {
                double position;
                if (double.TryParse(Convert.ToString(value), out position))
                {
                    double range = Math.Max(1, progress.Maximum - progress.Minimum);
                    var bar = Rectangle.Inflate(content, -1, -2);
                    g.DrawRectangle(SystemPens.ControlDark, bar);
                    int width = (int)(bar.Width * Math.Max(0, Math.Min(1, (position - progress.Minimum) / range)));
                    if (width > 1) g.FillRectangle(SystemBrushes.Highlight, new Rectangle(bar.X + 1, bar.Y + 1, width - 1, bar.Height - 1));
                    if (progress.ShowTitle) DrawText(g, text, bar, appearance, HorzAlignment.Center, null);
                    return;
                }
            }
            Font font = null;
            var link = item as RepositoryItemHyperLinkEdit;
            if (link != null) font = new Font(appearance.Font, FontStyle.Underline);
            try
            {
                var defaultAlign = value != null && (DevExpress.Utils.FormatInfo.IsNumber(value)) && !(item is RepositoryItemLookUpEditBase) ? HorzAlignment.Far : HorzAlignment.Near;
                DrawText(g, text, content, appearance, defaultAlign, font, link != null && !appearance.Options.UseForeColor ? link.LinkColor : Color.Empty);
            }
            finally { font?.Dispose(); }
        }

        public static void DrawText(Graphics g, string text, Rectangle bounds, AppearanceObject appearance, HorzAlignment defaultAlign, Font font)
        {
            DrawText(g, text, bounds, appearance, defaultAlign, font, Color.Empty);
        }

        public static void DrawText(Graphics g, string text, Rectangle bounds, AppearanceObject appearance, HorzAlignment defaultAlign, Font font, Color color)
        {
            if (string.IsNullOrEmpty(text) || bounds.Width <= 0 || bounds.Height <= 0) return;
            using (var format = appearance.GetStringFormat())
            {
                var options = appearance.TextOptions;
                if (!appearance.Options.UseTextOptions || options.HAlignment == HorzAlignment.Default) format.Alignment = TextOptions.ToAlignment(defaultAlign);
                if (!appearance.Options.UseTextOptions || options.VAlignment == VertAlignment.Default) format.LineAlignment = StringAlignment.Center;
                if (!appearance.Options.UseTextOptions || options.Trimming == Trimming.Default) format.Trimming = StringTrimming.EllipsisCharacter;
                if (!appearance.Options.UseTextOptions || options.WordWrap == WordWrap.Default) format.FormatFlags |= StringFormatFlags.NoWrap;
                using (var brush = new SolidBrush(color.IsEmpty ? appearance.GetForeColor() : color))
                    g.DrawString(text, font ?? appearance.Font, brush, bounds, format);
            }
        }

        static Image ToImage(object value)
        {
            var image = value as Image;
            if (image != null) return image;
            var bytes = value as byte[];
            if (bytes == null || bytes.Length == 0) return null;
            try { return Image.FromStream(new MemoryStream(bytes)); }
            catch (ArgumentException) { return null; }
        }

        /// <summary>Draws an image scaled down (never up) to fit the bounds, centred.</summary>
        public static void DrawImage(Graphics g, Image image, Rectangle bounds)
        {
            float scale = Math.Min(1f, Math.Min(bounds.Width / (float)Math.Max(1, image.Width), bounds.Height / (float)Math.Max(1, image.Height)));
            int w = (int)(image.Width * scale), h = (int)(image.Height * scale);
            g.DrawImage(image, new Rectangle(bounds.X + (bounds.Width - w) / 2, bounds.Y + (bounds.Height - h) / 2, w, h));
        }

        /// <summary>Paints a header cell: raised background, caption and a sort glyph.</summary>
        public static void DrawHeader(Graphics g, Rectangle bounds, string caption, AppearanceObject appearance, int sortGlyph, bool pressed)
        {
            using (var back = new SolidBrush(appearance.Options.UseBackColor ? appearance.BackColor : SystemColors.Control))
                g.FillRectangle(back, bounds);
            ControlPaint.DrawBorder3D(g, bounds, pressed ? Border3DStyle.SunkenInner : Border3DStyle.RaisedInner);
            var text = Rectangle.Inflate(bounds, -4, -1);
            if (sortGlyph != 0 && text.Width > 20)
            {
                text.Width -= 12;
                int x = text.Right + 2, y = bounds.Y + bounds.Height / 2;
                var points = sortGlyph > 0 ? new[] { new Point(x, y + 2), new Point(x + 8, y + 2), new Point(x + 4, y - 2) }
                    : new[] { new Point(x, y - 2), new Point(x + 8, y - 2), new Point(x + 4, y + 2) };
                g.FillPolygon(SystemBrushes.ControlDarkDark, points);
            }
            var saved = appearance.Options.UseForeColor ? Color.Empty : SystemColors.ControlText;
            DrawText(g, caption, text, appearance, HorzAlignment.Near, null, saved);
        }

        /// <summary>Paints a small plus (collapsed) or minus (expanded) box.</summary>
        public static void DrawExpandButton(Graphics g, Rectangle box, bool expanded)
        {
            g.FillRectangle(SystemBrushes.Window, box);
            g.DrawRectangle(SystemPens.ControlDark, box);
            int cy = box.Y + box.Height / 2, cx = box.X + box.Width / 2;
            g.DrawLine(SystemPens.ControlText, box.X + 2, cy, box.Right - 2, cy);
            if (!expanded) g.DrawLine(SystemPens.ControlText, cx, box.Y + 2, cx, box.Bottom - 2);
        }

        /// <summary>A box of the given size centred vertically at the left of the bounds.</summary>
        public static Rectangle ButtonBox(Rectangle bounds, int x, int size)
        {
            return new Rectangle(x, bounds.Y + (bounds.Height - size) / 2, size, size);
        }
    }

    internal static class GridPainter
    {
        /// <summary>Copies into the target the settings the source uses (back and fore colour, font, text options).</summary>
        public static void Combine(AppearanceObject target, AppearanceObject source)
        {
            if (source == null) return;
            if (source.Options.UseBackColor) { target.BackColor = source.BackColor; if (!source.BackColor2.IsEmpty) target.BackColor2 = source.BackColor2; target.GradientMode = source.GradientMode; }
            if (source.Options.UseForeColor) target.ForeColor = source.ForeColor;
            if (source.Options.UseFont) target.Font = source.Font;
            if (source.Options.UseTextOptions) target.TextOptions.Assign(source.TextOptions);
            if (source.Options.UseBorderColor) target.BorderColor = source.BorderColor;
            if (source.Options.UseImage) target.Image = source.Image;
        }

        /// <summary>Fills a rectangle with the appearance's back colour (or its gradient), or the given colour for none.</summary>
        public static void FillBack(Graphics g, Rectangle bounds, AppearanceObject appearance, Color fallback)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0) return;
            var color = appearance.Options.UseBackColor ? appearance.BackColor : fallback;
            if (color.IsEmpty) return;
            if (appearance.Options.UseBackColor && !appearance.BackColor2.IsEmpty)
            {
                using (var brush = new LinearGradientBrush(bounds, color, appearance.BackColor2, appearance.GradientMode)) g.FillRectangle(brush, bounds);
                return;
            }
            using (var brush = new SolidBrush(color)) g.FillRectangle(brush, bounds);
        }
    }
}
