using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace CMS.Ui.Forms
{
    public class CMSBarButton
    {
        /// <summary>
        /// The parent CMSBar.
        /// </summary>
        protected CMSBar parent;

        /// <summary>
        /// Gets or sets whether the button is enabled.
        /// </summary>
        [Description("Indicates wether the button is enabled")]
        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Enabled
        {
            get 
            { 
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        private bool enabled = true;


        protected string text;

        protected int height;


        /// <summary>
        /// Gets or sets the image (if any) that will be displayed on the button.
        /// </summary>
        [Description("The image that will be displayed on the button")]
        [Category("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Image Image
        {
            get 
            { 
                return image;
            }
            set
            {
                image = value;
                // Setting Image or Text redraws the parent bar, so parent must not be null here.
                parent.Invalidate();
            }
        }

        protected Image image = null;


        /// <summary>
        /// Extra user-defined information for the button.
        /// </summary>
        [Description("User-defined data to be associated with the button")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object Tag
        {
            get 
            { 
                return tag;
            }
            set
            {
                tag = value;
            }
        }

        protected object tag = null;


        /// <summary>
        /// Initializes a new instance of the CMSBarButton class.
        /// </summary>
        public CMSBarButton()
        {
            // The parameterless constructor gives the button its own new CMSBar, so Height and
            // Width come from that bar until Parent is assigned.
            parent = new CMSBar();
            text = "";
        }
        
        private CMSPanel uiControl = null;
        private CMSBarPanel cmsBarPanel = null;

        /// <summary>
        /// Initializes a new instance of the CMSBarButton class.
        /// </summary>
        /// <param name="parent">The parent control for the button to belong to.</param>
        public CMSBarButton(CMSBar parent)
        {
            this.parent = parent;
            text = "";
        }

        internal CMSBar Parent
        {
            get{return parent;}
            set{parent=value;}
        }

        /// <summary>
        /// The text that will be displayed on the button
        /// </summary>
        [Description("The text that will be displayed on the button")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Text 
        {
            get{return text;}
            set
            {
                text=value;
                parent.Invalidate();
            }
        }

        /// <summary>
        /// The height of the button
        /// </summary>
        public int Height
        {
            // Height and Width fall back to 30 and 60 when parent is null. The Width from a parent
            // is its width minus 2, e.g. a 200-pixel bar gives 198-pixel buttons.
            get{return parent==null ? 30 : parent.ButtonHeight;}
        }

        /// <summary>
        /// The width of the button
        /// </summary>
        public int Width
        {
            get{return parent==null ? 60 : parent.Width - 2;}
        }

        /// <summary>
        /// Associated UI control for the button.
        /// </summary>
        public CMS.Ui.Forms.CMSPanel UiControl
        {
            get { return uiControl; }
            set { uiControl = value; }
        }

        /// <summary>
        /// Associated form for the button.
        /// </summary>
        public CMS.Ui.Forms.CMSBarPanel CMSBarPanel
        {
            get { return cmsBarPanel; }
            set { cmsBarPanel = value; }
        }

        public void PaintButton(Graphics graphics,int x,int y,bool IsSelected,bool IsHovering) 
        {
            Brush backgroundBrush;
            // The gradient rectangle always starts at x 0, while the fill below starts at x, so
            // the gradient does not shift with x.
            Rectangle rectButton = new Rectangle(0,y,Width,Height);

            if(enabled)
            {
                // A selected button reverses its dark and light order when hovered. A disabled
                // button uses the normal colours and ignores both flags.
                if(IsSelected)
                    if(IsHovering)
                        backgroundBrush = new LinearGradientBrush(rectButton,parent.GradientButtonSelectedDark,parent.GradientButtonSelectedLight,90);
                    else
                        backgroundBrush = new LinearGradientBrush(rectButton,parent.GradientButtonSelectedLight,parent.GradientButtonSelectedDark,90);
                else
                    if(IsHovering)
                        backgroundBrush = new LinearGradientBrush(rectButton,parent.GradientButtonHoverLight,parent.GradientButtonHoverDark,90);
                    else
                        backgroundBrush = new LinearGradientBrush(rectButton,parent.GradientButtonNormalLight,parent.GradientButtonNormalDark,90);
            }
            else
                backgroundBrush = new LinearGradientBrush(rectButton,parent.GradientButtonNormalLight,parent.GradientButtonNormalDark,90);

            // The brush is created on every paint and is disposed once the fill is done.
            graphics.FillRectangle(backgroundBrush,x,y,Width,Height);
            backgroundBrush.Dispose();	    

            // Text starts at x 36, to the right of the icon column.
            if(text.Length > 0)
                graphics.DrawString(Text,parent.Font,Brushes.Black,36,y+Height/2-parent.Font.Height/2);

            if(image != null)
            {
                // The icon is centred on x 18 and on the button's vertical middle at its natural
                // size. For example, a 16×16 image on a 30-pixel button at y 0 is drawn at (10,
                // 7).
                graphics.DrawImage(image,18-image.Width/2,y+Height/2-image.Height/2,image.Width,image.Height);
            }
        }
    }
}
