/*
 * Holds a UI control class name and its attribute table for the base initialiser. Clone returns a
 * new instance with the same class name and a shallow copy of that table.
 */
using System;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
// ----------------------------------- Class --------------------------- //

    [Serializable]
	public class UIControl : AbstractClassInitialiser, IUIControl
	{
        public UIControl() : base()
        {
        }

        public UIControl(string uiClass) : base (uiClass)
        {
        }

		public object Clone()
		{
			var    ui = new UIControl();

            ui.ClassName = ClassName;
            ui.Attributes = this.Attributes.Clone() as System.Collections.Hashtable;
			return ui;
		}
	}
}
