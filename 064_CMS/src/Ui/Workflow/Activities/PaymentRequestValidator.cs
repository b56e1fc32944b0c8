/*
 * Checks a PaymentRequestActivity when the workflow is validated, and adds its own errors to those
 * returned by the base ActivityValidator. Null arguments and objects of other types throw instead
 * of producing errors. When Prompt is false, the payment details (Payment To, Address, a positive
 * Amount, Being for) must already be filled in. Whatever the Prompt value, Broadcast is checked
 * against Automatic, User Attribute and User Name, and User Name against User Attribute. Every
 * failed rule adds its own message, each prefixed with the activity Title, so one validation can
 * report several problems.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using CMS.Business.Util;

namespace CMS.Ui.Workflow.Activities
{
    public class PaymentRequestValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(
            ValidationManager manager,
            object obj)
        {
            if (manager == null)
            {
                throw new System.ArgumentNullException("manager");
            }

            if (obj == null)
            {
                throw new System.ArgumentNullException("obj");
            }

            // The as-cast gives null for any other activity type, so the next check turns a wrong
            // type into an ArgumentException rather than a later null dereference.
            PaymentRequestActivity activity = obj as PaymentRequestActivity;

            if (activity == null)
            {
                throw new System.ArgumentException("This validator can only be used by the PaymentRequestActivity", "obj");
            }

            // Base errors come first, and every rule below appends to this same collection instead
            // of returning early.
            ValidationErrorCollection errors = base.Validate(manager, obj);

            // With Prompt false no user is asked at run time, so each payment field must already
            // be set in the designer.
            if (activity.Prompt == false)
            {
                if (activity.PaymentTo == null)
                {
                    errors.Add(new ValidationError(string.Format("{0} - Payment To must be provided when prompt is set to false.",activity.Title), 0));
                }

                if (string.IsNullOrWhiteSpace(activity.Address))
                {
                    errors.Add(new ValidationError(string.Format("{0} - Address must be provided when prompt is set to false.",activity.Title), 0));
                }

                // Non-numeric text such as "abc", an empty Amount and a null Amount all fail
                // the parse; "0" and "-5" both fail the positive test.
                decimal amount;
                // Parsing uses the current culture's number format, so separators that culture
                // does not accept also fail here.
                if (!decimal.TryParse(activity.Amount, out amount) || amount <= 0)
                {
                    errors.Add(new ValidationError(string.Format("{0} - Amount(positive number) must be provided when prompt is set to false.",activity.Title), 0));
                }

                if (string.IsNullOrWhiteSpace(activity.BeingFor))
                {
                    errors.Add(new ValidationError(string.Format("{0} - Being for must be provided when prompt is set to false.", activity.Title), 0));

                }
            }

            // The rules from here on apply whatever Prompt is set to.
            if (activity.Broadcast && activity.Automatic)
            {
                errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
            }

            // A UserAttribute object whose Attribute name is empty counts as unset, so only a
            // named attribute conflicts with Broadcast.
            if (activity.Broadcast && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
            {
                errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
            }

            if (activity.Broadcast && !string.IsNullOrEmpty(activity.UserName))
            {
                errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
            }

            // This rule ignores Broadcast, so Broadcast plus both User Name and a named User
            // Attribute yields three separate messages.
            if (!string.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
            {
                errors.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
            }

            return errors;
        }
    }
}
