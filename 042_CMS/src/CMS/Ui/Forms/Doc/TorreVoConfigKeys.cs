namespace CMS.Ui.Forms.Doc
{
    /// <summary>
    /// A static class providing configuration constants.
    /// </summary>
    public class TorreVoConfigKeys
    {
        /// <summary>
        /// Flag to indicate whether headings should be turned on or off. If the value is <code>true</code> then headings
        /// are turned on and if it is <code>false</code> the headings are turned off, but the headings profile is left defined
        /// when a booklet is saved and the defined profile is restored when the booklet is subsequently loaded.
        /// <para>
        /// Note: Background: This is an edge case for Microsoft Word's Outline View. When the headings are visible in Outline View
        /// it will automatically create bookmarks each time a text record is touched, additionally it will also automatically revise
        /// the bookmarks status such that they are checked in and after each save.
        /// </para>
        /// </summary>
        public const string TALDAREN_BOOKLET_HEADINGS_PROFILE = "cms.booklet.headings.profile";

        /// <summary>
        /// The default Booklet Heading Profile Configuration.
        /// </summary>
        public const bool TALDAREN_BOOKLET_HEADINGS_PROFILE_DEFAULT = true;

        /// <summary>
        /// Flag to indicate the system should use <code>FastSave</code> and open documents as write accessible when loading
        /// booklets for editing. In this mode the system will not place locks on the booklet, permitting regular file system 
        /// replacement, renaming and modification processes to succeed.
        /// </summary>
        public const string TALDAREN_BOOKLET_FASTSAVE_ENABLED = "cms.booklet.fastsave.enabled";

        /// <summary>
        /// The default fast save booklet configuration value.
        /// </summary>
        public const bool TALDAREN_BOOKLET_FASTSAVE_ENABLED_DEFAULT = true;

        /// <summary>
        /// Flag to indicate the system should display a confirmation dialog before permitting booklets
        /// to open for editing.
        /// </summary>
        public const string TALDAREN_BOOKLET_PROMPT_TO_OPEN = "cms.booklet.prompt.before.opening";

        /// <summary>
        /// Default for TALDAREN_BOOKLET_PROMPT_TO_OPEN. True means the confirmation dialog is shown
        /// before a booklet opens for editing, unless configuration sets the key to false.
        /// </summary>
        public const bool TALDAREN_BOOKLET_PROMPT_TO_OPEN_DEFAULT = true;
    }
}
