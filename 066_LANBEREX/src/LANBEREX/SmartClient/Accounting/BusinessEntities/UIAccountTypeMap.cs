using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    /// <summary>
    /// One account role of a journal (written from its callers: the journal configuration's role
    /// mapping) with the journal account assigned to it, none when the role is unmapped.
    /// </summary>
    public class UIAccountTypeMap
    {
        public UIAccountTypeMap(AccountTypeMap inner, FormattedJournalAccount assignedAccount)
        {
            Inner = inner;
            AssignedAccount = assignedAccount;
        }

        public AccountTypeMap Inner { get; private set; }

        public AccountType AccountType
        {
            get { return Inner.Type; }
        }

        public string AccountTypeName
        {
            get { return Inner.Type.GetDisplayName(); }
        }

        public FormattedJournalAccount AssignedAccount { get; set; }
    }
}
