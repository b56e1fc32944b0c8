/*
 * Renders a multi-line text attribute in a DevExpress MemoEdit and reports edits to listeners
 * after a delay. Initialise applies optional maximum length, read-only and height settings and
 * subscribes to the editor's TextChanged event. Each text change records the value and restarts a
 * timer. ValueChanged is raised when the timer ticks, when the editor gains or loses focus, or
 * when FlushEvents runs with an edit pending. The changed flag ties these paths together: typing
 * sets it; SetValue, the tick and focus handling clear it; HasUserFocus and FlushEvents check it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.Util;
using CMS.Ui.Forms;

namespace CMS.Ui.DataDriven.Render
{
	/// <summary>
	/// Memo (multi-line text) Type Renderer for DataDriven model attributes.
	/// </summary>
	public class MemoTypeRenderer : ADefaultRenderer
	{
		#region member fields

		/// <summary>
		/// maximum length attribute
		/// </summary>
		private static string LENGTH_ATTR = "maxlength";

        /// <summary>
        /// the memo editor
        /// </summary>
        protected DevExpress.XtraEditors.MemoEdit textBox;

        /// <summary>
        /// For non-read only situations, has the text in the abstract text box been changed since the last ValueChanged event?
        /// </summary>
        private bool changed = false;
        
        /// <summary>
        /// the current attribute value
        /// </summary>
        protected string currentValue = string.Empty;

        /// <summary>
        /// Mirrors the editor's EditValue alongside currentValue and is refreshed on every text
        /// change and by SetValue.
        /// </summary>
        protected object currentEditValue = null;

		/// <summary>
		/// Automated delay before notifying value changed event
		/// </summary>
		private Timer timer = new Timer();
        
        /// <summary>
        /// Read-Only
        /// </summary>
        private bool readOnly = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Ctor/Dtor

        /// <summary>
        /// InitializeComponent must run first because CustomInitializeComponent attaches handlers
        /// to the textBox that it creates.
        /// </summary>
        public MemoTypeRenderer()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Custom Initialization
			CustomInitializeComponent();
        }

		#endregion

        #region IDataDrivenAttributeRenderer methods


        public override event EventHandler ValueChanged;

        public override bool Initialise(Hashtable configAttributes)
        {
            if ( !base.Initialise( configAttributes ) )
                return false;

            // set config attributes
            if (configAttributes != null)
            {
				// maximum length
				string maxLengthAttr = configAttributes[LENGTH_ATTR] as string;
                // A non-numeric value is logged and leaves the editor's current maximum length
                // unchanged.
                if ( maxLengthAttr != null && maxLengthAttr.Length > 0 )
				{
					try
					{
						this.textBox.Properties.MaxLength = Int32.Parse( maxLengthAttr );
					}
                    catch ( System.Exception )
					{
                        Business.Util.CMSLogger.Logger.Error( "Failed to set maxlength attr=" + maxLengthAttr + " on StringTypeRenderer." );
					}
				}

                // Read-only is matched case-insensitively against "True". The editor stays enabled
                // but rejects edits, and the flag is remembered so DisplayOnly cannot clear it.
                if ((configAttributes.ContainsKey(ADefaultRenderer.READONLY)) && String.Compare(configAttributes[ADefaultRenderer.READONLY] as string ,bool.TrueString,true) == 0)
                {
                    readOnly = true;
                    this.textBox.Enabled = true;
                    this.textBox.Properties.ReadOnly = true;
                }

				// height attribute
				if ( configAttributes.ContainsKey(ADefaultRenderer.HEIGHT) && !String.IsNullOrEmpty(Convert.ToString(configAttributes[ADefaultRenderer.HEIGHT]))  )
				{
					try
					{
						// Only the height changes; a value that does not convert to Int32 is
						// ignored and the designer size stays.
						this.Size = new Size( this.Width, Convert.ToInt32( configAttributes[ADefaultRenderer.HEIGHT] ) );
					}
                    catch ( System.Exception )
					{
					}
				}

                //LookAndFeel override
                this.textBox.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
                this.textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
                this.textBox.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

                // Without a configuration this handler is not attached, so edits are neither
                // recorded nor reported.
                this.textBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            }

            return true;
        }

        public override bool HasUserFocus
        {
            get
            {
                // True only while the editor holds focus and has an edit that has not yet been
                // reported.
                return textBox.EditorContainsFocus && changed;
            }
        }

        public override bool DisplayOnly
        {
            get
            {
                return this.displayOnly;
            }
            set
            {
                this.displayOnly = value;

                // ORed with the configured read-only flag, so setting DisplayOnly to false keeps a
                // read-only attribute read-only.
                this.textBox.Properties.ReadOnly = value || this.readOnly;
            }
        }

		#endregion

        #region Property/Value methods

        public override void SetValue( object value, bool notifyChanges )
        {
            // Non-string values, including null, are ignored and the text does not change.
            if ( !(value is string) )
                return;

            // store the current notification flag
            bool oldValue = this.notifyingChanges;
            // The caller's flag is active during the text assignment, so with notifyChanges true
            // the resulting TextChanged starts the delay timer and listeners hear the new value
            // after the delay; the previous flag is restored afterwards.
            this.notifyingChanges = notifyChanges;

            // update UI
            this.textBox.Text = this.currentValue = value.ToString();
            this.currentEditValue = this.textBox.EditValue;

            // set notification flag back to previous value
            this.notifyingChanges = oldValue;

            // Cleared last because the text assignment itself sets changed through OnTextChanged.
            changed = false;
        }

        public override object Value
        {
            get
            {
                return this.currentValue;
            }
            set
            {
                this.SetValue( value, true );
            }
        }

        public override object CopyValue
        {
            set
            {
                // A non-string copy clears the field to an empty string, with notification.
                this.Value = value is string ? value : string.Empty;
            }
        }

        public override object MaxValue
        {
            set
            {
                if ( value == null )
                    return;

                try
                {
                    this.textBox.Properties.MaxLength = Convert.ToInt32( value );
                }
                catch ( System.Exception )
                {
                    // A value that cannot convert to Int32 falls back to a maximum length of 99;
                    // null leaves the setting unchanged.
                    this.textBox.Properties.MaxLength = 99;
                }
            }
        }

        public override object MinValue
        {
            set
            {
            }
        }

		#endregion

        #region validation

        public override void FlushEvents()
		{
			// Fires the pending notification at once instead of waiting for the timer; with no
			// edit pending it does nothing.
			if ( this.timer != null && changed == true )
			{
				this.OnTimerElapsed( this, EventArgs.Empty );
			}
		}

        #endregion

        protected override Control getValueControl()
        {
            return this.textBox;
        }


        #region layout updates

        public override void SetLocations( int width )
        {
            base.SetLocations( width );
        }
        


        #endregion

        #region event handlers methods

		private void OnTextBoxLostFocus( object sender, System.EventArgs e )
		{
            // Reports only edits made since the last notification, and only when notifications are
            // on and the field is editable. The timer is stopped so the next tick does not report
            // the same edit again.
            if( changed && this.notifyingChanges && !this.DisplayOnly && this.ValueChanged != null )
			{
				if ( this.timer != null )
				{
					this.timer.Stop();
                }

                this.ValueChanged( this, e );  
			}
            changed = false;
        }

		private void OnTimerElapsed( object sender, System.EventArgs e )
		{
			try
			{
				if ( this.timer != null )
				{
					// Stopping the timer makes it fire once per burst of typing. The handler fires
					// whatever notifyingChanges and DisplayOnly are, and an exception from a
					// listener is logged rather than propagated.
					this.timer.Stop();
                }
				
                // set egde flag
                changed = false;


                // notify listeners
                if ( ValueChanged != null )
				{
					ValueChanged( this, e );
				}
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

        private void OnFocusChanged(object sender, System.EventArgs e)
        {
            // Also wired to GotFocus, so gaining focus with an unreported edit reports that edit
            // at once.
            OnTextBoxLostFocus( sender, e );
        }

		/// <summary>
		/// Invoked when actively changed. When this event method is called, debouncing is engaged to delay event notifications
		/// so that users can type without having events fired all the time.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTextChanged( object sender, System.EventArgs e )
		{
            changed = true;
            // The stored value follows every keystroke, so Value is current even before the
            // delayed event fires.
            this.currentValue = this.textBox.Text;
            this.currentEditValue = this.textBox.EditValue;
            this.RunValidation();
            
            if ( this.notifyingChanges && !this.DisplayOnly && ValueChanged != null)
            {
				// set up event delay
				this.timer.Stop();
				// Stop then Start restarts the countdown. With the default 1000 ms interval and
				// keys typed 300 ms apart, a single event fires 1000 ms after the last key.
				this.timer.Start();
			}
        }

		/// <summary>
		/// The delay in milliseconds comes from the "cms.ui.renderer.event.delay" setting and
		/// defaults to 1000.
		/// </summary>
		private void CustomInitializeComponent()
		{

            this.textBox.GotFocus += new EventHandler( OnFocusChanged );
            this.textBox.LostFocus += new System.EventHandler(this.OnTextBoxLostFocus);

			this.timer.Interval = CMS.Config.CMSConfigurationSettings.GetConfigInt("cms.ui.renderer.event.delay", 1000);
			this.timer.Tick += new System.EventHandler(this.OnTimerElapsed);
		}
		
        #endregion

        #region Dispose

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					// Disposes the designer components; base.Dispose is called afterwards whether
					// or not disposing is set.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion

        #region Component Designer generated code
        /// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.ddLabel = new System.Windows.Forms.Label();
            this.textBox = new DevExpress.XtraEditors.MemoEdit();
            this.SuspendLayout();
            // 
            // ddLabel
            // 
            this.ddLabel.AutoSize = true;
            this.ddLabel.Location = new System.Drawing.Point(8, 8);
            this.ddLabel.Name = "label";
            this.ddLabel.Size = new System.Drawing.Size(81, 13);
            this.ddLabel.TabIndex = 0;
            this.ddLabel.Text = "Label is a horse";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox
            // 
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox.Location = new System.Drawing.Point(93, 4);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(414, 120);
            this.textBox.TabIndex = 1;
            this.textBox.EditValue = string.Empty;//needs to be set for datalinks
            this.textBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.textBox.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.textBox.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;            
            // 
            // MemoTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.ddLabel);
            this.Name = "MemoTypeRenderer";
            this.Size = new System.Drawing.Size(516, 128);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion 
    }
}
