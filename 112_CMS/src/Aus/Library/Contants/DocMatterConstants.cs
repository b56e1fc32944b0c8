namespace CMS.Aus.Library.Contants
{
    /// <summary>
    /// DocMatter Constants defines the keys desired to use when UI or other external classes are required to read value 
    /// of this model. These constants are made as single point where you can define your own keys and further use those.
    /// </summary>
    public class DocMatterConstants
    {


        /// <summary>
        /// ID - ID
        /// </summary>
        public const string IDRole = "ID";

        /// <summary>
        /// matterName - matterName
        /// </summary>
        public const string NameRole = "matterName";


        /// <summary>
        /// matterNumber - Reference
        /// </summary>
        public const string MatterNumberRole = "Reference";

        /// <summary>
        /// responsiblePerson - FeeEarner
        /// </summary>
        public const string ResponsiblePerson = "FeeEarner";

        /// <summary>
        /// actingPerson - Acting Person
        /// </summary>
        public const string ActingPerson = "Acting Person";

        /// <summary>
        /// division - Division
        /// </summary>
        public const string Division = "Division";



        /// <summary>
        ///  comment - Comment
        /// </summary>
        public const string CommentRole = "Comment";

        /// <summary>
        /// Only these five keys are listed; ActingPerson and Division are defined but left out of
        /// this array.
        /// </summary>
        public static string[] AttributeRoles = { IDRole, NameRole, MatterNumberRole, ResponsiblePerson, CommentRole };

    }

}
