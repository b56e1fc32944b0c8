/*
 * Two read-only strings: a base address and a query path that ends in an id parameter with no
 * value.
 */
namespace VallaVel
{
    public static class FormEvoConstants
    {
        public static readonly string FormEvoBaseUrl = "https://www.formevo.co.uk/";
        public static readonly string FormEvoDocumentQueryPath = "myforms.html?action=form_display&_id=";
    }
}
