/*
 * Booklet identifiers and output formats; each format carries its file extension as a Description
 * attribute.
 */
namespace CMS.Business.Booklet
{
    public enum BookletID
    {
        TemplateId = -1,
    }

    public enum BookletFormat
    {
        [System.ComponentModel.Description(".doc")]
        Word03,
        [System.ComponentModel.Description(".docx")]
        Word07,
        [System.ComponentModel.Description(".pdf")]
        PDF
    }
}
