/*
 * Starts creating a new contact prefilled from an existing one. Execute loads the contact and runs
 * it through EntityUtil.DeepCopy and OneToManyHelper.Clone. It then blanks the name and title
 * attributes of the result and hands it to ContactUiController.PerformCreate; errors are only
 * logged.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Contact;
using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Business.DataDriven;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Diary.Contact;
using CMS.Business.Util;

namespace CMS.Ui.Controls.Contact.MenuItems
{
    public class CopyContactMenuItem : ContactMenuItem
    {
        public CopyContactMenuItem(IDataDrivenEntityInfoDescriptor entityDes) : base(entityDes)
        {
            Text = "Copy Contact...";
            ImageIndex = CMS.Ui.Images.CMSImageList.Instance.CreateContact;
        }

        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                IDataDrivenInfo contact = EntityUtil.Instance.Session.FindByPrimaryKey(entityDes.ModelId, entityDes.ID);
                if (contact == null)
                    return;

                // The local reference is replaced by the result of these two calls, so the
                // blanking below applies to that result.
                contact = OneToManyHelper.Clone(EntityUtil.DeepCopy<IDataDrivenInfo>(contact));

                // Only these two roles are cleared; every other attribute keeps the value it had
                // on the source contact.
                List<string> removeExisting = new List<string>(new[] { KnownContactAttributeRoles.NAME, KnownContactAttributeRoles.TITLE });
                foreach (var rem in removeExisting)
                {
                    IDataDrivenAttribute attr = EntityUtil.GetAttribute(rem, contact);
                    // A role with no matching attribute gives null and is skipped.
                    if (attr != null)
                    {
                        attr.Value = string.Empty;
                    }
                }

                ContactUiController.PerformCreate(ref contact);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}
