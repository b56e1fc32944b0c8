/*
 * Defines the abstract base for buttons stacked in an OutlookBar. Each button holds its caption,
 * icon, enabled flag and tag, takes its size from the owning bar, and paints itself with gradients
 * chosen from that bar's colours. Subclasses supply the form panel and the option panel through
 * the two factory methods. Once those panels are assigned to FormPanel and OptionPanel, they
 * receive each notification passed to OnEvent. The bar is shared state: the Text and Image setters
 * call its Invalidate, and PaintButton reads its font and colours, so parent must not be null when
 * these run.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using CMS.Business.Notification;
using CMS.Diary.Ui;

namespace CMS.Ui.Forms
{
    public abstract class OutlookBarButton : IDiaryButton
    {
        #region Fields
        protected OutlookBar parent;
        protected string text;
        protected int height;
        private bool enabled = true;
        protected Image image = null;
        protected Object tag = null;
        private OutlookBarOptionPanel optionPanel = null;
        private IOutlookBarPanel outlookBarPanel = null;
        protected OutlookBarFormPanel formPanel = null;
        /// <summary>
        /// The notification class and type are only stored for callers; nothing in this class reads
        /// them.
        /// </summary>
        private NotificationClass notifyClass = NotificationClass.DIARY;
        private NotificationType notifyType = 0;
        #endregion
        #region Methods

        /// <summary>
        /// Without an owner the button creates its own OutlookBar, so parent is never null after
        /// construction and the Invalidate calls in the setters can run.
        /// </summary>
        public OutlookBarButton()
        {
            this.parent = new OutlookBar();
            this.text = String.Empty;
        }
        public OutlookBarButton(OutlookBar parent)
        {
            this.parent = parent;
            this.text = String.Empty;
        }
        internal OutlookBar Parent
        {
            get { return this.parent; }
            set { this.parent = value; }
        }
        [
        Description("The text that will be displayed on the button"),
        Category("Appearance"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        ]
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
                // Invalidating the bar repaints it with the new caption. Enabled does not do this,
                // so a change there shows only on the next repaint.
                this.parent.Invalidate();
            }
        }

        [
        Description("The image that will be displayed on the button"),
        Category("Data"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        ]
        public Image Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
                this.parent.Invalidate();
            }
        }
        [
        Description("Indicates wether the button is enabled"),
        Category("Behavior"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        ]
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                this.enabled = value;
            }
        }
        [
        Description("User-defined data to be associated with the button"),
        Category("Appearance"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        ]
        public Object Tag
        {
            get
            {
                return this.tag;
            }
            set
            {
                this.tag = value;
            }
        }
        public int Height
        {
            get
            {
                // Falls back to 10 pixels only when parent has been set to null through the Parent
                // property.
                return this.parent == null ? 10 : this.parent.ButtonHeight;
            }
        }
        public int Width
        {
            get
            {
                // The button is two pixels narrower than the bar, so a 200-pixel bar gives
                // 198-pixel buttons.
                return this.parent == null ? 60 : this.parent.Width - 2;
            }
        }

        public abstract OutlookBarOptionPanel CreateOptionsPanel();
        public OutlookBarOptionPanel OptionPanel
        {
            get
            {
                return optionPanel;
            }
            set
            {
                this.optionPanel = value;
            }
        }

        public IOutlookBarPanel OutlookBarPanel
        {
            get
            {
                return outlookBarPanel;
            }
            set
            { outlookBarPanel = value; }
        }
        public abstract OutlookBarFormPanel CreateFormPanel();
        public OutlookBarFormPanel FormPanel
        {
            get
            {
                return this.formPanel;
            }
            set
            {
                this.formPanel = value;
            }
        }

        public NotificationClass NotifyClass
        {
            get
            {
                return this.notifyClass;
            }
            set
            {
                this.notifyClass = value;
            }
        }
        public NotificationType NotifyType
        {
            get
            {
                return this.notifyType;
            }
            set
            {
                this.notifyType = value;
            }
        }
        /// <summary>
        /// Notifications go to the form panel first, then to the option panel; a panel that was
        /// never assigned is skipped.
        /// </summary>
        public virtual void OnEvent(Business.Notification.ObjectEventArgs e)
        {
            if (FormPanel != null)
                FormPanel.OnEvent(e);
            if (OptionPanel != null)
                OptionPanel.OnEvent(e);
        }
        /// <summary>
        /// Paints one button row at offset y. The caller passes the selection and hover state, so
        /// nothing is remembered between paints.
        /// </summary>
        public void PaintButton(Graphics graphics, int x, int y, bool IsSelected, bool IsHovering)
        {
            Brush brush;
            // The brush's gradient spans this rectangle, which starts at x 0, while the fill below
            // starts at x.
            Rectangle rectangle = new Rectangle(0, y, this.Width, this.Height);
            // A disabled button always gets the normal gradient, whatever IsSelected and
            // IsHovering say.
            if (enabled == true)
            {
                // An angle of 90 gives a vertical gradient. A selected button under the mouse runs
                // the selected colours dark to light, the reverse of a selected button that is not
                // hovered.
                if (IsSelected)
                    if (IsHovering)
                        brush = new LinearGradientBrush(rectangle, parent.GradientButtonSelectedDark, parent.GradientButtonSelectedLight, 90);
                    else
                        brush = new LinearGradientBrush(rectangle, parent.GradientButtonSelectedLight, parent.GradientButtonSelectedDark, 90);
                else if (IsHovering)
                    brush = new LinearGradientBrush(rectangle, parent.GradientButtonHoverLight, parent.GradientButtonHoverDark, 90);
                else
                    brush = new LinearGradientBrush(rectangle, parent.GradientButtonNormalLight, parent.GradientButtonNormalDark, 90);
            }
            else
                brush = new LinearGradientBrush(rectangle, parent.GradientButtonNormalLight, parent.GradientButtonNormalDark, 90);

            graphics.FillRectangle(brush, x, y, this.Width, this.Height);

            // A new brush is created on every paint, so it is disposed here to release its GDI
            // resources.
            brush.Dispose();

            // The caption sits at the fixed x 36 and is centred vertically. With Height 30 and a
            // font height of 14, it is drawn at y + (15 - 7) = y + 8.
            if (text.Length > 0)
                graphics.DrawString(this.Text, parent.Font, Brushes.Black, 36, y + (this.Height / 2 - parent.Font.Height / 2));

            if (image != null)
            {
                // The image is centred on x 18 and on the row's middle. A 16x16 image in a
                // 30-pixel row lands at x 10, y + 7.
                graphics.DrawImage(image, 18 - image.Width / 2, y + this.Height / 2 - image.Height / 2, image.Width, image.Height);
            }

        }
        #endregion
    }
}
