// Stand-in for Aspose.Words (a paid library, not used here): character, paragraph, style, list and
// page formatting as values that the document keeps and NPOI writes where it can.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Aspose.Words
{
    public enum Underline { None, Single, Words, Double, Dotted }

    public enum TextEffect { None, LasVegasLights, BlinkingBackground, SparkleText, MarchingBlackAnts, MarchingRedAnts, Shimmer }

    public enum ParagraphAlignment { Left, Center, Right, Justify, Distributed }

    public enum LineSpacingRule { AtLeast, Exactly, Multiple }

    public enum StyleType { Paragraph, Character, Table, List }

    public enum StyleIdentifier
    {
        Normal = 0, Heading1 = 1, Heading2 = 2, Heading3 = 3, Heading4 = 4, Heading5 = 5, Heading6 = 6,
        Heading7 = 7, Heading8 = 8, Heading9 = 9, Header = 31, Footer = 32, Title = 62, Toc1 = 19,
        DefaultParagraphFont = 65, User = 4094, Nil = 4095
    }

    public class Font
    {
        public bool AllCaps { get; set; }
        public bool Bidi { get; set; }
        public bool Bold { get; set; }
        public bool BoldBi { get; set; }
        public Color Color { get; set; }
        public bool ComplexScript { get; set; }
        public bool DoubleStrikeThrough { get; set; }
        public bool Emboss { get; set; }
        public bool Engrave { get; set; }
        public bool Hidden { get; set; }
        public Color HighlightColor { get; set; }
        public bool Italic { get; set; }
        public bool ItalicBi { get; set; }
        public double Kerning { get; set; }
        public int LocaleId { get; set; }
        public int LocaleIdBi { get; set; }
        public int LocaleIdFarEast { get; set; }
        public string Name { get; set; }
        public string NameAscii { get { return Name; } set { Name = value; } }
        public string NameBi { get; set; }
        public string NameFarEast { get; set; }
        public string NameOther { get; set; }
        public bool NoProofing { get; set; }
        public bool Outline { get; set; }
        public double Position { get; set; }
        public int Scaling { get; set; } = 100;
        public bool Shadow { get; set; }
        public double Size { get; set; }
        public double SizeBi { get; set; }
        public bool SmallCaps { get; set; }
        public double Spacing { get; set; }
        public bool StrikeThrough { get; set; }
        public StyleIdentifier StyleIdentifier { get; set; } = StyleIdentifier.DefaultParagraphFont;
        public string StyleName { get; set; }
        public Style Style { get; set; }
        public bool Subscript { get; set; }
        public bool Superscript { get; set; }
        public TextEffect TextEffect { get; set; }
        public Underline Underline { get; set; }
        public Color UnderlineColor { get; set; }

        public void ClearFormatting()
        {
            var clear = new Font();
            foreach (var property in typeof(Font).GetProperties().Where(p => p.CanWrite))
                property.SetValue(this, property.GetValue(clear));
        }

        internal Font Copy() { return (Font)MemberwiseClone(); }

        internal void CopyTo(Font target)
        {
            foreach (var property in typeof(Font).GetProperties().Where(p => p.CanWrite && p.Name != "NameAscii"))
                property.SetValue(target, property.GetValue(this));
        }
    }

    public class ParagraphFormat
    {
        public ParagraphAlignment Alignment { get; set; }
        public bool Bidi { get; set; }
        public double FirstLineIndent { get; set; }
        public bool KeepTogether { get; set; }
        public bool KeepWithNext { get; set; }
        public double LeftIndent { get; set; }
        public double LineSpacing { get; set; } = 12;
        public LineSpacingRule LineSpacingRule { get; set; } = LineSpacingRule.Multiple;
        public bool NoSpaceBetweenParagraphsOfSameStyle { get; set; }
        public int OutlineLevel { get; set; } = 9;
        public bool PageBreakBefore { get; set; }
        public double RightIndent { get; set; }
        public double SpaceAfter { get; set; }
        public bool SpaceAfterAuto { get; set; }
        public double SpaceBefore { get; set; }
        public bool SpaceBeforeAuto { get; set; }
        public bool SuppressAutoHyphens { get; set; }
        public bool WidowControl { get; set; } = true;
        public Style Style { get; set; }

        private string styleName = "Normal";
        private StyleIdentifier styleIdentifier = StyleIdentifier.Normal;

        public string StyleName
        {
            get { return Style?.Name ?? styleName; }
            set { Style = null; styleName = value; styleIdentifier = Style.IdentifierOf(value); }
        }

        public StyleIdentifier StyleIdentifier
        {
            get { return Style?.StyleIdentifier ?? styleIdentifier; }
            set { Style = null; styleIdentifier = value; styleName = Style.NameOf(value); }
        }

        public void ClearFormatting()
        {
            var clear = new ParagraphFormat();
            foreach (var property in typeof(ParagraphFormat).GetProperties().Where(p => p.CanWrite))
                property.SetValue(this, property.GetValue(clear));
        }

        internal ParagraphFormat Copy() { return (ParagraphFormat)MemberwiseClone(); }

        internal void CopyTo(ParagraphFormat target)
        {
            foreach (var property in typeof(ParagraphFormat).GetProperties().Where(p => p.CanWrite && p.Name != "StyleName" && p.Name != "StyleIdentifier"))
                property.SetValue(target, property.GetValue(this));
            target.styleName = styleName;
            target.styleIdentifier = styleIdentifier;
        }
    }

    public class Style
    {
        internal Style(string name, StyleType type, StyleIdentifier identifier)
        {
            Name = name;
            Type = type;
            StyleIdentifier = identifier;
        }

        public string Name { get; set; }
        public StyleType Type { get; }
        public StyleIdentifier StyleIdentifier { get; }
        public string BaseStyleName { get; set; } = string.Empty;
        public string NextParagraphStyleName { get; set; } = string.Empty;
        public Font Font { get; } = new Font();
        public ParagraphFormat ParagraphFormat { get; } = new ParagraphFormat();
        public bool IsHeading { get { return StyleIdentifier >= StyleIdentifier.Heading1 && StyleIdentifier <= StyleIdentifier.Heading9; } }

        internal static StyleIdentifier IdentifierOf(string name)
        {
            if (name == null) return StyleIdentifier.User;
            var compact = name.Replace(" ", string.Empty);
            StyleIdentifier identifier;
            return Enum.TryParse(compact, true, out identifier) && !compact.All(char.IsDigit) ? identifier : StyleIdentifier.User;
        }

        internal static string NameOf(StyleIdentifier identifier)
        {
            var name = identifier.ToString();
            return name.StartsWith("Heading") ? "Heading " + name.Substring(7) : name;
        }
    }

    public class StyleCollection : IEnumerable<Style>
    {
        private readonly List<Style> styles = new List<Style>();

        internal StyleCollection()
        {
            foreach (StyleIdentifier identifier in Enum.GetValues(typeof(StyleIdentifier)))
                if (identifier != StyleIdentifier.User && identifier != StyleIdentifier.Nil)
                    styles.Add(new Style(Style.NameOf(identifier), identifier == StyleIdentifier.DefaultParagraphFont ? StyleType.Character : StyleType.Paragraph, identifier));
        }

        public int Count { get { return styles.Count; } }

        public Style this[string name]
        {
            get { return styles.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public Style this[StyleIdentifier identifier] { get { return styles.FirstOrDefault(s => s.StyleIdentifier == identifier); } }

        public Style this[int index] { get { return styles[index]; } }

        /// <summary>
        /// A name that is already taken still adds a second style here, and the string indexer then
        /// finds only the first of the two, while Aspose.Words throws an ArgumentException.
        /// </summary>
        public Style Add(StyleType type, string name)
        {
            var style = new Style(name, type, StyleIdentifier.User);
            styles.Add(style);
            return style;
        }

        /// <summary>Adds the styles of another document that this one lacks.</summary>
        internal void Merge(StyleCollection other)
        {
            foreach (var style in other.styles)
                if (this[style.Name] == null) styles.Add(style);
        }

        public IEnumerator<Style> GetEnumerator() { return styles.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return styles.GetEnumerator(); }
    }

    public enum SectionStart { Continuous, NewColumn, NewPage, EvenPage, OddPage }

    public enum Orientation { Portrait, Landscape }

    public class PageSetup
    {
        public SectionStart SectionStart { get; set; } = SectionStart.NewPage;
        public double PageWidth { get; set; } = 595.3;
        public double PageHeight { get; set; } = 841.9;
        public double TopMargin { get; set; } = 72;
        public double BottomMargin { get; set; } = 72;
        public double LeftMargin { get; set; } = 72;
        public double RightMargin { get; set; } = 72;
        public double HeaderDistance { get; set; } = 35.4;
        public double FooterDistance { get; set; } = 35.4;
        public bool DifferentFirstPageHeaderFooter { get; set; }
        public bool OddAndEvenPagesHeaderFooter { get; set; }
        public Orientation Orientation { get; set; }
        internal PageSetup Copy() { return (PageSetup)MemberwiseClone(); }
    }
}

namespace Aspose.Words.Lists
{
    public enum ListTemplate { BulletDefault, NumberDefault, NumberArabicDot, OutlineNumbers }

    public class ListLevel
    {
        public int StartAt { get; set; } = 1;
        public string NumberFormat { get; set; }
    }

    public class List
    {
        internal List(int listId) { ListId = listId; }

        public int ListId { get; }
        public bool IsListStyleDefinition { get; set; }
        public bool IsMultiLevel { get; set; } = true;
        public Style Style { get; set; }
        public ListLevelCollection ListLevels { get; } = new ListLevelCollection();
    }

    public class ListLevelCollection : IEnumerable<ListLevel>
    {
        private readonly List<ListLevel> levels = Enumerable.Range(0, 9).Select(i => new ListLevel()).ToList();
        public int Count { get { return levels.Count; } }
        public ListLevel this[int index] { get { return levels[index]; } }
        public IEnumerator<ListLevel> GetEnumerator() { return levels.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return levels.GetEnumerator(); }
    }

    public class ListCollection : IEnumerable<List>
    {
        private readonly List<List> lists = new List<List>();

        public int Count { get { return lists.Count; } }

        public List this[int index] { get { return lists[index]; } }

        /// <summary>
        /// The template is ignored: every level keeps StartAt 1 and a null NumberFormat, while
        /// Aspose.Words fills the nine levels with the numbers or bullets of the chosen template.
        /// </summary>
        public List Add(ListTemplate listTemplate)
        {
            var list = new List(lists.Count + 1);
            lists.Add(list);
            return list;
        }

        /// <summary>A new list whose numbering follows a list style.</summary>
        public List Add(Style listStyle)
        {
            var list = Add(ListTemplate.NumberDefault);
            list.Style = listStyle;
            return list;
        }

        /// <summary>
        /// Only the style and the multi-level flag are carried over, so the new list gets fresh
        /// default levels; Aspose.Words copies the source list's levels with their formatting.
        /// </summary>
        public List AddCopy(List srcList)
        {
            var list = Add(ListTemplate.NumberDefault);
            list.Style = srcList.Style;
            list.IsMultiLevel = srcList.IsMultiLevel;
            return list;
        }

        public IEnumerator<List> GetEnumerator() { return lists.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return lists.GetEnumerator(); }
    }

    public class ListFormat
    {
        public List List { get; set; }
        public int ListLevelNumber { get; set; }
        public ListLevel ListLevel { get { return List?.ListLevels[ListLevelNumber]; } }
        public bool IsListItem { get { return List != null; } }
        public void RemoveNumbers() { List = null; }
        /// <summary>
        /// Both do nothing in this stub, so the paragraph stays outside any list and IsListItem
        /// stays false; Aspose.Words creates a default numbered or bulleted list and applies it to
        /// the paragraph.
        /// </summary>
        public void ApplyNumberDefault() { }
        public void ApplyBulletDefault() { }
        internal ListFormat Copy() { return (ListFormat)MemberwiseClone(); }
    }
}
