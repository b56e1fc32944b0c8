using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business;
using Component = System.ComponentModel.Component;

namespace CMS.Ui.DataDriven.Render
{
	/// <summary>
	/// 	Input Renderer for creating boolean dropdown boxes, where the first item means true and the second false.
	/// </summary>
	public class YesNoTypeRenderer : ComboTypeRenderer
	{
		/// <summary>
		/// Default items: the first stands for true, the second for false.
		/// </summary>
		private readonly string YESNO = "Yes;No";
		private System.ComponentModel.IContainer components = null;

		public YesNoTypeRenderer()
		{
		}

		/// <summary>
		/// 	Setup and initialise the control.
		/// </summary>
		/// <param name="configAttributes">a Hashtable of configurable attributes</param>
		/// <returns>True if successfull, False otherwise</returns>
		public override bool Initialise(Hashtable configAttributes)
		{
			if (base.Initialise(configAttributes) == false)
			{
				return false;
			}

			// Items already filled by the base class are kept as they are.
			if (comboBox.Properties.Items.Count == 0)
			{
				// A missing or empty item list falls back to the default; entries are split on
				// ';'.
				string comboItems = this.configAttributes.ContainsKey(COMBO_ITEMS)
				                    	? this.configAttributes[COMBO_ITEMS] as string
				                    	: YESNO;

				if (String.IsNullOrEmpty(comboItems))
				{
					comboItems = YESNO; //DEFAULT
				}

				string[] ids = comboItems.Split(';');
				comboBox.Properties.Items.AddRange(ids);
			}

			return true;
		}


		/// <summary>
		/// 	Set the ddcontrol to the provided value.
		/// </summary>
		/// <param name="value">a boolean selecting the first (true) or second (false) item</param>
		/// <param name="notifyChanges">flag to indicate if any value changed events should be generated from this action.</param>
		public override void SetValue(object value, bool notifyChanges)
		{
			// Anything that is not a bool is ignored, including null.
			if (!(value is bool))
			{
				return;
			}

			bool wasNotifying = notifyingChanges;
			notifyingChanges = notifyChanges;

			// true selects index 0, false index 1; items after the second cannot be set this way.
			comboBox.SelectedIndex = Convert.ToBoolean(value) ? 0 : 1;

			notifyingChanges = wasNotifying; //notfying state pre function call.
		}

		/// <summary>
		/// 	Accessor to ddcontrol value as a boolean.
		/// </summary>
		public override object Value
		{
			get
			{
				// Only index 0 reads as true; no selection (-1) or any later item reads as false.
				return comboBox.SelectedIndex == 0;
			}
			set { SetValue(value, true); }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
