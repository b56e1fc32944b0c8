/*
 * Holds one shared palette of fill-and-border color pairs that calendar code can list, look up or
 * pick from at random. The constructor fills a sorted dictionary keyed by each pair's fill color
 * as an ARGB integer. ColorsList and RandomColor read that dictionary, and Color(int) looks a key
 * up there, falling back to RandomColor when the key is absent. The palette is built once, when
 * the static instance is created, and none of the members shown add to it or remove from it later.
 */
namespace CMS.Diary.Calendar.Shared
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Class that holds a list of colors the user can select from.
    /// </summary>
    public class CalendarColors
    {
        /// <summary>
        /// Initializes the colors list.
        /// </summary>
        private static CalendarColors instance = new CalendarColors();

        /// <summary>
        /// Holds colors.
        /// </summary>
        private SortedDictionary<int, ColorItem> colors = new SortedDictionary<int, ColorItem>();

        /// <summary>
        /// Random number generator.
        /// </summary>
        private Random random = new Random();

        /// <summary>
        /// Gets the instance of the class.
        /// </summary>
        public static CalendarColors Instance
        {
            get
            {
                // The instance is created by the static field initializer, so the whole palette is
                // built the first time the type is used. A failing Add in the constructor would
                // therefore surface as a type initialization error rather than at this getter.
                return instance;
            }
        }

        /// <summary>
        /// Gets the colors in a list format.
        /// </summary>
        public List<ColorItem> ColorsList
        {
            // Builds a new list on every call, in ascending key order, so reordering or shrinking
            // it leaves the palette untouched. The ColorItem objects themselves are shared, so
            // changing one changes the palette entry but not its key.
            get { return colors.Values.ToList(); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarColors"/> class.
        /// Initializes a list of colors that the user can select from.
        /// </summary>
        public CalendarColors()
        {
            // Each line builds the same pair twice, once to compute the key and once to store it.
            // Color.FromArgb with three components sets alpha to 255, so every key is a negative
            // int. SortedDictionary.Add throws on a repeated key, so two entries must never share
            // a fill color. Because all keys share that alpha, int order follows RGB order: (54,
            // 64, 173) gives 0xFF3640AD and sorts first, ahead of (217, 102, 102) at 0xFFD96666.
            colors.Add(new ColorItem(217, 102, 102, 204, 51, 51).Color.ToArgb(), new ColorItem(217, 102, 102, 204, 51, 51));
            colors.Add(new ColorItem(230, 115, 153, 221, 68, 119).Color.ToArgb(), new ColorItem(230, 115, 153, 221, 68, 119));
            colors.Add(new ColorItem(179, 115, 179, 153, 68, 153).Color.ToArgb(), new ColorItem(179, 115, 179, 153, 68, 153));
            colors.Add(new ColorItem(140, 102, 217, 102, 51, 204).Color.ToArgb(), new ColorItem(140, 102, 217, 102, 51, 204));
            colors.Add(new ColorItem(102, 140, 179, 51, 102, 153).Color.ToArgb(), new ColorItem(102, 140, 179, 51, 102, 153));
            colors.Add(new ColorItem(102, 140, 217, 51, 102, 204).Color.ToArgb(), new ColorItem(102, 140, 217, 51, 102, 204));
            colors.Add(new ColorItem(89, 191, 179, 34, 170, 153).Color.ToArgb(), new ColorItem(89, 191, 179, 34, 170, 153));
            colors.Add(new ColorItem(101, 173, 137, 50, 146, 98).Color.ToArgb(), new ColorItem(101, 173, 137, 50, 146, 98));
            colors.Add(new ColorItem(76, 176, 82, 16, 150, 24).Color.ToArgb(), new ColorItem(76, 176, 82, 16, 150, 24));
            colors.Add(new ColorItem(140, 191, 64, 102, 170, 0).Color.ToArgb(), new ColorItem(140, 191, 64, 102, 170, 0));
            colors.Add(new ColorItem(191, 191, 77, 170, 170, 17).Color.ToArgb(), new ColorItem(191, 191, 77, 170, 170, 17));
            colors.Add(new ColorItem(224, 194, 64, 214, 174, 0).Color.ToArgb(), new ColorItem(224, 194, 64, 214, 174, 0));
            colors.Add(new ColorItem(242, 166, 64, 238, 136, 0).Color.ToArgb(), new ColorItem(242, 166, 64, 238, 136, 0));
            colors.Add(new ColorItem(230, 128, 77, 221, 85, 17).Color.ToArgb(), new ColorItem(230, 128, 77, 221, 85, 17));
            colors.Add(new ColorItem(190, 148, 148, 168, 112, 112).Color.ToArgb(), new ColorItem(190, 148, 148, 168, 112, 112));
            colors.Add(new ColorItem(169, 149, 169, 140, 109, 140).Color.ToArgb(), new ColorItem(169, 149, 169, 140, 109, 140));
            colors.Add(new ColorItem(137, 151, 165, 98, 116, 135).Color.ToArgb(), new ColorItem(137, 151, 165, 98, 116, 135));
            colors.Add(new ColorItem(148, 162, 190, 112, 131, 168).Color.ToArgb(), new ColorItem(148, 162, 190, 112, 131, 168));
            colors.Add(new ColorItem(133, 170, 165, 92, 141, 135).Color.ToArgb(), new ColorItem(133, 170, 165, 92, 141, 135));
            colors.Add(new ColorItem(167, 167, 125, 137, 137, 81).Color.ToArgb(), new ColorItem(167, 167, 125, 137, 137, 81));
            colors.Add(new ColorItem(196, 168, 131, 176, 139, 89).Color.ToArgb(), new ColorItem(196, 168, 131, 176, 139, 89));
            colors.Add(new ColorItem(199, 86, 30, 159, 53, 1).Color.ToArgb(), new ColorItem(199, 86, 30, 159, 53, 1));
            colors.Add(new ColorItem(181, 81, 93, 138, 45, 56).Color.ToArgb(), new ColorItem(181, 81, 93, 138, 45, 56));
            colors.Add(new ColorItem(194, 68, 171, 150, 33, 129).Color.ToArgb(), new ColorItem(194, 68, 171, 150, 33, 129));
            colors.Add(new ColorItem(96, 63, 153, 64, 33, 117).Color.ToArgb(), new ColorItem(96, 63, 153, 64, 33, 117));
            colors.Add(new ColorItem(83, 108, 166, 48, 72, 126).Color.ToArgb(), new ColorItem(83, 108, 166, 48, 72, 126));
            colors.Add(new ColorItem(54, 64, 173, 24, 33, 134).Color.ToArgb(), new ColorItem(54, 64, 173, 24, 33, 134));
            colors.Add(new ColorItem(60, 153, 91, 31, 117, 60).Color.ToArgb(), new ColorItem(60, 153, 91, 31, 117, 60));
            colors.Add(new ColorItem(92, 166, 50, 61, 130, 21).Color.ToArgb(), new ColorItem(92, 166, 50, 61, 130, 21));
            colors.Add(new ColorItem(126, 194, 37, 90, 154, 37).Color.ToArgb(), new ColorItem(126, 194, 37, 90, 154, 37));
            colors.Add(new ColorItem(167, 184, 40, 129, 145, 11).Color.ToArgb(), new ColorItem(167, 184, 40, 129, 145, 11));
            colors.Add(new ColorItem(207, 153, 17, 157, 112, 0).Color.ToArgb(), new ColorItem(207, 153, 17, 157, 112, 0));
            colors.Add(new ColorItem(212, 127, 30, 170, 90, 0).Color.ToArgb(), new ColorItem(212, 127, 30, 170, 90, 0));
            colors.Add(new ColorItem(181, 100, 20, 141, 69, 0).Color.ToArgb(), new ColorItem(181, 100, 20, 141, 69, 0));
            colors.Add(new ColorItem(145, 77, 20, 116, 53, 0).Color.ToArgb(), new ColorItem(145, 77, 20, 116, 53, 0));
            colors.Add(new ColorItem(171, 38, 113, 135, 11, 80).Color.ToArgb(), new ColorItem(171, 38, 113, 135, 11, 80));
            colors.Add(new ColorItem(150, 67, 165, 112, 35, 127).Color.ToArgb(), new ColorItem(150, 67, 165, 112, 35, 127));
            colors.Add(new ColorItem(69, 133, 163, 37, 97, 125).Color.ToArgb(), new ColorItem(69, 133, 163, 37, 97, 125));
            colors.Add(new ColorItem(115, 115, 115, 81, 81, 81).Color.ToArgb(), new ColorItem(115, 115, 115, 81, 81, 81));
            colors.Add(new ColorItem(65, 165, 135, 34, 127, 99).Color.ToArgb(), new ColorItem(65, 165, 135, 34, 127, 99));
            colors.Add(new ColorItem(209, 188, 54, 165, 145, 20).Color.ToArgb(), new ColorItem(209, 188, 54, 165, 145, 20));
            colors.Add(new ColorItem(173, 45, 45, 135, 17, 17).Color.ToArgb(), new ColorItem(173, 45, 45, 135, 17, 17));
        }

        /// <summary>
        /// Method that generates a random ColorItem.
        /// </summary>
        /// <value>The random ColorItem.</value>
        public ColorItem RandomColor
        {
            get
            {
                // Takes a fresh copy of the values so that an index into it picks a palette entry.
                var list = ColorsList;
                // Random.Next(n) returns a value from 0 to n - 1, which always falls inside the
                // list copied just above.
                return list[random.Next(colors.Count)];
            }
        }

        /// <summary>
        /// Looks for a Color object.
        /// </summary>
        /// <param name="color">Hexcode for a color.</param>
        /// <returns>Returns a ColorItem.</returns>
        public ColorItem Color(int color)
        {
            // The key must carry alpha 255 to match an entry. A plain RGB value such as 0xD96666,
            // or 0, is never a key, and each such call may return a different random pair.
            return colors.ContainsKey(color) ? colors[color] : this.RandomColor;
        }
    }
}
