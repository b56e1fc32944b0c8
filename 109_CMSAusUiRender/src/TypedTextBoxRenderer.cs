using System;
using System.Collections;
using System.Windows.Forms;

using CMS.Ui.DataDriven.Render;
using CMS.Aus.Library;
using CMS.Ui.DataDriven.Forms;

namespace CMS.Aus.Ui.Render
{
    /// <summary>
    /// A renderer without UI that holds a value of a configured primitive type
    /// </summary>
    public class TypedTextBoxRenderer : ADefaultRenderer
    {
        /// <summary>
        /// the object to be displayed
        /// </summary>
        object _object;
        /// <summary>
        /// the type of object to render
        /// </summary>
        PrimitiveTypes _type;
        /// <summary>
        /// Initialise the type of object to render from the "type" parameter
        /// </summary>
        /// <param name="configAttributes">The list of parameters</param>
        /// <returns>true</returns>
        public override bool Initialise(Hashtable configAttributes)
        {
            // Both a missing "type" and an unknown name end up as an ArgumentException naming the
            // attribute. The inner exception holds the cause.
            try
            {
                String objectTypeName = (String)configAttributes["type"];
                if (string.IsNullOrEmpty(objectTypeName))
                {
                    throw new ArgumentException("UiControl must be set for attribute " + this.attributeModel.Name);
                }
                // Case-sensitive; it must match a PrimitiveTypes member name exactly.
                _type = (PrimitiveTypes)Enum.Parse(typeof(PrimitiveTypes), objectTypeName);
                return true;
            }
            catch (Exception e)
            {
                throw new ArgumentException("Cannot determine type for TypedTextBoxRenderer for attribute " + this.attributeModel.Name, e);
            }
        }

        /// <summary>
        /// Get/set the object value, and notify that the object has changed
        /// </summary>
        public override object Value
        {
            get { return _object; }
            set 
            {
                try
                {
                    // This compares references. A new string with equal text still counts as a
                    // change and is parsed again.
                    if (_object != value)
                    {
                        // Non-string values, including null, are stored as given.
                        if (value is string)
                        {
                            if (_type == PrimitiveTypes.MONEY)
                            {
                                // decimal.Parse and DateTime.Parse use the current culture, so the
                                // accepted input format depends on the machine settings.
                                _object = decimal.Parse((String)value);
                            }
                            else if (_type == PrimitiveTypes.DATETIME)
                            {
                                _object = DateTime.Parse((String)value);
                            }
                            else if (_type == PrimitiveTypes.INT)
                            {
                                _object = Int32.Parse((String)value);
                            }
                            else
                            {
                                // Any type other than MONEY, DATETIME or INT keeps the raw string.
                                _object = (String)value;
                            }
                        }
                        else
                        {
                            _object = value;
                        }
                        if (ValueChanged != null)
                        {
                            ValueChanged(this, EventArgs.Empty);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Parse failures surface as ArgumentException naming the target type. The
                    // listener exceptions raised from ValueChanged are wrapped the same way.
                    throw new ArgumentException("Cannot set value, it is not assignable to " + _type.ToString(), ex);
                }
            }
        }
        /// <summary>
        /// there is no UI for this control
        /// </summary>
        /// <returns></returns>
        protected override Control getValueControl()
        {
            // This renderer has no control, so callers must not ask for one.
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Copy the given value to the Value member without changing the underlying object
        /// </summary>
        public override object CopyValue
        {
            // Stores the value as given, with no type conversion and no change notification.
            set { _object = value; }
        }
        /// <summary>
        /// Copy the given value to the Value member appropriately
        /// </summary>
        /// <param name="value">the new value</param>
        /// <param name="notifyChanges">should changes be notified</param>
        public override void SetValue(object value, bool notifyChanges)
        {
        }
        public override event System.EventHandler ValueChanged;

    }
}
