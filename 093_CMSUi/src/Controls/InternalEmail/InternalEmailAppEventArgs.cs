/*
 * Declares the callback signature for notifications carrying one internal email.
 */
using CMS.Business.InternalEmail;

namespace CMS.Ui.Controls.InternalEmail
{
    public delegate void InternalMailEventHandler(InternalEmailInfo internalEmailInfo);
}
