/*
 * Provides the abstract base for data-driven form field renderers: a UserControl that holds a
 * caption label, a value control supplied by a subclass, and warning, error, information and audit
 * icons. Initialise reads a Hashtable of string settings to style the label and the value control,
 * record the label, mandatory and read-only formulas, and create a rule engine. A container then
 * calls SetLocations to lay out the parts, either in a one-row standard layout or in a stacked
 * detailed layout. RunValidation runs the rule engine against the current Value on the UI thread
 * and shows error or warning icons carrying the resulting messages. Subclasses supply the value
 * control, the value itself and its change event, and hooks for sibling changes, loading and the
 * information icon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Forms;
using CMSForms = CMS.Ui.Forms;

using CMSResources = CMS.Ui.Forms.Resources;

namespace CMS.Ui.DataDriven.Render
{
	/// <summary>
	/// Summary description for ADefaultRenderer.
	/// </summary>
	public abstract class ADefaultRenderer : UserControl, IRenderer
	{
	    /// <summary>
	    /// Caches the three status images in static fields, so every renderer instance shares one
	    /// Image per kind. Each image is loaded from the resource manager on its first request.
	    /// </summary>
	    private class ImageCache
	    {
            private static System.Drawing.Image warn = null;	        
	        public static System.Drawing.Image Warn(System.ComponentModel.ComponentResourceManager resources)
            {
                // A lookup that returns null leaves the field null, so the next call tries the
                // resource lookup again.
                if (warn == null)
                {
                    warn = resources.GetObject("warningImage.Image") as System.Drawing.Image;
                }
                return warn;
            }

            private static System.Drawing.Image error = null;
            public static System.Drawing.Image Error(System.ComponentModel.ComponentResourceManager resources)
            {
                if (error == null)
                {
                    error = resources.GetObject("errorImage.Image") as System.Drawing.Image;
                }
                return error;
            }

            private static System.Drawing.Image info = null;
            public static System.Drawing.Image Info(System.ComponentModel.ComponentResourceManager resources)
            {
                if (info == null)
                {
                    info = resources.GetObject("informationImage.Image") as System.Drawing.Image;
                }
                return info;
            }
        }

        /// <summary>
        /// Signature for resize notifications, carrying the renderer control and the size it asks
        /// for.
        /// </summary>
        public delegate void ResizeRendererHandler(Control renderer, Size size);

        /// <summary>
        /// In SetStandardLocations, a label at or below this height keeps the configured
        /// labelAlignment; a taller, wrapped label is switched to a top alignment.
        /// </summary>
        public const int MINIMUM_LABEL_HEIGHT = 18;

		/// <summary>
		/// These are instance fields, read from configuration once for each renderer. Initialise
		/// can replace HEIGHT_SEPERATION for a single renderer through the "heightmargin" setting.
		/// </summary>
		public int LABEL_CONTROL_SPACING = CMSConfigurationSettings.GetConfigInt("cms.ddform.label.control.space", 14);
		public int HEIGHT_SEPERATION = CMSConfigurationSettings.GetConfigInt("cms.ddform.height.seperation", 2);

		public static int MAX_WIDTH = 5000;
		/// <summary>
		/// Static and public, so a change made anywhere affects every renderer.
		/// </summary>
		public static int MAX_HEIGHT = CMSConfigurationSettings.GetConfigInt("cms.renderer.max.height", 500);

	    protected Size currentSize = new Size(0, 0);

		public static int LEFT_RIGHT_MARGIN_WIDTH = CMSConfigurationSettings.GetConfigInt("cms.ddform.left.right.margin.width", 8);
		public static int ROW_COLUMN_WIDTH = CMSConfigurationSettings.GetConfigInt("cms.ddform.row.column.width", 8);
		public static int DEFAULT_LABEL_WIDTH = CMSConfigurationSettings.GetConfigInt("cms.ddform.label.width", 130);

		/// <summary>
		/// Static initialisers run in textual order, so this uses the already-configured side
		/// margin. With the default of 8, the total horizontal margin is 16.
		/// </summary>
		public static int MARGIN_WIDTH_SIZE = LEFT_RIGHT_MARGIN_WIDTH * 2;

		/// <summary>
		/// The keys below are the setting names that Initialise looks up in its config Hashtable.
		/// The values stored under them are expected to be strings.
		/// </summary>
		public static readonly string DATEFORMAT = "dateformat";
		public static readonly string FORMAT = "format";

		public static readonly string CONFIG_SESSION_KEY = "config.session.key";
		public static readonly string INFO_ATTRIBUTE_MODEL = "info.attributemodel";
		public static readonly string INFO_OBJECT = "info.object";

		public static readonly string INSTANCE = "Instance";
		public static readonly string CATEGORY = "Category";

		public static readonly string AUTOPOPULATE = "autopopulate";

		public static readonly string LABEL_BOLD = "label.bold";
		public static readonly string LABEL_FORECOLOR = "label.forecolor";
		public static readonly string LABEL_BACKCOLOR = "label.backcolor";
		public static readonly string LABEL_TEXTALIGN = "label.textalign";
		public static readonly string LABEL_TITLE = "label.title";
		public static readonly string LABEL_FORMULA = "label.formula";
		public static readonly string MANDATORY_FORMULA = "mandatory.formula";
		public static readonly string READONLY_FORMULA = "readonly.formula";
		public static readonly string LABEL_FONT = "label.font";
		public static readonly string LABEL_FONT_SIZE = "label.font.size";
		public static readonly string LABEL_SHOW = "label.show";
		public static readonly string LABEL_UNDERLINE = "label.underline";
		public static readonly string LABEL_WIDTH = "label.width";

		public static readonly string LAYOUT = "layout";

		public static readonly string BOLD = "bold";
		public static readonly string FORECOLOR = "forecolor";
		public static readonly string BACKCOLOR = "backcolor";
		public static readonly string FONT = "font";
		public static readonly string FONT_SIZE = "font.size";
		public static readonly string HEIGHTMARGIN = "heightmargin";
		public static readonly string WIDTHMARGIN = "widthmargin";
		public static readonly string READONLY = "readonly";
		public static readonly string HEIGHT = "height";
		public static readonly string WIDTH = "width";
		public static readonly string ALIGNMENT = "alignment";
		public static readonly string TABSTOP = "tabstop";
		public static readonly string UNDERLINE = "underline";
		public static readonly string EDIT_ROLE = "editrole";
		public static readonly string CREATE_ROLE = "createrole";
        public static readonly string CREATE_OR_EDIT_ROLE = "createoreditrole";

		/// <summary>
		/// Maps a set of setting keys to fixed string values. Boolean entries use bool.FalseString
		/// and bool.TrueString, so they compare equal to the case-insensitive "True"/"False" checks
		/// in Initialise.
		/// </summary>
		public static readonly Dictionary<string, string> COMMON_ATTRIBUTE_OVERRIDES = new Dictionary<string, string>() {
			{ READONLY, bool.FalseString },
			{ "nullable", bool.FalseString },
			{ "checked", bool.TrueString },
			{ HEIGHTMARGIN, "2" },
			{ EDIT_ROLE, string.Empty },
			{ CREATE_ROLE, string.Empty },
            { CREATE_OR_EDIT_ROLE, string.Empty }
		};

		protected CMS.Business.DataDriven.IDataDrivenInfo info = null;
		protected IDataDrivenAttributeModel attributeModel = null;
		protected IRuleEngine ruleEngine = null;
		protected int controlWidth = 0;
		protected bool labelDisplay = true;
		protected ContentAlignment alignment = ContentAlignment.TopLeft;
		protected ContentAlignment labelAlignment = ContentAlignment.TopLeft;
		protected bool visibility = true;
		protected ToolTip _toolTip = null;
		protected ToolTip errorToolTip = null;
        protected ToolTip warningToolTip = null;
		protected string labelFormula = string.Empty;
		protected string mandatoryFormula = string.Empty;
		protected string readOnlyFormula = string.Empty;

		/// <summary>
		/// Not read or written by the base class; derived renderers may use it.
		/// </summary>
		protected bool notifyingChanges = true;

		/// <summary>
		/// Starts at the configured label width. The LabelWidth setter can only raise it, and the
		/// "label.width" setting replaces it.
		/// </summary>
		protected int defaultLabelWidth = ADefaultRenderer.DEFAULT_LABEL_WIDTH;

		[field: NonSerialized]
		public event ResizeRendererHandler ResizeRenderer = null;

		/// <summary>
		/// Layout guard. Once a layout pass succeeds, later SetLocations calls do nothing until
		/// LocationSet is reset to false.
		/// </summary>
		protected bool set = false;

		protected Guid configSessionKey = Guid.Empty;

		public Guid ConfigSessionKey {
			get { return configSessionKey; }
		}

		public IRuleEngine RuleEngine {
			get { return ruleEngine; }
		}

		/// <summary>
		/// True selects the one-row layout. Initialise sets it from the "layout" setting and from
		/// the global layout configuration flags.
		/// </summary>
		protected bool standardLayout = true;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Created up front but added to Controls only by the detailed layout, and only when a
		/// description row is needed.
		/// </summary>
		protected System.Windows.Forms.Label ddDescription = new System.Windows.Forms.Label();

		public ADefaultRenderer ()
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();

            // Enum.Parse needs an exact ContentAlignment member name, so a misconfigured value
            // throws here while the renderer is being constructed.
            this.labelAlignment = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), CMSConfigurationSettings.GetConfigString("cms.ddform.label.alignment", "MiddleRight"));
        }

		#region Implementation IEventNotifier

		public virtual void RegisterForChanges() {}
		public virtual void UnregisterFromChanges() {}

		#endregion

		#region Implementation IRenderer

		/// <summary>
		/// The standard initialiser, that will set up any
		/// visual attributes if they've been set in the
		/// supplied data.
		///
		/// These may be overridden by a more specific renderer,
		/// if so then merely call this, before changing any settings
		/// that you want to override.
		/// </summary>
		/// <param name="config">A hashtable containing, any render data</param>
		/// <returns>true if the renderer has configured itself from the supplied definitions</returns>
		public virtual bool Initialise(Hashtable config)
        {
			// Accepts either a boxed Guid or any value whose ToString() is Guid text. Guid.Parse
			// throws when the text is not a Guid.
			if (config.ContainsKey(CONFIG_SESSION_KEY)) {
				if (config[CONFIG_SESSION_KEY] is Guid) {
					configSessionKey = (Guid)config[CONFIG_SESSION_KEY];
				}
				else {
					configSessionKey = Guid.Parse(config[CONFIG_SESSION_KEY].ToString());
				}
			}

			// Only "detailed", compared case-insensitively, selects the detailed layout. Any other
			// value under this key keeps the standard layout.
			if (config.ContainsKey(ADefaultRenderer.LAYOUT)) {
				standardLayout = string.Compare("detailed", (string)config[ADefaultRenderer.LAYOUT], true) != 0;
			}

			// The global flags override the per-field setting. The standard flag is checked last,
			// so it wins when both flags are true.
			if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.layout.detailed", false)) {
				this.standardLayout = false;
			}
			if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.layout.standard", false)) {
				this.standardLayout = true;
			}

			// The model can be supplied either wrapped in an attribute or directly. Any other type
			// yields null through the as-cast.
			if (config.ContainsKey (INFO_ATTRIBUTE_MODEL)) {
				if (config[INFO_ATTRIBUTE_MODEL] is IDataDrivenAttribute) {
					attributeModel = (config[INFO_ATTRIBUTE_MODEL] as IDataDrivenAttribute).Model;
				}
				else {
					attributeModel = config[INFO_ATTRIBUTE_MODEL] as IDataDrivenAttributeModel;
				}
			}
			if (config.ContainsKey (INFO_OBJECT)) info = config[INFO_OBJECT] as IDataDrivenInfo;

			if (attributeModel != null && info != null) {
				// The audit icon appears only for an object that has been saved, meaning its ID is
				// not INVALID_ID, and whose model enables the "audit" attribute.
				auditImage.Visible = info.ID != InfoBase.INVALID_ID && attributeModel.Attributes.GetBoolean("audit", false);
			}

			// With mnemonics off, an '&' in a label is drawn literally instead of underlining the
			// next character.
			ddLabel.UseMnemonic = false;

			bool bold = false;
			// The (string) casts throw InvalidCastException when a non-string value is stored
			// under a key. Matching against "True" ignores case.
			if (config.ContainsKey(LABEL_BOLD) && !string.IsNullOrEmpty((string) config[LABEL_BOLD])) {
				bold = string.Compare(bool.TrueString, (string) config[LABEL_BOLD], true) == 0;
			}

			bool underline = false;
			if (config.ContainsKey(LABEL_UNDERLINE) && !string.IsNullOrEmpty((string) config[LABEL_UNDERLINE])) {
				underline = string.Compare(bool.TrueString, (string) config[LABEL_UNDERLINE], true) == 0;
			}

			// new Font(font, style) replaces the whole style, so bold or underline here drops any
			// other style the label font had.
			if (bold && underline) {
				ddLabel.Font = new Font(ddLabel.Font, FontStyle.Bold|FontStyle.Underline);
			}
			else if (bold) {
				ddLabel.Font = new Font(ddLabel.Font, FontStyle.Bold);
			}
			else if (underline) {
				ddLabel.Font = new Font(ddLabel.Font, FontStyle.Underline);
			}

			if (config.ContainsKey(LABEL_FORECOLOR) && !string.IsNullOrEmpty((string) config[LABEL_FORECOLOR])) {
				ddLabel.ForeColor = ToColor((string)config[LABEL_FORECOLOR]);
			}
			if (config.ContainsKey(LABEL_BACKCOLOR) && !string.IsNullOrEmpty((string) config[LABEL_BACKCOLOR])) {
				ddLabel.BackColor = ToColor((string)config[LABEL_BACKCOLOR]);
			}

			// Case-sensitive member names only; an unknown name throws and aborts Initialise.
			if (config.ContainsKey(LABEL_TEXTALIGN) && !string.IsNullOrEmpty((string) config[LABEL_TEXTALIGN])) {
				labelAlignment = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), (string) config[LABEL_TEXTALIGN]);
			}
			// Applied even when no per-field alignment is given, so the alignment configured in
			// the constructor reaches the label.
			ddLabel.TextAlign = labelAlignment;

			if (config.ContainsKey(LABEL_TITLE) && !string.IsNullOrEmpty((string) config[LABEL_TITLE])) {
				// The Label setter reads labelOverride when it runs. Initialise must therefore run
				// before Label is assigned for the override to appear in the caption.
				labelOverride = (string) config[LABEL_TITLE];
			}

			if (config.ContainsKey(LABEL_FORMULA) && !string.IsNullOrEmpty((string) config[LABEL_FORMULA])) {
                labelFormula = (string)config[LABEL_FORMULA];
			}

			if (config.ContainsKey(LABEL_WIDTH) && !string.IsNullOrEmpty((string) config[LABEL_WIDTH])) {
				// When the text does not parse, TryParse writes 0 into defaultLabelWidth.
				int.TryParse(config[LABEL_WIDTH] as string, out defaultLabelWidth);
			}

			if (config.ContainsKey(MANDATORY_FORMULA) && !string.IsNullOrEmpty((string) config[MANDATORY_FORMULA])) {
                mandatoryFormula = (string)config[MANDATORY_FORMULA];
			}

			if (config.ContainsKey(READONLY_FORMULA) && !string.IsNullOrEmpty((string) config[READONLY_FORMULA])) {
                readOnlyFormula = (string)config[READONLY_FORMULA];
			}

			if (config.ContainsKey(LABEL_FONT_SIZE) && !string.IsNullOrEmpty((string) config[LABEL_FONT_SIZE])) {
				try {
                // The size is converted through decimal to float, and any conversion or Font
                // failure leaves the font unchanged. Size is applied before family, so the family
                // change at the next block keeps the new size.
                ddLabel.Font = new Font(ddLabel.Font.FontFamily, (float)Convert.ToDecimal(config[LABEL_FONT_SIZE]), ddLabel.Font.Style);
				}
				catch (Exception) {
					// .. just ignore it.
				}
			}
			if (config.ContainsKey(LABEL_FONT) && !string.IsNullOrEmpty((string) config[LABEL_FONT])) {
				try {
					ddLabel.Font = new Font(config[LABEL_FONT] as string, ddLabel.Font.Size, ddLabel.Font.Style);
				}
				catch (Exception) {
					// .. just ignore it.
				}
			}

			if (config.ContainsKey(LABEL_SHOW) && !string.IsNullOrEmpty((string) config[LABEL_SHOW])) {
				try {
					this.labelDisplay = string.Compare(bool.TrueString, (string) config[LABEL_SHOW], true) == 0;
					ddLabel.Visible = labelDisplay;
				}
				catch (Exception) {
					// .. just ignore it.
				}
			}

			if (config.ContainsKey(TABSTOP) && !string.IsNullOrEmpty((string) config[TABSTOP])) {
				try {
					// Wrapped in try, so a renderer whose getValueControl returns null simply
					// skips this setting.
					getValueControl().TabStop = string.Compare(bool.TrueString, (string) config[TABSTOP], true) == 0;
				}
				catch (Exception) {
					// .. just ignore it.
				}
			}
			// The settings below apply to the value control. A renderer without one returns here
			// and never gets a rule engine, which makes RunValidation a no-op for it.
			Control ctrl = getValueControl();
			if (ctrl == null) 
				return true;


			// The label's bold and underline flags are reused here for the value control's own
			// settings.
			bold = false;
			if (config.ContainsKey(BOLD) && !string.IsNullOrEmpty((string) config[BOLD])) {
				bold = string.Compare(bool.TrueString, (string) config[BOLD], true) == 0;
			}

			underline = false;
			if (config.ContainsKey(UNDERLINE) && !string.IsNullOrEmpty((string) config[UNDERLINE])) {
				underline = string.Compare(bool.TrueString, (string) config[UNDERLINE], true) == 0;
			}

			if (bold && underline) {
				ctrl.Font = new Font(ctrl.Font, FontStyle.Bold|FontStyle.Underline);
			}
			else if (bold) {
				ctrl.Font = new Font(ctrl.Font, FontStyle.Bold);
			}
			else if (underline) {
				ctrl.Font = new Font(ctrl.Font, FontStyle.Underline);
			}

			if (config.ContainsKey(READONLY) && !string.IsNullOrEmpty((string) config[READONLY])) {
				// The control stays enabled only when the value is "False", ignoring case. Any
				// other non-empty text, such as "yes", disables it.
				ctrl.Enabled = string.Compare(bool.FalseString, (string) config[READONLY], true) == 0;
			}

				if (config.ContainsKey(FORECOLOR) && !string.IsNullOrEmpty((string) config[FORECOLOR])) {
					ctrl.ForeColor = ToColor((string)config[FORECOLOR]);
				}
				if (config.ContainsKey(BACKCOLOR) && !string.IsNullOrEmpty((string) config[BACKCOLOR])) {
					ctrl.BackColor = ToColor((string)config[BACKCOLOR]);
				}

				if (config.ContainsKey(HEIGHTMARGIN) && !string.IsNullOrEmpty((string) config[HEIGHTMARGIN])) {
					// Overrides the separation for this instance only. Both layout methods read it
					// as hmargin.
					HEIGHT_SEPERATION = Convert.ToInt32(config[HEIGHTMARGIN]);
				}

				if (config.ContainsKey(HEIGHT) && !string.IsNullOrEmpty((string) config[HEIGHT])) {
					// Only the height changes; the current width is kept.
					this.Size = new Size(this.Width, Convert.ToInt32(config[HEIGHT]));
				}

				if (config.ContainsKey(WIDTH) && !string.IsNullOrEmpty((string) config[WIDTH])) {
				}

				// "left", "right" and "middle" (case-insensitive) map to middle alignments, and
				// anything else falls back to MiddleLeft. SetStandardLocations uses this field to
				// place the value control.
				if (config.ContainsKey(ALIGNMENT) && !string.IsNullOrEmpty((string) config[ALIGNMENT])) {
					string a = config[ALIGNMENT].ToString();
					if (string.Compare(a, "left", true) == 0) {
						this.alignment = ContentAlignment.MiddleLeft;
					}
					else if (string.Compare(a, "right", true) == 0) {
						this.alignment = ContentAlignment.MiddleRight;
					}
					else if (string.Compare(a, "middle", true) == 0) {
						this.alignment = ContentAlignment.MiddleCenter;
					}
					else {
						this.alignment = ContentAlignment.MiddleLeft;
					}
				}

				if (config.ContainsKey(FONT_SIZE) && !string.IsNullOrEmpty((string) config[FONT_SIZE])) {
					try {
					ctrl.Font = new Font(ctrl.Font.FontFamily, (float)Convert.ToDecimal(config[FONT_SIZE]), ddLabel.Font.Style);
					}
					catch (Exception) {
						// .. just ignore it.
					}
				}
				if (config.ContainsKey(FONT) && !string.IsNullOrEmpty((string) config[FONT])) {
					try {
						ctrl.Font = new Font(config[FONT] as string, ctrl.Font.Size, ctrl.Font.Style);
					}
					catch (Exception) {
						// .. just ignore it.
					}
				}

				// The engine is created once. A later Initialise keeps the existing one.
				// BasicRuleEngine is the fallback when the model names no rule class or GetRule
				// returns null.
				if (attributeModel != null) {
					if (ruleEngine == null) {
						if (attributeModel.RuleClass == null || string.IsNullOrEmpty(attributeModel.RuleClass.ClassName)) {
							ruleEngine = new BasicRuleEngine();
						}
						else {
							IRuleEngine r = attributeModel.RuleClass.GetRule();
							ruleEngine = r != null? r: new BasicRuleEngine();
						}
					}
				}

			return true;
		}

		public IDataDrivenInfo Info {
			get { return info; }
			set { info = value; }
		}

		public IDataDrivenAttributeModel Attribute {
			get { return attributeModel; }
		}

		/// <summary>
		/// Should be overridden, by renderers that wish to
		/// know whether they (or their value control) currently
		/// have input focus.
		///
		/// This could be used to validate current user input so
		/// far, without loosing the focus etc.
		/// </summary>
		public virtual bool HasUserFocus {
			get {
				Control c = this.getValueControl();
				// ContainsFocus is also true when a child of the value control has focus, which
				// covers composite controls.
				return c != null? c.ContainsFocus: false;
			}
		}

		/// <summary>
		/// Callers reset this to false to allow another layout pass.
		/// </summary>
		public bool LocationSet {
			get { return this.set; }
			set { this.set = value; }
		}

		protected System.Windows.Forms.Label ddLabel;

		protected PictureBox warningImage;
		protected PictureBox errorImage;
		protected PictureBox informationImage;
		protected PictureBox auditImage;

		/// <summary>
		/// This is the caption's text alignment. It is distinct from the alignment field, which
		/// places the value control.
		/// </summary>
		public virtual ContentAlignment Alignment {
			get { return ddLabel.TextAlign; }
			set { ddLabel.TextAlign = value; }
		}

		public virtual int LabelWidth {
			get { return ddLabel.Size.Width; }
			// Can only grow the stored width. With a default of 130, setting 100 keeps 130 and
			// setting 160 stores 160. The getter returns the label's actual current width instead.
			set {
				if (value > defaultLabelWidth) {
					defaultLabelWidth = value;
				}
			}
		}

		public string LabelOverride {
			// Returns the non-empty title set through "label.title", otherwise the plain Label.
			get { return string.IsNullOrEmpty(labelOverride) ? this.Label : labelOverride; }
		}

		protected string labelOverride = null;

		protected string label = string.Empty;

		public virtual string Label {
			get { return label; }
			set {
				// The renderer's Name follows the label. The suffix comes from configuration and
				// defaults to ":" in standard layout and nothing in detailed layout, so "Name"
				// becomes "Name:". A blank label gets no suffix.
				this.Name = this.label = value;
				string label = labelOverride == null? this.label: labelOverride;
				ddLabel.Text = string.Format("{0}{1}", label, string.IsNullOrWhiteSpace(label) ? label : CMSConfigurationSettings.GetConfigString("cms.ddform.label.suffix", standardLayout ? ":": string.Empty));
			}
		}

		public virtual string Description {
			get {
				// Returns empty until the setter has created the tooltip.
				if (_toolTip == null)
                {
                    return string.Empty;
                }
				return _toolTip.ToolTipTitle;
			}
			// Appends the model's non-empty replacement token keys to the text. For example, "Ref"
			// with tokens a and b becomes "Ref\nReplacements: a, b", and a single token uses
			// "Replacement". When both the value and the token list are empty, no tooltip is
			// created or changed.
			set {
				StringBuilder tokens = new StringBuilder();
				int t = 0;
				if (attributeModel != null) {
					foreach (string token in attributeModel.Replacements.Keys) {
						if (!string.IsNullOrEmpty(token)) {
							if (tokens.Length != 0) tokens.Append(", ");
							tokens.Append(token);
							t++;
						}
					}
				}
				string v = value;
				if (t != 0) {
					v = string.Format("{0}{1}Replacement{2}: {3}", v, !string.IsNullOrEmpty(value) ? "\n" : string.Empty, t == 1? string.Empty: "s", tokens);
				}
				if (string.IsNullOrEmpty(v)) {
					return;
				}
				if (_toolTip == null) _toolTip = new ToolTip();
				_toolTip.SetToolTip(this.ddLabel, v);
			}
		}

		public virtual bool DisplayOnly {
			get { return this.displayOnly; }
			// Toggling display-only mode also shows or hides the caption label.
			set { this.displayOnly = value; this.ddLabel.Visible = value; }
		}

		protected bool displayOnly = false;

		public virtual bool Mandatory {
			get { return this.mandatory; }
			set { this.mandatory = value; }
		}

		protected bool mandatory = false;

		public virtual object MaxValue {
			// The base ignores range limits; renderers that support them override these setters.
			set {}
		}

		public virtual object MinValue {
			set {}
		}

		public virtual Control ValueControl {
			get { return getValueControl(); }
		}

		public string LabelFormula {
			get { return labelFormula; }
		}

		public string MandatoryFormula {
			get { return mandatoryFormula; }
		}

		public string ReadOnlyFormula {
			get { return readOnlyFormula; }
		}

		public virtual bool Visibility {
			get { return visibility; }
			set {
                // Validation runs only on an actual change, so assigning the current value again
                // does nothing.
                bool notify = !(visibility == value);

                visibility = value;
				
				if (notify)
                {
                    RunValidation();
                }
			}
		}

		/// <summary>
		/// Handler to receive notifications of changes to sibling
		/// attributes on the same object. The implementing renderer
		/// should make use of this to ensure the latest sibling
		/// formulas feature correctly.
		/// </summary>
		[Serializable]
		public class DataDrivenSiblingAttributeChangedHandler
		{
			/// <summary>
			/// Not serialized, so a deserialized handler holds a null renderer and ignores
			/// notifications.
			/// </summary>
			[NonSerialized]
            private ADefaultRenderer renderer = null;
			public DataDrivenSiblingAttributeChangedHandler (ADefaultRenderer renderer)
			{
				this.renderer = renderer;
			}
			protected delegate void ThreadSafeInvoke(object data);
			/// <summary>
			/// Packs renderer, changed attribute and old value into one array and hands it to the
			/// renderer's hook. Invoke blocks until the UI thread has run the hook. Wrapping args
			/// in another array makes the delegate receive the whole array as its single argument.
			/// Exceptions are logged, not rethrown, so the code raising the change carries on.
			/// </summary>
			public void OnDataDrivenSiblingAttributeChanged(DataDrivenAttribute changedAttribute, object oldValue)
            {
                if (renderer == null || renderer.IsDisposed) 
					return;
                	
				try {
					object[] args = new object[] { this.renderer, changedAttribute, oldValue};
					if (this.renderer.InvokeRequired) {
						// Repost the call onto the main thread ...
						renderer.Invoke(new ThreadSafeInvoke(renderer.OnDataDrivenSiblingAttributeChanged), new object[] { args });
					}
					else {		
						renderer.OnDataDrivenSiblingAttributeChanged(args);
					}
				}
				catch (Exception e) {
					CMSLogger.Logger.Error(e);
				}
			}
		}

		/// <summary>
		/// Override, such that a derived renderer, can hook the
		/// sibling attribute changed request.
		/// </summary>
		/// <param name="data"></param>
		protected virtual void OnDataDrivenSiblingAttributeChanged(object data)
        {

		}

		/// <summary>
		/// Gets whether event process should be suspended.
		/// </summary>
		/// <remarks>
		/// <para>The renderer can set this property temporarily to true if it
		/// determines that it wouldn't be ready for processing events
		/// yet. Setting it temporarily to false will cause a call to
		/// ProcessSuspendedEvents().
		/// The best place to set this is within the Initialise method
		/// as well as wherever there is external interference with
		/// the rendering process such as from other renderers.
		/// </para>
		/// </remarks>
		public bool SuspendEvents {
			// The accessors only read and write the backing field. Any effect of the flag is left
			// to derived renderers.
			get {
				return this.suspendEvents;
			}
			set {
				this.suspendEvents = value;
			}
		}

		protected bool suspendEvents = false;

		/// <summary>
		/// Empty hooks that derived renderers override for loading and flushing pending events.
		/// </summary>
		public virtual void OnLoad() {}

		public virtual void FlushEvents() {
		}

		#endregion

		#region Util

		public virtual void SetLocations(int width)
        {
			// Uniform labels default to true when the configuration key is absent.
			SetLocations(width, CMSConfigurationSettings.GetConfigBoolean("cms.form.uniform.labels", true));
		}

		public virtual void SetLocations(int width, bool uniformLabels)
        {
			// Detailed layout needs the detailed mode, a visible label and a renderer that is not
			// a visualisation renderer; every other case takes the standard path. The set guard is
			// checked here for the detailed path, while the standard path checks it itself.
			if (!this.standardLayout && this.labelDisplay && !(this is IVisualisationRenderer)) { // All classic impl. can use standardLayout.
				if (set) return;
				this.SetLocationsDetailed(width, uniformLabels);
				return;
			}

			this.SetStandardLocations(width, uniformLabels);
		}

		/// <summary>
		/// Stacks caption, optional description and value control vertically. Each part is as wide
		/// as the renderer minus margins. The renderer's height becomes the y of the control plus
		/// the control's height.
		/// </summary>
		protected void SetLocationsDetailed(int width, bool uniformLabels)
        {
			if (ddLabel == null && this.controlWidth == 0) return;
			// Returns before setting the guard when there is no parent or the renderer has zero
			// size, so a later call can retry.
			if (width <= 0 || this.Parent == null || this.Width == 0 || this.Height == 0) return;
			this.set = true;
			int hmargin = this.HEIGHT_SEPERATION;
			int height = this.Height;
			this.ddLabel.Location = new Point(LEFT_RIGHT_MARGIN_WIDTH, hmargin);
			// Example with width 300 and 8-pixel margins: the label wraps within 284 pixels, and
			// at height 16 with hmargin 2 the control starts at y = 2 + 16 + 2 = 20.
			int labelWidth = width - ADefaultRenderer.MARGIN_WIDTH_SIZE;
			ddLabel.MinimumSize = new Size(1, 16);
			ddLabel.MaximumSize = new Size(labelWidth, 500);
			ddLabel.AutoSize = true;

			ddLabel.TextAlign = ContentAlignment.MiddleLeft;
			ddLabel.Font = new Font(ddLabel.Font, FontStyle.Bold);
			int y = ddLabel.Location.Y + ddLabel.Height + hmargin;

			// A description row is used when the model's description is not blank. It is also used
			// when the description is blank and the label text trims to empty.
			if (attributeModel != null && ((!string.IsNullOrWhiteSpace(attributeModel.Description) || string.Compare((attributeModel.Description ?? string.Empty).Trim(), ddLabel.Text.Trim(), true) == 0))) {
				// Added only once, so repeated layouts do not duplicate the control.
				if (!this.Controls.Contains(ddDescription)) {
					this.Controls.Add(ddDescription);
				}
				ddDescription.Location = new Point(LEFT_RIGHT_MARGIN_WIDTH, ddLabel.Location.Y + ddLabel.Height + hmargin);
				labelWidth = width - ADefaultRenderer.MARGIN_WIDTH_SIZE;
				ddDescription.MinimumSize = new Size(1, 16);
				ddDescription.MaximumSize = new Size(labelWidth, 500);
				ddDescription.AutoSize = true;

				ddDescription.TextAlign = ContentAlignment.MiddleLeft;
				ddDescription.Text = attributeModel.Description;
				y = ddDescription.Location.Y + ddDescription.Height + hmargin;
			}

            Control c = getValueControl();
			// This path needs a non-null value control, since its height is read directly.
			int ch = c.Height;
			this.Size = new Size(width, y + ch);
			// For width 300 the control is 300 - 16 + 6 = 290 wide, and its four-way anchor makes
			// it stretch with the renderer.
			c.Size = new Size(width - ADefaultRenderer.MARGIN_WIDTH_SIZE + 6, ch);
			c.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
			c.Location = new Point(LEFT_RIGHT_MARGIN_WIDTH, y);

			// The status icons share one spot just right of the caption's current width.
			this.errorImage.Location = this.auditImage.Location = this.warningImage.Location = this.informationImage.Location =
				new Point(this.ddLabel.Location.X + this.ddLabel.Width + 2, this.ddLabel.Location.Y);
		}

		public virtual void SetStandardLocations(int width, bool uniformLabels)
        {
			// Returns without any change once a layout pass has succeeded.
			if (set) {
				return;
			}
			if (ddLabel == null && this.controlWidth == 0) {
				return;
			}
			// Returns before setting the guard when there is no parent or the renderer has zero
			// size, so a later call can retry.
			if (width <= 0 || this.Parent == null || this.Width == 0 || this.Height == 0) {
				return;
			}

			this.set = true;
			int hmargin = this.HEIGHT_SEPERATION;


			// hackish way to ensure width is fine on first pass.
			this.Size = new Size(width, this.Height + hmargin);

			Control ctrl = this.getValueControl();
            this.ddLabel.Location = new Point(LEFT_RIGHT_MARGIN_WIDTH, 2);
			// With defaults of 130 and 14, the label is fixed at 116 pixels wide, or 8 when
			// hidden. AutoSize is switched on briefly to measure the wrapped height and then off
			// to lock that height.
			int ddLabelWidth = defaultLabelWidth - LABEL_CONTROL_SPACING;
			ddLabel.MinimumSize = new Size(ddLabelWidth, 16);
			ddLabel.MaximumSize = new Size(ddLabelWidth, 500);
			ddLabel.AutoSize = true;
			int l = ddLabel.Height;
			ddLabel.AutoSize = false;
			ddLabel.Size = new Size(!labelDisplay? 8: ddLabelWidth, l);

			// A single-line label keeps labelAlignment. A wrapped label moves to the top:
			// MiddleLeft becomes TopLeft, and any other alignment becomes TopRight.
			ddLabel.TextAlign = ddLabel.Height <= MINIMUM_LABEL_HEIGHT? labelAlignment: ddLabel.TextAlign == ContentAlignment.MiddleLeft? ContentAlignment.TopLeft: ContentAlignment.TopRight;

			// The row height is the taller of control and label, plus hmargin. The control's
			// height is set back to that taller value.
			int height = ctrl.Height > ddLabel.Height? ctrl.Height: ddLabel.Height;
			height += hmargin;

			int remainder = width;
			Size rs = new Size(remainder - (ctrl.Location.X + ADefaultRenderer.MARGIN_WIDTH_SIZE), height + hmargin);

			//
			// By selecting the most suitable width of the Value control, we attempt, where we
			// try to honor the RenderableAttribute determined width, vs any given width.
			//
			width = this.controlWidth > 0? this.controlWidth : width - (ddLabel.Width + ADefaultRenderer.ROW_COLUMN_WIDTH + ADefaultRenderer.MARGIN_WIDTH_SIZE);

			ctrl.Size = new Size(width, height - hmargin);

			ctrl.Anchor = AnchorStyles.None;

			int rem = 0;

			// Places the control by the configured alignment. Left alignment puts it at x = label
			// width + 8 + 14, which is 138 for a 116-pixel label. Right alignment puts it at the
			// renderer width minus 14, 16 and the control width.
			switch (this.alignment) {
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight: {
					ctrl.Location = new Point(this.Size.Width - LABEL_CONTROL_SPACING - ADefaultRenderer.MARGIN_WIDTH_SIZE - width, ddLabel.Location.Y);
					ctrl.Anchor = AnchorStyles.Top|AnchorStyles.Right;
					break;
				}
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter: {
					rem = (this.Size.Width - LABEL_CONTROL_SPACING - ddLabel.Location.X - ddLabel.Width - ADefaultRenderer.ROW_COLUMN_WIDTH - ADefaultRenderer.MARGIN_WIDTH_SIZE);

					ctrl.Location = new Point(ddLabel.Width + ADefaultRenderer.ROW_COLUMN_WIDTH + (rem / 2) - width / 2, ddLabel.Location.Y);
					ctrl.Anchor = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
					break;
				}
				case ContentAlignment.TopLeft:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.BottomLeft:
				default: {
					ctrl.Location = new Point(ddLabel.Width + ADefaultRenderer.ROW_COLUMN_WIDTH + LABEL_CONTROL_SPACING, ddLabel.Location.Y);
					ctrl.Anchor = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
					break;
				}
			}

			// The icons sit 1 pixel left of the control and keep the warning icon's current Y.
			this.errorImage.Location = this.auditImage.Location = this.warningImage.Location = this.informationImage.Location =
				new Point(ctrl.Location.X - warningImage.Width - 1, warningImage.Location.Y);
		}

		#endregion

		#region Events

		/// <summary>
		/// Loads the audits for this object and attribute and shows them in a modal dialog. Nothing
		/// is shown when there are none. The finally block restores the cursor on the early return
		/// and on exceptions.
		/// </summary>
		private void OnShowAudit(object sender, EventArgs e) {
			try {
				Cursor.Current = Cursors.WaitCursor;
				List<IDataDrivenAttributeAudit> audits = EntityUtil.Instance.Session.GetAudits(this.info.ModelId, this.attributeModel.Name, this.info.ID);
				if (audits == null || audits.Count == 0) {
					return;
				}
				else {
					DataDrivenAttributeAuditForm f = new DataDrivenAttributeAuditForm();
					f.Model = info.Model;
					f.Attribute = this.attributeModel;
					f.Audits = audits;
					f.StartPosition = FormStartPosition.CenterParent;
					f.Revert += new EventHandler(OnRevertClicked);
					f.ShowDialog();
				}
			}
			finally {
				Cursor.Current = Cursors.Default;
			}
		}

		private void OnRevertClicked(object sender, EventArgs e) {
			// The event's sender object is passed as the new value, with change notification on.
			SetValue(sender, true);
		}

		#endregion

		#region Implementation

		/// <summary>
		/// This is the method that sub / derived renderers should implement
		/// to return the control used for inputting/viewing input - this is
		/// usually a TextBox or similar user friendly control, but maybe something
		/// as simple as a yes/no radiobutton or even a readonly type label.
		/// </summary>
		/// <returns></returns>
		protected abstract Control getValueControl();

		public abstract event EventHandler ValueChanged;

		public abstract object Value {
			get;
			set;
		}

		public abstract void SetValue(object value, bool notifyChanges);

		public abstract object CopyValue {
			set;
		}

		#endregion

		/// <summary>
		/// Runs validation on the UI thread. Invoke blocks the calling thread until it finishes.
		/// </summary>
		public void RunValidation() {
            if (InvokeRequired) {
                Invoke(new ThreadSafeInvoke(_RunValidation), new object[] { this });
            }
            else {
                _RunValidation (this);
            }
		}

		protected delegate void ThreadSafeInvoke(object data);

		private void _RunValidation (object data) {
            // Does nothing before Initialise has created a rule engine.
            if (ruleEngine == null) return;
			// Validates a fresh attribute built from the model and the info, holding the
			// renderer's current Value. The mandatory flag is passed so the engine can reject
			// empty values.
			DataDrivenAttribute attr = new DataDrivenAttribute(attributeModel, info);
			attr.Value = this.Value;

			ArrayList messages = new ArrayList();
			bool allow = ruleEngine.Run(info, attr, mandatory, messages);

			StringBuilder message = new StringBuilder();
			foreach (string s in messages) {
				message.AppendLine(s);
			}
			// Removes the line break left by the last AppendLine.
			string msg = message.ToString().TrimEnd(new char[] { '\n', '\r' });

			// A rejection shows the error icon. An accepted value with messages shows the warning
			// icon instead. Both tooltips receive the same text, but only the one matching the
			// visible icon is active.
			errorImage.Visible = !allow;
			if (this.errorToolTip == null) {
				this.errorToolTip = new ToolTip();
			}
			this.errorToolTip.SetToolTip(errorImage, msg);
			errorToolTip.Active = !allow;

			warningImage.Visible = allow && messages.Count != 0;
			if (this.warningToolTip == null) {
				this.warningToolTip = new ToolTip();
			}
			this.warningToolTip.SetToolTip(warningImage, msg);
            warningToolTip.Active =       allow && messages.Count != 0;

			// Derived renderers refresh the information icon here after each validation.
			UpdateInformationIcon();
		}

		protected virtual void UpdateInformationIcon() {
		}

		public static string RemoveMnemonic(string value) {
			// Doubles an ampersand only when a space follows it, so "A & B" becomes "A && B" while
			// "A&B" is unchanged. The regex uses the configured timeout.
			return new Regex("& ", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Replace(value, "&& ");
		}

		protected Color ToColor (string color) {
			try {
				// Text starting with "#" is read as HTML hex; other text is treated as a color
				// name. Any exception, including one from null or malformed hex, yields Black.
				return color.StartsWith("#") ? ColorTranslator.FromHtml(color) : Color.FromName(color);
			}
			catch (Exception) {
				return Color.Black;
			}
		}

		#region Util

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Disposes the designer component container. Child controls are disposed by the
				// base UserControl.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Builds the four 14x14 status icons, all hidden at first. The warning, error and
		/// information images come from the shared static cache. Clicking the audit icon opens the
		/// audit dialog.
		/// </summary>
		private void InitializeComponent()
        {
            this.warningImage = new System.Windows.Forms.PictureBox();
            this.errorImage = new System.Windows.Forms.PictureBox();
            this.informationImage = new System.Windows.Forms.PictureBox();
            this.auditImage = new System.Windows.Forms.PictureBox();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADefaultRenderer));
            ((System.ComponentModel.ISupportInitialize)(this.warningImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.auditImage)).BeginInit();
            this.SuspendLayout();
            // 
            // warningImage
            // 
            this.warningImage.BackColor = System.Drawing.Color.Transparent;
            this.warningImage.Image = ImageCache.Warn(resources);
            this.warningImage.Location = new System.Drawing.Point(0, 5);
            this.warningImage.Name = "warningImage";
            this.warningImage.Size = new System.Drawing.Size(14, 14);
            this.warningImage.TabIndex = 0;
            this.warningImage.TabStop = false;
            this.warningImage.Visible = false;
            // 
            // errorImage
            // 
            this.errorImage.BackColor = System.Drawing.Color.Transparent;
            this.errorImage.Image = ImageCache.Error(resources);
            this.errorImage.Location = new System.Drawing.Point(20, 2);
            this.errorImage.Name = "errorImage";
            this.errorImage.Size = new System.Drawing.Size(14, 14);
            this.errorImage.TabIndex = 1;
            this.errorImage.TabStop = false;
            this.errorImage.Visible = false;
            // 
            // informationImage
            // 
            this.informationImage.BackColor = System.Drawing.Color.Transparent;
            this.informationImage.Image = ImageCache.Info(resources);
            this.informationImage.Location = new System.Drawing.Point(40, 2);
            this.informationImage.Name = "informationImage";
            this.informationImage.Size = new System.Drawing.Size(14, 14);
            this.informationImage.TabIndex = 2;
            this.informationImage.TabStop = false;
            this.informationImage.Visible = false;
            // 
            // auditImage
            // 
            this.auditImage.BackColor = System.Drawing.Color.Transparent;
            this.auditImage.Image = CMSResources.Resources.audit;
            this.auditImage.Location = new System.Drawing.Point(0, 6);
            this.auditImage.Name = "auditImage";
            this.auditImage.Size = new System.Drawing.Size(14, 14);
            this.auditImage.TabIndex = 0;
            this.auditImage.TabStop = false;
            this.auditImage.Visible = false;
            this.auditImage.Click += new EventHandler(OnShowAudit);
            // 
            // ADefaultRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.errorImage);
            this.Controls.Add(this.warningImage);
            this.Controls.Add(this.informationImage);
            this.Controls.Add(this.auditImage);
            this.Name = "ADefaultRenderer";
            this.Size = new System.Drawing.Size(344, 184);
            ((System.ComponentModel.ISupportInitialize)(this.warningImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.informationImage)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
