/*
 * Checks a RequestSignoffActivityV2 at design time and returns the errors the designer shows
 * against it. Validate first guards its arguments and type. It then takes the base validator's
 * result and appends its own errors to that same collection. The rules only run once the activity
 * has a parent. They reject conflicting ways of choosing the recipient: broadcast with a user name
 * or user attribute, a user name with a user attribute, and a team-member broadcast with no user.
 */
using System;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Xml.Serialization;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Person;
using CMS.Business.Reports;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Config;
using CMS.Data.Person;
using CMS.Data.User;
using CMS.Ui.Workflow.Editors;
using log4net;

namespace CMS.Ui.Workflow.Activities
{
    // This is the Validator for the RequestSignoffActivityV2, which is used within an .acaml (workflow document) at design time (when the user is designing a workflow)
    // to ensure the activity can properly, shall we say, "activate".  If errors were picked up here
    // they will appear in the design view when you point to that specific activity.
    //
    // =====================================================================================

    public class RequestSignoffActivityValidatorV2 : AActivityValidator
    {
        // =====================================================================================

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Null and wrong-type inputs throw rather than produce errors, so only a real
            // RequestSignoffActivityV2 ever reaches the rule checks.
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            RequestSignoffActivityV2 signoff = obj as RequestSignoffActivityV2;
            if (signoff == null)
            {
                throw new ArgumentException("This validator can only be used by the RequestSignoffActivity", "obj");
            }

            // Base errors come first, and every rule below adds to this same collection, so one
            // activity can report several errors at once.
            ValidationErrorCollection results = base.Validate(manager, obj);

            // An activity with no parent is not yet placed in a workflow, so only the base errors
            // are returned for it.
            if (signoff.Parent != null)
            {
                // The user-type check applies only when the cms.workflow.strict.user setting is
                // true. It defaults to false, so an empty User passes unless the setting is
                // switched on.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                    if (string.IsNullOrEmpty(signoff.User) || !IsValidRole(signoff.User))
                    {
                        results.Add(new ValidationError(string.Format("{0} - A Signoff Request must have an associated with a valid User Type.", signoff.Title), 0));
                    }
                }

                if ((signoff.Broadcast) && (signoff.TeamMember) && (string.IsNullOrEmpty(signoff.User)))
                {
                    results.Add(new ValidationError(string.Format("{0} - Team Member assignment of a broadcast activity must provide a User attribute.", signoff.Title), 0));
                }

                // The three pairwise checks are independent. With Broadcast on, UserName "a" and a
                // non-empty UserAttribute.Attribute, all three add an error, giving three messages
                // for one activity. A UserAttribute object whose Attribute is empty counts as
                // unset.
                if ((signoff.Broadcast) && (signoff.UserAttribute != null) && (!string.IsNullOrEmpty(signoff.UserAttribute.Attribute)))
                {
                    results.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", signoff.Title), 0));
                }

                if ((signoff.Broadcast) && (!string.IsNullOrEmpty(signoff.UserName)))
                {
                    results.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", signoff.Title), 0));
                }

                if ((!string.IsNullOrEmpty(signoff.UserName)) && (signoff.UserAttribute != null) && (!string.IsNullOrEmpty(signoff.UserAttribute.Attribute)))
                {
                    results.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", signoff.Title), 0));
                }
            }

            return results;
        }
    }
}
