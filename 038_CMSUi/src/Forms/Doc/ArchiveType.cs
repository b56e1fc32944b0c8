/*
 * Archive kinds, numbered explicitly 0 to 3, with None last.
 */
namespace CMS.Ui.Forms.Doc
{
    public enum ArchiveType
    {
         Client  = 0,
         Case    = 1,
         Library = 2,
         None    = 3
    
    }
}
