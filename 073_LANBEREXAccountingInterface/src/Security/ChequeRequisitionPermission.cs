/*
 * Models cheque requisition rights as seven boolean flags on top of BDPrincipalPermission, which
 * gets the fixed name "P:Accounting.ChequeRequisition" and a new AccountingPermission. Setting any
 * flag to false through its property also clears Unrestricted. IsSubsetOf, Intersect and Union
 * first defer to the base class and then combine the flags one by one. FromXml and ToXml
 * round-trip each flag as an XML attribute beside the base attributes. A new flag needs a field, a
 * property, an attribute name, a constructor line and a line in each of the five overrides.
 */
using System;
using System.Security;
using System.Security.Permissions;
using LANBEREX.Infrastructure.Security;

namespace LANBEREX.Accounting.Interface.Security
{
    [Serializable]
    public class ChequeRequisitionPermission : BDPrincipalPermission
    {
        /// <summary>
        /// Each flag is set through its property. With false, each setter also clears Unrestricted;
        /// with true, Unrestricted stays as the base constructor left it.
        /// </summary>
        public ChequeRequisitionPermission(bool unrestricted) : base("P:Accounting.ChequeRequisition", unrestricted, new AccountingPermission()) {
            CanRequest = unrestricted;
            CanModifyAll = unrestricted;
            CanApprove = unrestricted;
            CanApproveSelfRequests = unrestricted;
            CanIssue = unrestricted;
            CanIssueSelfRequests = unrestricted;
            CanReleaseAll = unrestricted;
        }

        public ChequeRequisitionPermission() : this(false) { }

        #region properties

        /// <summary>
        /// These strings are the stored XML attribute names. The approve flag is written as
        /// "CanApproveReject", not under its property name. Changing a string makes existing XML
        /// that uses the old name load that flag as false.
        /// </summary>
        private const string CanRequestAttribute = "CanRequest";
        private const string CanModifyAllAttribute = "CanModifyAll";
        private const string CanApproveAttribute = "CanApproveReject";
        private const string CanApproveSelfRequestAttribute = "CanApproveSelfRequest";
        private const string CanIssueAttribute = "CanIssue";
        private const string CanIssueSelfRequestAttribute = "CanIssueSelfRequest";
        private const string CanReleaseAllAttribute = "CanReleaseAll";
        
        private bool _canRequest;
        private bool _canModifyAll;
        private bool _canApprove;
        private bool _canApproveSelfRequests;
        private bool _canIssue;
        private bool _canIssueSelfRequests;
        private bool _canReleaseAll;

        /// <summary>
        /// Every flag setter here follows the same rule: true only stores the flag, while false
        /// stores it and also clears Unrestricted. Switching a flag back on never makes the
        /// permission unrestricted again.
        /// </summary>
        public bool CanRequest
        {
            get => _canRequest;
            set
            {
                _canRequest = value;
                if (!value)
                {
                    Unrestricted = false;
                }
            }
        }

        public bool CanModifyAll
        {
            get => _canModifyAll;
            set
            {
                _canModifyAll = value;
                if (!value)
                {
                    Unrestricted = false;
                }
            }
        }

        public bool CanApprove
        {
            get => _canApprove;
            set
            {
                _canApprove = value;
                if (!value)
                {
                    Unrestricted = false;
                }
            }
        }

        public bool CanApproveSelfRequests
        {
            get => _canApproveSelfRequests;
            set
            {
                _canApproveSelfRequests = value;
                if (!value)
                {
                    Unrestricted = false;
                }
            }
        }

        public bool CanReleaseAll
        {
            get => _canReleaseAll;
            set
            {
                _canReleaseAll = value;
                if (!value)
                {
                    Unrestricted = false;
                }
            }
        }

        public bool CanIssue
        {
            get => _canIssue;
            set
            {
                _canIssue = value;
                if (!value)
                {
                    Unrestricted = false;
                }
            }
        }

        public bool CanIssueSelfRequests
        {
            get => _canIssueSelfRequests;
            set
            {
                _canIssueSelfRequests = value;
                if (!value)
                {
                    Unrestricted = false;
                }
            }
        }
        

        #endregion


        #region overrides

        /// <summary>
        /// Tests flag by flag that everything granted here is also granted by target, and returns
        /// true at once if the base check passes. Each term is the implication "this flag implies
        /// target flag". For example, this instance with CanRequest and CanApprove against a target
        /// with only CanRequest gives !true || false for approve, so the result is false. A null
        /// target, or one of another type, gives false.
        /// </summary>
        public override bool IsSubsetOf(IPermission target)
        {
            if (base.IsSubsetOf(target))
                return true;

            if (!(target is ChequeRequisitionPermission))
                return false;

            var result = true;
            result &= !_canRequest || ((ChequeRequisitionPermission)target)._canRequest;
            result &= !_canModifyAll || ((ChequeRequisitionPermission)target)._canModifyAll;
            result &= !_canIssue || ((ChequeRequisitionPermission)target)._canIssue;
            result &= !_canIssueSelfRequests || ((ChequeRequisitionPermission)target)._canIssueSelfRequests;
            result &= !_canApprove || ((ChequeRequisitionPermission)target)._canApprove;
            result &= !_canApproveSelfRequests || ((ChequeRequisitionPermission)target)._canApproveSelfRequests;
            result &= !_canReleaseAll || ((ChequeRequisitionPermission)target)._canReleaseAll;

            return result;
        }

        /// <summary>
        /// Keeps a flag only when both sides have it. A null base result is passed straight back.
        /// Otherwise both the base result and target are cast without a check, so a target of
        /// another type that reaches these casts throws InvalidCastException.
        /// </summary>
        public override IPermission Intersect(IPermission target)
        {
            var result = (ChequeRequisitionPermission) base.Intersect(target);
            if (result == null)
                return null;

            var targetPermission = (ChequeRequisitionPermission) target;
            result._canRequest = _canRequest && targetPermission._canRequest;
            result._canModifyAll = _canModifyAll && targetPermission._canModifyAll;
            result._canApprove = _canApprove && targetPermission._canApprove;
            result._canApproveSelfRequests = _canApproveSelfRequests && targetPermission._canApproveSelfRequests;
            result._canIssue = _canIssue && targetPermission._canIssue;
            result._canIssueSelfRequests = _canIssueSelfRequests && targetPermission._canIssueSelfRequests;
            result._canReleaseAll = _canReleaseAll && targetPermission._canReleaseAll;

            return result;
        }

        /// <summary>
        /// ORs this instance's flags into the object returned by the base union. Flags already true
        /// there stay true, and every flag set on this side ends up set in the result.
        /// </summary>
        public override IPermission Union(IPermission target)
        {
            var result = (ChequeRequisitionPermission)base.Union(target);
            result._canRequest |= _canRequest;
            result._canModifyAll |= _canModifyAll;
            result._canIssue |= _canIssue;
            result._canIssueSelfRequests |= _canIssueSelfRequests;
            result._canApprove |= _canApprove;
            result._canApproveSelfRequests |= _canApproveSelfRequests;
            result._canReleaseAll |= _canReleaseAll;
            return result;
        }

        /// <summary>
        /// Writes the fields directly, so unlike the setters it does not touch Unrestricted. A
        /// missing attribute makes Attribute return null and TryParse then yields false; an
        /// unparseable value also leaves the flag false.
        /// </summary>
        public override void FromXml(SecurityElement e)
        {
            base.FromXml(e);

            bool.TryParse(e.Attribute(CanRequestAttribute), out _canRequest);
            bool.TryParse(e.Attribute(CanModifyAllAttribute), out _canModifyAll);
            bool.TryParse(e.Attribute(CanApproveAttribute), out _canApprove);
            bool.TryParse(e.Attribute(CanApproveSelfRequestAttribute), out _canApproveSelfRequests);
            bool.TryParse(e.Attribute(CanIssueAttribute), out _canIssue);
            bool.TryParse(e.Attribute(CanIssueSelfRequestAttribute), out _canIssueSelfRequests);
            bool.TryParse(e.Attribute(CanReleaseAllAttribute), out _canReleaseAll);
        }

        /// <summary>
        /// bool.ToString gives "True" or "False", which bool.TryParse in FromXml reads back, so
        /// ToXml followed by FromXml restores every flag.
        /// </summary>
        public override SecurityElement ToXml()
        {
            var result = base.ToXml();

            result.AddAttribute(CanRequestAttribute, _canRequest.ToString());
            result.AddAttribute(CanModifyAllAttribute, _canModifyAll.ToString());
            result.AddAttribute(CanApproveAttribute, _canApprove.ToString());
            result.AddAttribute(CanApproveSelfRequestAttribute, _canApproveSelfRequests.ToString());
            result.AddAttribute(CanIssueAttribute, _canIssue.ToString());
            result.AddAttribute(CanIssueSelfRequestAttribute, _canIssueSelfRequests.ToString());
            result.AddAttribute(CanReleaseAllAttribute, _canReleaseAll.ToString());
            return result;
        }

        #endregion
    }
}
