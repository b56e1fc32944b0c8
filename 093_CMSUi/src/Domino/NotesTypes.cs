namespace Domino
{
    // Lotus Notes/Domino types that the embedded declarations in DOCLib.cs and the Notes e-mail path of
    // EmailController use but the first commit does not hold. Notes is a host that is not here: these are
    // plain declarations, not bound to the Domino type library.

    public interface NotesSession : ISession
    {
    }

    public interface NotesDatabase
    {
        NotesDocument CreateDocument();
    }

    public interface NotesDocument : IDocument
    {
    }

    public interface NotesItem : IItem
    {
    }

    public interface NotesRichTextItem : IRichTextItem
    {
    }

    public interface NotesEmbeddedObject
    {
    }
}
