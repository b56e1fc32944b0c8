/*
 * Declares the send screen: it raises Send, exposes the typed message and chosen recipients, and
 * shows remaining credits, status and error messages, wait cursor and closing.
 */
using System;
using System.Collections.Generic;
using CMS.SMS.Shared;

namespace CMS.SMS.Ui
{
    public interface ISendSMSView
    {
        event Action Send;

        void AddRecipients(List<SMSRecipient> recipients);
        void DisplayRemainingCredits(string message);

        string Message { get; }

        void DisplayInformationMessage(string message);

        void DisplayErrorMessage(string errorMessage);

        List<SMSRecipient> SelectedRecipients { get; } 
        void SetCursorToWait();
        void SetCursorToNormal();
        void CloseView();
    }
}
