namespace CMS.Ui.Workflow.Editors
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;

    using CMS.Business.Util;
    using CMS.Business.Workflow.Activities;

    /// <summary>
    /// Branch Attribute TypeEditor
    /// </summary>
    public class BranchAttributeTypeEditor : UITypeEditor
    {
        /// <summary>
        /// This field is protected and mutable instead of const, so the derived editors can point
        /// at their own dialog from their constructors. The base constructor's value is replaced
        /// before any edit runs.
        /// </summary>
        protected string UI = "CMS.Ui.Workflow.Editors.Forms.BranchAttributeAttributeEditor, IxvoTor";

        /// <summary>
        /// Gets the edit style.
        /// </summary>
        /// <param name="context">The context.</param>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // With no context or no instance there is nothing to edit, so the base style is used,
            // which normally means no editor button.
            if (context == null || context.Instance == null)
            {
                return base.GetEditStyle(context);
            }

            //Sempre usa o editor modal para garantir que ao fechar o editor, a mudanša de valor é aceita.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="context">Descriptor context</param>
        /// <param name="provider">Services provider</param>
        /// <param name="value">Value to be edit</param>
        /// <returns>New value</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // With no context, instance or provider, the value is returned unchanged, so the
            // property grid keeps the old value.
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            IWindowsFormsEditorService edSvc = null;
            try
            {
                // The service is fetched but never used to show the dialog; the editor opens its
                // own window through Invoke.
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // The dialog type is resolved by name at run time. If the assembly or type cannot
                // be found, GetType returns null, which the logged null check below handles.
                Type t = System.Type.GetType(UI);
                IActivityAttributeEditor editor = t == null ? null : Activator.CreateInstance(t) as IActivityAttributeEditor;
                // Reached when the type is missing or does not implement IActivityAttributeEditor;
                // the failure is logged and the original value is kept.
                if (editor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", UI));
                    return value;
                }

                object newValue = null;
                // A false result, such as a cancelled dialog, keeps the original value. Only a
                // true result replaces the value, even if newValue is null.
                if (!editor.Invoke(new object[] { value }, ref newValue))
                {
                    return value;
                }
                return newValue;
            }
            finally
            {
                edSvc = null;
            }
        }
    }

    /// <summary>
    /// Branch Attribute TypeEditor
    /// </summary>
    public class BranchAttributeAndTagValueTypeEditor : BranchAttributeTypeEditor
    {
        /// <summary>
        /// Reuses the base edit flow and only swaps the dialog type name.
        /// </summary>
        public BranchAttributeAndTagValueTypeEditor() : base()
        {
            UI = "CMS.Ui.Workflow.Editors.Forms.BranchAttributeAndTagValueAttributeEditor, IxvoTor";
        }

    }

    /// <summary>
    /// Branch Attribute SubValue TypeEditor
    /// </summary>
    public class BranchAttributeSubValueTypeEditor : BranchAttributeTypeEditor
    {
        /// <summary>
        /// Reuses the base edit flow with a different dialog type name. The target type is named
        /// "...TypeEditor" rather than "...AttributeEditor", and it must match the class in the UI
        /// library exactly.
        /// </summary>
        public BranchAttributeSubValueTypeEditor() : base()
        {
            UI = "CMS.Ui.Workflow.Editors.Forms.BranchAttributeSubValueTypeEditor, IxvoTor";
        }
    }

    /// <summary>
    /// Branch Comparison TypeEditor
    /// </summary>
    public class BranchComparisonTypeEditor : UITypeEditor
    {
        // Constants
        private const string UI = "CMS.Ui.Workflow.Editors.Forms.BranchComparisonAttributeEditor, IxvoTor";

        /// <summary>
        /// Gets the edit style.
        /// </summary>
        /// <param name="context">The context.</param>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // With no context or no instance there is nothing to edit, so the base style is used.
            if (context == null || context.Instance == null)
            {
                return base.GetEditStyle(context);
            }

            //Sempre usa o editor modal para garantir que ao fechar o editor, a mudanša de valor é aceita.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="context">Descriptor context</param>
        /// <param name="provider">Services provider</param>
        /// <param name="value">Value to be edit</param>
        /// <returns>New value</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Missing context, instance or provider leaves the value unchanged.
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            IWindowsFormsEditorService edSvc = null;
            try
            {
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // The dialog is resolved by name at run time; a missing type reaches the logged check.
                Type t = System.Type.GetType(UI);
                IActivityAttributeEditor editor = t == null ? null : Activator.CreateInstance(t) as IActivityAttributeEditor;
                if (editor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", UI));
                    return value;
                }

                object newValue = null;
                // The value is replaced only when the dialog reports success.
                if (!editor.Invoke(new object[] { value }, ref newValue))
                {
                    return value;
                }
                return newValue;
            }
            finally
            {
                edSvc = null;
            }
        }
    }

    /// <summary>
    /// DefaultMatterType TypeEditor
    /// </summary>
    public class DefaultMatterTypeEditor : UITypeEditor
    {
        // Constants
        private const string UI = "CMS.Ui.Workflow.Editors.Forms.DefaultMatterTypeAttributeEditor, IxvoTor";

        /// <summary>
        /// Gets the edit style.
        /// </summary>
        /// <param name="context">The context.</param>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // With no context or no instance there is nothing to edit, so the base style is used.
            if (context == null || context.Instance == null)
            {
                return base.GetEditStyle(context);
            }

            //Sempre usa o editor modal para garantir que ao fechar o editor, a mudanša de valor é aceita.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="context">Descriptor context</param>
        /// <param name="provider">Services provider</param>
        /// <param name="value">Value to be edit</param>
        /// <returns>New value</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Missing context, instance or provider leaves the value unchanged.
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            IWindowsFormsEditorService edSvc = null;
            try
            {
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // The dialog is resolved by name at run time; a missing type reaches the logged check.
                Type t = System.Type.GetType(UI);
                IActivityAttributeEditor editor = t == null ? null : Activator.CreateInstance(t) as IActivityAttributeEditor;
                if (editor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", UI));
                    return value;
                }

                object newValue = null;
                // The value is replaced only when the dialog reports success.
                if (!editor.Invoke(new object[] { value }, ref newValue))
                {
                    return value;
                }
                return newValue;
            }
            finally
            {
                edSvc = null;
            }
        }
    }

    /// <summary>
    /// DataDrivenAttributeSelection TypeEditor
    /// </summary>
    public class DataDrivenAttributeSelectionTypeEditor : UITypeEditor
    {
        // Constants
        private const string UI = "CMS.Ui.Workflow.Editors.Forms.DataDrivenAttributeSelectionEditor, IxvoTor";

        /// <summary>
        /// Gets the edit style.
        /// </summary>
        /// <param name="context">The context.</param>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // With no context or no instance there is nothing to edit, so the base style is used.
            if (context == null || context.Instance == null)
            {
                return base.GetEditStyle(context);
            }

            //Sempre usa o editor modal para garantir que ao fechar o editor, a mudanša de valor é aceita.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="context">Descriptor context</param>
        /// <param name="provider">Services provider</param>
        /// <param name="value">Value to be edit</param>
        /// <returns>New value</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Missing context, instance or provider leaves the value unchanged.
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            IWindowsFormsEditorService edSvc = null;
            try
            {
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // The dialog is resolved by name at run time; a missing type reaches the logged check.
                Type t = System.Type.GetType(UI);
                IActivityAttributeEditor editor = t == null ? null : Activator.CreateInstance(t) as IActivityAttributeEditor;
                if (editor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", UI));
                    return value;
                }

                object newValue = null;
                // The value is replaced only when the dialog reports success.
                if (!editor.Invoke(new object[] { value }, ref newValue))
                {
                    return value;
                }
                return newValue;
            }
            finally
            {
                edSvc = null;
            }
        }
    }

    /// <summary>
    /// DiaryDueTime TypeEditor
    /// </summary>
    public class DiaryDueTimeTypeEditor : UITypeEditor
    {
        // Constants
        private const string UI = "CMS.Ui.Workflow.Editors.Forms.DiaryDueTimeAttributeEditor, IxvoTor";

        /// <summary>
        /// Gets the edit style.
        /// </summary>
        /// <param name="context">The context.</param>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // With no context or no instance there is nothing to edit, so the base style is used.
            if (context == null || context.Instance == null)
            {
                return base.GetEditStyle(context);
            }

            //Sempre usa o editor modal para garantir que ao fechar o editor, a mudanša de valor é aceita.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="context">Descriptor context</param>
        /// <param name="provider">Services provider</param>
        /// <param name="value">Value to be edit</param>
        /// <returns>New value</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Missing context, instance or provider leaves the value unchanged.
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            IWindowsFormsEditorService edSvc = null;
            try
            {
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // The dialog is resolved by name at run time; a missing type reaches the logged check.
                Type t = System.Type.GetType(UI);
                IActivityAttributeEditor editor = t == null ? null : Activator.CreateInstance(t) as IActivityAttributeEditor;
                if (editor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", UI));
                    return value;
                }

                object newValue = null;
                // The value is replaced only when the dialog reports success.
                if (!editor.Invoke(new object[] { value }, ref newValue))
                {
                    return value;
                }
                return newValue;
            }
            finally
            {
                edSvc = null;
            }
        }
    }

    /// <summary>
    /// DocumentStatus TypeEditor
    /// </summary>
    public class DocumentStatusTypeEditor : UITypeEditor
    {
        // Constants
        private const string UI = "CMS.Ui.Workflow.Editors.Forms.DocumentStatusAttributeEditor, IxvoTor";

        /// <summary>
        /// Gets the edit style.
        /// </summary>
        /// <param name="context">The context.</param>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // With no context or no instance there is nothing to edit, so the base style is used.
            if (context == null || context.Instance == null)
            {
                return base.GetEditStyle(context);
            }

            //Sempre usa o editor modal para garantir que ao fechar o editor, a mudanša de valor é aceita.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="context">Descriptor context</param>
        /// <param name="provider">Services provider</param>
        /// <param name="value">Value to be edit</param>
        /// <returns>New value</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Missing context, instance or provider leaves the value unchanged.
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            IWindowsFormsEditorService edSvc = null;
            try
            {
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // The dialog is resolved by name at run time; a missing type reaches the logged check.
                Type t = System.Type.GetType(UI);
                IActivityAttributeEditor editor = t == null ? null : Activator.CreateInstance(t) as IActivityAttributeEditor;
                if (editor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", UI));
                    return value;
                }

                object newValue = null;
                // The value is replaced only when the dialog reports success.
                if (!editor.Invoke(new object[] { value }, ref newValue))
                {
                    return value;
                }
                return newValue;
            }
            finally
            {
                edSvc = null;
            }
        }
    }

    /// <summary>
    /// EntitySelection TypeEditor
    /// </summary>
    public class EntitySelectionTypeEditor : UITypeEditor
    {
        // Constants
        private const string UI = "CMS.Ui.Workflow.Editors.Forms.EntitySelectionEditor, IxvoTor";

        /// <summary>
        /// Gets the edit style.
        /// </summary>
        /// <param name="context">The context.</param>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // With no context or no instance there is nothing to edit, so the base style is used.
            if (context == null || context.Instance == null)
            {
                return base.GetEditStyle(context);
            }

            //Sempre usa o editor modal para garantir que ao fechar o editor, a mudanša de valor é aceita.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="context">Descriptor context</param>
        /// <param name="provider">Services provider</param>
        /// <param name="value">Value to be edit</param>
        /// <returns>New value</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Missing context, instance or provider leaves the value unchanged.
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            IWindowsFormsEditorService edSvc = null;
            try
            {
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // The dialog is resolved by name at run time; a missing type reaches the logged check.
                Type t = System.Type.GetType(UI);
                IActivityAttributeEditor editor = t == null ? null : Activator.CreateInstance(t) as IActivityAttributeEditor;
                if (editor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", UI));
                    return value;
                }

                object newValue = null;
                // The value is replaced only when the dialog reports success.
                if (!editor.Invoke(new object[] { value }, ref newValue))
                {
                    return value;
                }
                return newValue;
            }
            finally
            {
                edSvc = null;
            }
        }
    }

    /// <summary>
    /// Entity TypeEditor
    /// </summary>
    public class EntityTypeEditor : UITypeEditor
    {
        // Constants
        private const string UI = "CMS.Ui.Workflow.Editors.Forms.EntityAttributeEditor, IxvoTor";

        /// <summary>
        /// Gets the edit style.
        /// </summary>
        /// <param name="context">The context.</param>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null)
            {
                return base.GetEditStyle(context);
            }

            //Sempre usa o editor modal para garantir que ao fechar o editor, a mudanša de valor é aceita.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="context">Descriptor context</param>
        /// <param name="provider">Services provider</param>
        /// <param name="value">Value to be edit</param>
        /// <returns>New value</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The check does not cover PropertyDescriptor, which is dereferenced below, so a
            // context without a descriptor throws there.
            if (context == null || context.Instance == null || provider == null)
                return value;

            IWindowsFormsEditorService edSvc = null;
            try
            {
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // The dialog is resolved by name at run time; a missing type reaches the logged check.
                Type t = System.Type.GetType(UI);
                IActivityAttributeEditor editor = t == null ? null : Activator.CreateInstance(t) as IActivityAttributeEditor;
                if (editor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", UI));
                    return value;
                }

                object newValue = null;
                // Unlike most editors here, this one also passes the property's display name, so
                // the dialog's Invoke must accept a second argument in that position.
                if (!editor.Invoke(new object[] { value, context.PropertyDescriptor.DisplayName }, ref newValue))
                {
                    return value;
                }
                return newValue;
            }
            finally
            {
                edSvc = null;
            }
        }
    }

    /// <summary>
    /// InfoQuery TypeEditor
    /// </summary>
    public class InfoQueryTypeEditor : UITypeEditor
    {
        // Constants
        private const string UI = "CMS.Ui.Workflow.Editors.Forms.InfoQueryAttributeEditor, IxvoTor";

        /// <summary>
        /// Gets the edit style.
        /// </summary>
        /// <param name="context">The context.</param>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null)
            {
                return base.GetEditStyle(context);
            }

            //Sempre usa o editor modal para garantir que ao fechar o editor, a mudanša de valor é aceita.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="context">Descriptor context</param>
        /// <param name="provider">Services provider</param>
        /// <param name="value">Value to be edit</param>
        /// <returns>New value</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Missing context, instance or provider leaves the value unchanged.
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            IWindowsFormsEditorService edSvc = null;
            try
            {
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // The dialog is resolved by name at run time; a missing type reaches the logged check.
                Type t = System.Type.GetType(UI);
                IActivityAttributeEditor editor = t == null ? null : Activator.CreateInstance(t) as IActivityAttributeEditor;
                if (editor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", UI));
                    return value;
                }

                object newValue = null;
                // The value is replaced only when the dialog reports success.
                if (!editor.Invoke(new object[] { value }, ref newValue))
                {
                    return value;
                }
                return newValue;
            }
            finally
            {
                edSvc = null;
            }
        }
    }

    /// <summary>
    /// MultiLineText TypeEditor
    /// </summary>
    public class MultiLineTextTypeEditor : UITypeEditor
    {
        // Constants
        private const string UI = "CMS.Ui.Workflow.Editors.Forms.TextAttributeEditor, IxvoTor";

        /// <summary>
        /// Gets the edit style.
        /// </summary>
        /// <param name="context">The context.</param>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null)
            {
                return base.GetEditStyle(context);
            }

            //Sempre usa o editor modal para garantir que ao fechar o editor, a mudanša de valor é aceita.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="context">Descriptor context</param>
        /// <param name="provider">Services provider</param>
        /// <param name="value">Value to be edit</param>
        /// <returns>New value</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // PropertyDescriptor is not checked here, yet it is dereferenced in the Invoke
            // arguments below.
            if (context == null || context.Instance == null || provider == null)
                return value;

            IWindowsFormsEditorService edSvc = null;
            try
            {
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // The dialog is resolved by name at run time; a missing type reaches the logged check.
                Type t = System.Type.GetType(UI);
                IActivityAttributeEditor editor = t == null ? null : Activator.CreateInstance(t) as IActivityAttributeEditor;
                if (editor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", UI));
                    return value;
                }

                object newValue = null;
                // The text dialog receives three positional arguments: the value, the display
                // name, and true. The order must match what the dialog's Invoke reads; the meaning
                // of the flag is defined by the dialog.
                if (!editor.Invoke(new object[] { value, context.PropertyDescriptor.DisplayName, true }, ref newValue))
                {
                    return value;
                }
                return newValue;
            }
            finally
            {
                edSvc = null;
            }
        }
    }
}
