using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace CMS.Ui.Workflow.Editors.HotDocs
{
	/// <summary>
	/// Property editor that opens the HotDocs library picker in a modal dialog. The picker is
	/// loaded by name from HotDocsUiLibrary at run time.
	/// </summary>
	public class HotDocsSelectorTypeEditor : UITypeEditor
	{
		private const string LIBRARY_UI = "CMS.Ui.Workflow.Editors.Forms.HotDocs.HotDocsSelectorTypeEditor, HotDocsUiLibrary";

		public HotDocsSelectorTypeEditor () : base ()
		{
		}

		/// <summary>
		/// Obtains the style in which editing will take place.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override UITypeEditorEditStyle GetEditStyle (ITypeDescriptorContext context)
		{
			if (context == null || context.Instance == null)
				return base.GetEditStyle (context);

			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>Edits the specified object's value using the editor style indicated by the <see cref="M:System.Drawing.Design.UITypeEditor.GetEditStyle" /> method. </summary>
		/// <returns>The new value of the object. If the value of the object has not changed, <paramref name="value" />, which is the original value, should be returned.</returns>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that can be used to gain additional context information. </param><param name="provider">A service provider object through which editing services can be obtained. </param><param name="value">The object to edit. </param>
		public override object EditValue (ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context == null || context.Instance == null || provider == null)
				return value;

			string precedent = SelectFromLibrary (value as string) as string;

			// Only string-typed properties take the picked value. A blank selection keeps the
			// current value.
			if (context.PropertyDescriptor.PropertyType == typeof (string) && !String.IsNullOrWhiteSpace (precedent)) {
				return precedent;
			}
			return value;
		}

		object SelectFromLibrary (string currentTemplate)
		{

			#region construct a representation of the UI
			// Type.GetType returns null if the assembly cannot be loaded; that case is handled by
			// the null check below.
			Type uiType = Type.GetType (LIBRARY_UI);
			CMS.Business.Workflow.Activities.IActivityAttributeEditor ui = uiType == null ? null : Activator.CreateInstance (uiType) as CMS.Business.Workflow.Activities.IActivityAttributeEditor;

			if (ui == null) {
				CMS.Business.Util.CMSLogger.Logger.Error (String.Format ("It was not possible to load the Editor for class {0}", LIBRARY_UI));
				return currentTemplate;
			}
			#endregion

			#region Invoke the editor and get result

			// invoke
			object result = null;
			// A false return means the user cancelled, so the current template is kept.
			if (!ui.Invoke (new object[] { currentTemplate }, ref result)) {
				// Cancel
				return currentTemplate;
			}

			return result as string;
			#endregion Invoke the editor and get result
		}
	}


}
