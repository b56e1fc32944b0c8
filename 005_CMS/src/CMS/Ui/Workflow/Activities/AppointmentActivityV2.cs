/*
 * Defines the appointment activity as the designer sees it, together with its validator. Subject
 * and Message are aliases for the base Title and Description, which are hidden from the property
 * grid so the values are edited under the Appointment category instead. Prompt is held in a
 * metadata dependency property and set to true by the constructor. When the activity has a parent,
 * the validator checks the subject and rejects certain combinations of the Broadcast, Automatic,
 * user-name, user-attribute and Prompt settings. Ancestry adds the older AppointmentActivity type,
 * and IsEnabled reads a configuration switch that defaults to enabled.
 */
using System.Collections.Generic;
using CMS.Config;
using System.ComponentModel;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using CMS.Business.Util;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    [Designer(typeof (AppointmentActivityDesigner))]
    [ToolboxItem(typeof (ActivityToolboxItem))]
    [ActivityValidator(typeof (AppointmentActivityValidatorV2))]
    public partial class AppointmentActivityV2 : AActivityV2
    {
        /// <summary>
        /// Registered with the Metadata option, so Prompt belongs to the activity's definition
        /// rather than to per-instance run-time state.
        /// </summary>
        public static readonly DependencyProperty PromptProperty =
            DependencyProperty.Register("Prompt", typeof (bool), typeof (AppointmentActivityV2),
                                        new PropertyMetadata(DependencyPropertyOptions.Metadata));

        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof (TextTypeEditor), typeof (UITypeEditor))]
        [Category("Appointment")]
        [Browsable(true)]
        [Description("This is the subject for the meeting that will be created.")]
        [DefaultValue("")]
        public string Subject
        {
            // Subject and Title hold one value: setting either one changes the other, so the
            // validator's Subject checks also apply to the displayed title.
            get { return Title; }
            set { Title = value; }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof (MultiLineTextTypeEditor), typeof (UITypeEditor))]
        [Category("Appointment")]
        [Browsable(true)]
        [Description("This is the message for the Appointment that will be created.")]
        [DefaultValue("")]
        public string Message
        {
            // Message is stored as Description, and the run-time code reads it back through
            // Message.
            get { return Description; }
            set { Description = value; }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appointment")]
        [Browsable(true)]
        [Description(
            "This indicates whether or not the user should be prompted to fill out the meeting details, or if it should be automated."
            )]
        [DefaultValue("")]
        public bool Prompt
        {
            get { return (bool) GetValue(PromptProperty); }
            set { SetValue(PromptProperty, value); }
        }

        [Browsable(false)]
        public override string Title
        {
            // Hidden from the property grid because Subject edits the same value.
            get { return base.Title; }
            set { base.Title = value; }
        }

        [Browsable(false)]
        public override string Description
        {
            // Hidden from the property grid because Message edits the same value.
            get { return base.Description; }
            set { base.Description = value; }
        }

        [Browsable(false)]
        public override string Category
        {
            get { return "Diary"; }
        }

        [Browsable(false)]
        public override List<System.Type> Ancestry
        {
            get
            {
                // The list from the base is extended in place, and AppointmentActivity is appended
                // before it is returned.
                var list = base.Ancestry;
                list.Add(typeof(AppointmentActivity));
                return list;
            }
        }

        public AppointmentActivityV2()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so a new activity starts with its default title set
            // and prompting turned on.
            Prompt = true;
        }

        /// <summary>
        /// Sets Title, and with it Subject, and toolboxName to the same default text.
        /// </summary>
        public void InitializeComponent()
        {
            Title = toolboxName = "Schedule an Appointment";
        }

        public override bool IsEnabled
        {
            // A missing configuration entry counts as enabled, because true is passed as the
            // default.
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.appointment.activity", true); }
        }
    }

    #region Validator

    internal sealed class AppointmentActivityValidatorV2 : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Null arguments, and objects of any other type, throw exceptions instead of producing
            // validation errors.
            if (manager == null)
            {
                throw new System.ArgumentNullException("manager");
            }

            if (obj == null)
            {
                throw new System.ArgumentNullException("obj");
            }

            AppointmentActivityV2 activity = obj as AppointmentActivityV2;


            if (activity == null)
            {
                throw new System.ArgumentException(
                    "This validator can only be used by a BatchPrecedentActivity, obj");
            }

            // The base validation errors are kept, and the appointment-specific errors are added
            // to the same collection.
            ValidationErrorCollection errors = base.Validate(manager, obj);

            // The checks below run only when the activity sits inside a parent; without one, only
            // the base errors are returned.
            if (activity.Parent != null)
            {
                // Subject must be present and no longer than 100 characters: a 100-character
                // subject passes and a 101-character one fails.
                if (string.IsNullOrEmpty(activity.Subject))
                {
                    errors.Add(
                        new ValidationError(string.
                                                Format(
                                               "{0} - A Appointment must define a Subject.",
                                               activity.
                                                   Title),
                                           0));
                }
                else if (activity.Subject.Length > 100)
                {
                    errors.Add(new ValidationError(string.
                                                       Format(
                                                      "{0} - A Appointment Activity must define a Subject of less than 100 characters.",
                                                      activity.
                                                          Title),
                                                  0));
                }


                // Each rule below adds its own error independently, so one activity can collect
                // several errors; Broadcast together with Automatic is the first pair that is
                // rejected.
                if (activity.Broadcast && activity.Automatic)
                {
                    errors.Add(new ValidationError(
                                   string.
                                       Format(
                                      "{0} - Broadcast cannot be used in conjunction with Automatic.",
                                      activity.
                                          Title),
                                   0));
                }

                // An attribute counts as set only when its Attribute string is non-empty; a
                // UserAttribute object with an empty Attribute doesn't conflict with Broadcast.
                if (activity.Broadcast
                    && activity.UserAttribute != null
                    && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
                {
                    errors.Add(new ValidationError(
                                   string.
                                       Format(
                                      "{0} - Broadcast cannot be used in conjunction with User Attribute.",
                                      activity.
                                          Title),
                                   0));
                }

                if (activity.Broadcast && !string.IsNullOrEmpty(activity.UserName))
                {
                    errors.Add(new ValidationError(
                                   string.
                                       Format(
                                      "{0} - Broadcast cannot be used in conjunction with User Name.",
                                      activity.
                                          Title),
                                   0));
                }

                // A user name and a user attribute can't both be set, even when Broadcast is off.
                if (!string.IsNullOrEmpty(activity.UserName)
                    && activity.UserAttribute != null
                    && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
                {
                    errors.Add(new ValidationError(
                                   string.
                                       Format(
                                      "{0} - User Attribute cannot be used in conjunction with User Name.",
                                      activity.
                                          Title),
                                   0));
                }

                // Broadcast requires Prompt: in the run-time code, broadcast tracking and the
                // per-user requests happen only on the prompting path.
                if (activity.Broadcast && !activity.Prompt)
                {
                    errors.Add(new ValidationError(
                                   string.
                                       Format(
                                      "{0} - Broadcast feature is not appropriate for an Appointment when not Prompting for user confirmation.",
                                      activity.
                                          Title),
                                   0));
                }
            }

            return errors;
        }
    }
    #endregion
}
