/*
 * Lists the kinds of break a bundle builder can insert: line, paragraph, page, column and several
 * kinds of section break.
 */
namespace CMS.Business.Booklet
{
    public enum DocBreakType
    {
        Line,
        Paragraph,
        Page,
        Column,
        SectionContinuous,
        SectionNewColumn,
        SectionNewPage,
        SectionEvenPage,
        SectionOddPage
    }
}
