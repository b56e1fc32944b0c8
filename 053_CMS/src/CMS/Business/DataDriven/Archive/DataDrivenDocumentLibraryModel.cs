using System;
using CMS.Business.DataDriven;

namespace CMS.Business.DataDriven.Archive
{
    /// <summary>
    /// These strings are the attribute keys that GetValue and SetValue look up on a document
    /// library, so changing one changes which stored attribute is read or written.
    /// </summary>
    public static class DocumentLibraryAttributeRoles
    {
        public static string ID = "ID";
        public static string NAME = "Name";
        public static string HASTAGS = "Has Tags";
        public static string PUBLIC = "Public";
        public static string OWNERS = "Owners";
        public static string FEATURE = "Feature";
        public static string SYNC_LIBRARY_MODE = "Sync Library Mode";
    }

    /// <summary>
    /// NOTE:  
    /// All libraries that are named in this class are not COE default libraries. This is a collection of known 
    /// names that take this form, consistent knowledge of the names of these libraries to hard coded use across
    /// multiple apps (CLM+, LOAN, Security listeners) etc. 
    /// 
    /// For now the design is that this class will be a repository for these known library names. They can be used with compile time 
    /// checking, until the time comes where no code is dependant on these and we can drop support. 
    /// </summary>
    public static class StandardLibraryNames
    {
        /// <summary>
        /// Values are matched by exact string, so "_AnswerTemplates" and "_DDOverlays" keep their
        /// leading underscore.
        /// </summary>
        public static string WORKFLOW_TEMPLATES = "WorkflowTemplates";
        public static string ANSWER_TEMPLATES = "_AnswerTemplates";
        public static string OVERLAYS = "_DDOverlays";
    }


    [Serializable]
    public class DataDrivenDocumentLibraryModel: DataDrivenModel, IDataDrivenDocumentLibraryModel
    {
        public DataDrivenDocumentLibraryModel(String id)
            : base(id)
        { }

        /// <summary>
        /// The setDefaults argument is ignored; the returned instance is always built with defaults
        /// set.
        /// </summary>
        public override IDataDrivenInfo MakeInstance(bool setDefaults)
        {
            return new DocumentLibraryInfo(true);
        }

    }
}
