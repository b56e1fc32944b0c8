/*
 * Wraps a data-driven one-to-many record as a typed settlement cheque, reading and writing every
 * property through the record's named fields so that the record is the only store of values.
 * DeepCopy duplicates the record through EntityUtil but shares the parent and management session
 * with the original. Commit is empty because each setter already writes straight into the record.
 */
using CMS.Business.DataDriven;
using System;
namespace CMS.Settlement.Client.DataTypes
{
    public class ConveyancingSettlementCheque
    {
        /// <summary>
        /// Two wrappers built over the same record see each other's writes, since no value is
        /// cached here.
        /// </summary>
        private IDataDrivenOneToManyInfo _inner;
        private IDataDrivenOneToManyMgmtSession _mgmtSession;
        /// <summary>
        /// Kept only so that DeepCopy can hand it to the copy.
        /// </summary>
        private object _parent;

        public ConveyancingSettlementCheque(IDataDrivenOneToManyInfo inner, object parent, IDataDrivenOneToManyMgmtSession mgmtSession)
        {
            _inner = inner;
            _parent = parent;
            _mgmtSession = mgmtSession;
        }

        public virtual void Commit()
        {
            // not required
        }

        public ConveyancingSettlementCheque DeepCopy()
        {
            // Only the record is copied; the parent and session references are passed through
            // unchanged.
            return new ConveyancingSettlementCheque(EntityUtil.DeepCopy<IDataDrivenOneToManyInfo>(_inner), _parent, _mgmtSession);
        }

        public IDataDrivenOneToManyInfo Target
        {
            get { return _inner; }
        }
        public int ID
        {
            // The stored value must be a boxed int, because unboxing a null or another type
            // throws.
            get { return (int)_inner["ID"].Value; }
            set { _inner["ID"].Value = value; }
        }
        public int? FKID
        {
            get { return (int?)_inner["FKID"].Value; }
            set { _inner["FKID"].Value = value; }
        }
        public string ChequeSource
        {
            get { return (string)_inner["Cheque Source"].Value; }
            set { _inner["Cheque Source"].Value = value; }
        }
        public bool ExcludeFromTotal
        {
            // A missing field or a null stored value reads back as false.
            get { return (bool?)_inner["Exclude from Total"]?.Value ?? false; }
            set { _inner["Exclude from Total"].Value = value; }
        }
        public string PayableFrom
        {
            get { return (string)_inner["Payable From"].Value; }
            set { _inner["Payable From"].Value = value; }
        }
        public string ChequeType
        {
            get { return (string)_inner["Cheque Type"].Value; }
            set { _inner["Cheque Type"].Value = value; }
        }
        public string PayableTo
        {
            get { return (string)_inner["Payable To"].Value; }
            set { _inner["Payable To"].Value = value; }
        }
        public decimal? Amount
        {
            get { return (decimal?)_inner["Amount"].Value; }
            set { _inner["Amount"].Value = value; }
        }
        public string Description
        {
            get { return (string)_inner["Description"].Value; }
            set { _inner["Description"].Value = value; }
        }

        public bool? Balance
        {
            get { return (bool?)_inner["Balance"].Value; }
            set { _inner["Balance"].Value = value; }
        }

        /// <summary>
        /// TALDAREN CHEQUE ID (FK_TALDAREN_CHEQUE_ID)
        /// </summary>
        public Guid? ChequeID
        {
            // A null stored value reads back as default(Guid), so this getter does not return
            // null.
            get { return (Guid?)_inner["ChequeID"].Value ?? default(Guid); }
            set { _inner["ChequeID"].Value = value; }
        }
        public int? SystemCheque
        {
            // A null stored value reads back as -1 rather than null.
            get { return (int?)_inner["SystemCheque"].Value ?? -1; }
            set { _inner["SystemCheque"].Value = value; }
        }
    }
}
