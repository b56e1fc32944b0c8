/*
 * Updates a client reference, or peeks the next available one, from the client's name parts, type
 * and entity flag.
 */
namespace CMS.Business.Plugin
{
    public interface IUpdateableClientReferencePlugin
    {
        void UpdateReference(string reference, string firstname, string surname, string preferredName, string type, bool entityClient);

        string PeekNextAvailableReference(string firstname, string surname, string preferredName, string type, bool entityClient);
    }
}
