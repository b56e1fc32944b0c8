/*
 * Builds one shared set of Aspose.Pdf styling objects when the type is first used and hands out
 * the same objects to every caller. The set covers a Verdana font, three colours, a grey
 * top-and-bottom border, four text states and padding values. AsposeTableHelper applies the
 * border, cell text state and padding as a table's cell defaults. The properties return the stored
 * references rather than new objects, so changing one, for example setting HeaderText.FontSize,
 * changes it for every later user.
 */
using Aspose.Pdf;
using Aspose.Pdf.Text;

namespace CMS.Ui.Reporting
{
    public class AsposeReportingHelper
    {
        /// <summary>
        /// Static field initialisation runs the private constructor once, before Instance is first
        /// read, so no null check is needed.
        /// </summary>
        static AsposeReportingHelper instance = new AsposeReportingHelper();
        public static AsposeReportingHelper Instance
        {
            get
            {
                return instance;
            }
        }

        Color borderColor = null;
        Color unconfirmedColor = null;
        Color confirmedColor = null;
        BorderInfo borderInfo = null;
        TextState headerTf = null;
        TextState captionTf = null;
        TextState cellTf = null;
        TextState highlightTf = null;
        Font fontName = null;
        /// <summary>
        /// These have no setters and are never reassigned, so they stay at 15, 3 and 5 for the life
        /// of the process.
        /// </summary>
        int borderMargin = 15;
        int cellPadding = 3;
        int tableMargin = 5;

        MarginInfo defaultMarginInfo;

        private AsposeReportingHelper()
        {
            fontName = FontRepository.FindFont("Verdana");

            borderColor = Color.Gray;
            unconfirmedColor = Color.LimeGreen;
            confirmedColor = Color.LightBlue;

            // Only the top and bottom sides are set, so cells using this border get horizontal
            // rules and no vertical lines.
            borderInfo = new BorderInfo(BorderSide.Top | BorderSide.Bottom, borderColor);

            headerTf = new TextState();
            headerTf.FontSize = 10;
            headerTf.ForegroundColor = Color.White;
            headerTf.Font = fontName;
            headerTf.HorizontalAlignment = HorizontalAlignment.Left;

            // The caption settings match the header settings, but as a separate object, so either
            // can be changed without affecting the other.
            captionTf = new TextState();
            captionTf.FontSize = 10;
            captionTf.ForegroundColor = Color.White;
            captionTf.Font = fontName;
            captionTf.HorizontalAlignment = HorizontalAlignment.Left;

            cellTf = new TextState();
            cellTf.FontSize = 8;
            cellTf.Font = fontName;
            cellTf.HorizontalAlignment = HorizontalAlignment.Left;

            highlightTf = new TextState();
            highlightTf.FontSize = 8;
            highlightTf.Font = fontName;
            highlightTf.ForegroundColor = Color.White;
            highlightTf.HorizontalAlignment = HorizontalAlignment.Center;

            // Field initialisers run before this body, so CellPadding is already 3 here, giving 3
            // above and 3 below. Left and right keep MarginInfo's defaults.
            defaultMarginInfo = new MarginInfo() { Top = CellPadding, Bottom = CellPadding };
        }

        public Font FontName
        {
            get
            {
                return fontName;
            }
        }

        public int CellPadding
        {
            get
            {
                return cellPadding;
            }
        }

        public MarginInfo DefaultCellPadding
        {
            get
            {
                return defaultMarginInfo;
            }
        }

        public int TableMargin
        {
            get
            {
                return tableMargin;
            }
        }

        public int BorderMargin
        {
            get
            {
                return borderMargin;
            }
        }

        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
        }

        public Color UnconfirmedColor
        {
            get
            {
                return unconfirmedColor;
            }
        }

        public Color ConfirmedColor
        {
            get
            {
                return confirmedColor;
            }
        }

        public BorderInfo Border
        {
            get
            {
                return borderInfo;
            }
        }

        public TextState HeaderText
        {
            get
            {
                return headerTf;
            }
        }

        public TextState CaptionText
        {
            get
            {
                return captionTf;
            }
        }

        public TextState CellText
        {
            get
            {
                return cellTf;
            }
        }

        public TextState HighlightText
        {
            get
            {
                return highlightTf;
            }
        }
    }

    public static class AsposeTableHelper
    {
        // default collumnHeader cell TextState is CellText
        public static void SetDefaultCellSettings(this Table table)
        {
            table.DefaultCellBorder = AsposeReportingHelper.Instance.Border;
            table.DefaultCellTextState = AsposeReportingHelper.Instance.CellText;
            table.DefaultCellPadding = AsposeReportingHelper.Instance.DefaultCellPadding;
        }
    }
}
