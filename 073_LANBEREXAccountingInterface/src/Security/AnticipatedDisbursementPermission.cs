/*
 * Adds a single remove-attachment right to the base principal permission for anticipated
 * disbursements. It uses the same base-first set operations and XML round trip as the other
 * permissions here.
 */
using System;
using System.Security;
using System.Security.Permissions;

using LANBEREX.Infrastructure.Security;

namespace LANBEREX.Accounting.Interface.Security
{
    /// <summary>
    /// Permission class for anticipated disbursements.
    /// </summary>
    [Serializable()]
    public class AnticipatedDisbursementPermission : BDPrincipalPermission
    {
        /// <summary>
        /// Defaults to false. The XML attribute name is the constant below, so stored encodings
        /// depend on its exact text.
        /// </summary>
        private bool canRemoveAttachement;
        private const string CanRemoveAttachementAttribute = "CanRemoveAttachement";
        
        /// <summary>
        /// Unlike the accounting config and general permissions, changing this flag never touches
        /// Unrestricted.
        /// </summary>
        public bool CanRemoveAttachment {
            
            get{ return canRemoveAttachement;  }
            set{ this.canRemoveAttachement = value ; }
        }
        
        /// <summary>
        /// An unrestricted instance starts with the remove-attachment right granted; otherwise the
        /// right starts false.
        /// </summary>
        public AnticipatedDisbursementPermission(bool unrestricted) 
            : base("P:Accounting.AnticipateDisbursement", unrestricted, new AccountingPermission())
        {
            if(unrestricted)
            {
                this.canRemoveAttachement = true;

            }
        }
        
        public AnticipatedDisbursementPermission() : this(false) {}
        
        /// <summary>
        /// The flag is checked only when the base rejects the target and the target is the same
        /// type. In that case the right held here must also be held there.
        /// </summary>
        public override bool IsSubsetOf(IPermission target)
        {
            if (base.IsSubsetOf(target))
                return true;
            
            if (!(target is AnticipatedDisbursementPermission))
                return false;
            
            int retVal = (int)BooleanCheck.True;
            
            AnticipatedDisbursementPermission otherPermission = (AnticipatedDisbursementPermission)target;
            retVal &= (!canRemoveAttachement || otherPermission.canRemoveAttachement) ? (int)BooleanCheck.True : (int)BooleanCheck.False;
            
            return retVal > 0;
        }
        
        /// <summary>
        /// Null from the base is returned as is. Otherwise the right survives only if both sides
        /// hold it.
        /// </summary>
        public override IPermission Intersect(IPermission target)
        {
            AnticipatedDisbursementPermission retVal = (AnticipatedDisbursementPermission)base.Intersect(target);
            
            if(retVal == null)
                return null;
            
            AnticipatedDisbursementPermission otherPermission = (AnticipatedDisbursementPermission)target;
            
            retVal.canRemoveAttachement = this.canRemoveAttachement && otherPermission.canRemoveAttachement;

            
            return retVal;
        }
        
        /// <summary>
        /// The right on the base union result is kept, and this instance's right is ORed in.
        /// </summary>
        public override IPermission Union(IPermission target)
        {
            AnticipatedDisbursementPermission retVal = (AnticipatedDisbursementPermission)base.Union(target);
           
            retVal.canRemoveAttachement = retVal.canRemoveAttachement || this.canRemoveAttachement;
            
            return retVal;
        }
        
        /// <summary>
        /// Reconstructs a security object with a specified state from an XML encoding.
        /// </summary>
        /// <param name="e">The XML encoding to use to reconstruct the security object.</param>
        public override void FromXml(SecurityElement e)
        {
            base.FromXml(e);
            
            // Missing or unparsable text sets the right to false.
            bool.TryParse(e.Attribute(CanRemoveAttachementAttribute), out canRemoveAttachement);
        }
        
        /// <summary>
        /// Creates an XML encoding of the security object and its current state.
        /// </summary>
        public override SecurityElement ToXml()
        {
            SecurityElement retVal = base.ToXml();
            retVal.AddAttribute(CanRemoveAttachementAttribute, canRemoveAttachement.ToString());
            return retVal;
        }
    }
}
