// Stand-in for OyezFrms.OyezAutomation, the automation interface of the Oyez legal forms program (COM ProgID
// "OyezLegalForms.Application"). The program is a desktop host that is not here, so no class implements it: the
// snap-in's Type.GetTypeFromProgID finds nothing to create. Only the members 013 calls.
namespace OyezFrms
{
    public interface OyezAutomation
    {
        /// <summary>Opens a new form of the given form name.</summary>
        void NewForm(string formName);

        /// <summary>The number of pages of the open form (numbered from 1).</summary>
        int Pages { get; }

        void selectpage(int page);

        /// <summary>The field labels of the selected page, separated by commas.</summary>
        string labellist();

        string GetFieldList();

        /// <summary>Fills the field of the given label.</summary>
        void fill(string label, string value);

        /// <summary>Saves the form to the given file.</summary>
        void store(string fileName);

        void discard();

        void exit();
    }
}
