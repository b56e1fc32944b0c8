/*
 * Choices for who receives a PDF sent by email.
 */
namespace LANBEREX.SmartClient.BusinessCore.Services
{
    public enum EmailPdfDistributorRecipient
    {
        ActingPerson,
        ResponsiblePerson,
        ItemSpecific,
        SpecifiedPerson,
    }
}
