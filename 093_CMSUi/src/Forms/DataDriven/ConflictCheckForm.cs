using System;
using System.Windows.Forms;

using CMS.Business.Util;
using CMS.Ui.Preference;
using CMS.Business.DataDriven;

namespace CMS.Ui.Forms.DataDriven
{
	/// <summary>
	/// Hosts an InfoControl search for the model given in Model, with layout preferences stored
	/// under that model's name.
	/// </summary>
	public class ConflictCheckForm : CMSPreferenceForm
	{
		#region Properties

		/// <summary>
		/// The control is created with the form, so Model, MandatoryParameters and SearchOnLoad
		/// can be set before the form is shown.
		/// </summary>
		public string Model
		{
			get { return control.Model; }
			set { control.Model = value; }
		}

		public System.Collections.Generic.List<DDQueryParameter> MandatoryParameters
		{
			get { return control.MandatoryParameters; }
			set { control.MandatoryParameters = value; }

		}

		public bool SearchOnLoad
		{
			get { return control.SearchOnLoad; }
			set { control.SearchOnLoad = value; }
		}

		#endregion

		#region Fields

		private InfoControl control = null;
		#endregion


		#region Constructor
		
		public ConflictCheckForm()
		{
			this.FormBorderStyle = FormBorderStyle.Sizable;
			control = new InfoControl(true);
		}

		#endregion

		#region Methods

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);

			// Added here rather than in the constructor, so preferences load after the control
			// is in place, under the model set before the form was shown.
			control.Dock = DockStyle.Fill;
			this.Controls.Add(control);
			base.LoadPreferences(this.Model);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);
			// The control's preferences are saved before the form's, and both are saved even if
			// closing is then cancelled.
			control.SavePreferences();
			base.SavePreferences(this.Model);
		}
		#endregion
	}
}
