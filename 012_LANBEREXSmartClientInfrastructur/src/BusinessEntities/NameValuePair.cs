namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// A named value as the summary grids and look-ups show it (e.g. "> 30 Days" and the debtors'
    /// balance of that age, or an employee's name and id).
    /// </summary>
    public class NameValuePair
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }
}
