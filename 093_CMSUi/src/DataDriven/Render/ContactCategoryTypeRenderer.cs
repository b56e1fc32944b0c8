namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// Renderer for establishing the contact category
    /// </summary>
    public class ContactCategoryTypeRenderer : ContactEntityTypeRenderer
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public ContactCategoryTypeRenderer()
        {
            // Turns off party aggregation, so category selection uses the base entity renderer
            // without aggregating parties.
            this.AllowPartyAggregation = false;            
        }
    }
}
