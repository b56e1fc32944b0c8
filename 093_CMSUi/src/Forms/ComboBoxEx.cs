/*
 * An owner-drawn combo box. For each ComboBoxExItem it draws the item's image from ImageList,
 * followed by its text. Other item types fail the cast and fall back to plain ToString text
 * through the catch block.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CMS.Ui.Forms
{
    public class ComboBoxEx : ComboBox
    {
        #region Properties

        private ImageList imageList;
        public ImageList ImageList
        {
            set
            {
                imageList = value;
            }
            get
            {
                return imageList;
            }
        }
        #endregion

        // Constructor
        public ComboBoxEx()
        {
            // OwnerDrawFixed makes the control raise OnDrawItem for every item, with a fixed item
            // height.
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        // Draw the item
        protected override void OnDrawItem(DrawItemEventArgs ea)
        {
            // Draw the background
            ea.DrawBackground();
            ea.DrawFocusRectangle();

            ComboBoxExItem item;
            // The icon size is empty when no image list is set.
            Size iconSize = imageList != null ? imageList.ImageSize : Size.Empty;
            // Draw the icon
            Rectangle drawRect = ea.Bounds;

            try
            {
                // The cast throws for items that are not ComboBoxExItem. Items[-1] throws when
                // there is no current item, for example in the edit area. Both cases reach the
                // catch block.
                item = (ComboBoxExItem)Items[ea.Index];
                if (item.ImageIndex != -1 && imageList != null)
                {
                    // The text is shifted right by the image width so it starts after the icon.
                    imageList.Draw(ea.Graphics, drawRect.Left, drawRect.Top, item.ImageIndex);
                    ea.Graphics.DrawString(item.Text, ea.Font, new SolidBrush(ea.ForeColor), drawRect.Left + iconSize.Width, drawRect.Top);
                }
                else
                {
                    ea.Graphics.DrawString(item.Text, ea.Font, new SolidBrush(ea.ForeColor), drawRect.Left, drawRect.Top);
                }
            }
            catch
            {
                // not a proper string, then draw string gets a bit weird
                if (ea.Index != -1)
                {
                    ea.Graphics.DrawString(Items[ea.Index].ToString(), ea.Font, new SolidBrush(ea.ForeColor), drawRect.Left, drawRect.Top);
                }
                else
                {
                    // An index of -1 means there is no item, so the control's own Text is drawn.
                    ea.Graphics.DrawString(Text, ea.Font, new SolidBrush(ea.ForeColor), drawRect.Left, drawRect.Top);
                }
            }

            // The base call raises the DrawItem event after this drawing.
            base.OnDrawItem(ea);
        }
 

    }

    /// <summary>
    /// Holds the text, image index and tag of a combo item. An ImageIndex of -1 means ComboBoxEx
    /// draws no image.
    /// </summary>
    internal class ComboBoxExItem
    {
        #region Properties

        private string _text;
        private int _imageIndex;
        private object _tag = null;

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                this._text = value;
            }
        }
        public int ImageIndex
        {
            get
            {
                return _imageIndex;
            }
            set
            {
                _imageIndex = value;
            }
        }
        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }
        #endregion

        // constructors
        public ComboBoxExItem() : this(String.Empty)
        {
        }

        /// <summary>
        /// An item created from text alone gets image index -1, so it is drawn without an image.
        /// </summary>
        public ComboBoxExItem(string text)
            : this(text, -1)
        {
        }

        public ComboBoxExItem(string text, int imageIndex)
        {
            this._text = text;
            this._imageIndex = imageIndex;
        }

        public ComboBoxExItem(string text, int imageIndex, object tag)
        {
            this._text = text;
            this._imageIndex = imageIndex;
            this._tag = tag;
        }

        // return the Text property value when Combo asks for the String
        // representation of this object
        public override string ToString()
        {
            // Returning the text gives the fallback drawing and the combo box's displayed text the
            // same value.
            return _text;
        }
    }
}
