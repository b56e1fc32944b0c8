/*
 * Carries the values SetData copies into a new unusual activity form.
 */
namespace IxmeVex.AML.Jalravel.Client
{
    public class AddNewUnusualActivityFormData
    {
        public string ClientName { get; set; }
    }
}
