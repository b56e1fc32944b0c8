namespace CMS.Diary.Calendar.Shared
{
    using System.Drawing;

    /// <summary>
    /// Colors that holds both a border and fill colors.
    /// </summary>
    public class ColorItem
    {
        /// <summary>
        /// Holds the border color.
        /// </summary>
        private Color border = Color.White;

        /// <summary>
        /// Holds the object color.
        /// </summary>
        private Color color = Color.White;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorItem"/> class.
        /// </summary>
        public ColorItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorItem"/> class.
        /// </summary>
        /// <param name="cr">Red color.</param>
        /// <param name="cg">Green color.</param>
        /// <param name="cb">Blue color.</param>
        /// <param name="br">Red border color.</param>
        /// <param name="bg">Green border color.</param>
        /// <param name="bb">Blue border color.</param>
        public ColorItem(int cr, int cg, int cb, int br, int bg, int bb)
            : this(Color.FromArgb(cr, cg, cb), Color.FromArgb(br, bg, bb))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorItem"/> class.
        /// </summary>
        /// <param name="color">Objects color.</param>
        /// <param name="border">Objects border color.</param>
        public ColorItem(Color color, Color border)
        {
            // Both parts default to white when the parameterless constructor is used.
            this.Border = border;
            this.Color = color;
        }

        /// <summary>
        /// Gets or sets the border, the border always has a slightly darker color than the color.
        /// </summary>
        public Color Border
        {
            get
            {
                // The darker-border rule is not enforced here; only the palette data keeps it.
                return this.border;
            }

            set
            {
                this.border = value;
            }
        }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        public Color Color
        {
            get
            {
                return this.color;
            }

            set
            {
                this.color = value;
            }
        }
    }
}
