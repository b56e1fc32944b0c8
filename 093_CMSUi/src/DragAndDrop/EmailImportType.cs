/*
 * Distinguishes two ways a dropped email is imported: as a Word document or as an email.
 */
namespace CMS.Ui.DragAndDrop
{
    public enum EmailImportType { WORD, EMAIL };
	
}
