/*
 * Parses colon-separated configuration strings into page layout and crop values in floating-point
 * units. Each constructor reads only the odd positions (1, 3, 5, and so on) as numbers and ignores
 * the even positions. When the field count is wrong, it logs an error and keeps the field
 * defaults. BriefCropConfiguration additionally reports whether any cropping applies.
 */
using System;
using CMS.Business.Util;

namespace CMS.Business.Brief
{
    public class BriefLayoutConfiguration
    {
        /// <summary>
        /// These defaults remain when the string does not have exactly 12 fields.
        /// </summary>
        private float left = 30;
        private float width = 520;
        private float top1 = 100;
        private float topN = 40;
        private float height1 = 600;
        private float heightN = 700;

        public BriefLayoutConfiguration(string config)
        {
            // A null config throws here. Convert.ToSingle uses the current culture and throws on
            // non-numeric text, and that exception leaves the constructor.
            string[] layoutConfig = config.Split(':');
            if (layoutConfig.Length == 12)
            {
                // For "t1:100:tn:40:l:30:h1:600:hn:700:w:520", this sets top1 to 100, topN to 40,
                // left to 30, height1 to 600, heightN to 700 and width to 520.
                top1 = Convert.ToSingle(layoutConfig[1]);
                topN = Convert.ToSingle(layoutConfig[3]);
                left = Convert.ToSingle(layoutConfig[5]);
                height1 = Convert.ToSingle(layoutConfig[7]);
                heightN = Convert.ToSingle(layoutConfig[9]);
                width = Convert.ToSingle(layoutConfig[11]);
            }
            else
            {
                CMSLogger.Logger.Error("Invalid Brief Layout Configuration, using defaults");
            }
        }

        public float Top1
        {
            get { return top1; }
        }

        public float TopN
        {
            get { return topN; }
        }

        public float Left
        {
            get { return left; }
        }

        public float Height1
        {
            get { return height1; }
        }

        public float HeightN
        {
            get { return heightN; }
        }

        public float Width
        {
            get { return width; }
        }
    }

    public class BriefCropConfiguration
    {
        private float top = 0;
        private float bottom = 0;
        private float left = 0;
        private float right = 0;

        public BriefCropConfiguration(string config)
        {
            string[] layoutConfig = config.Split(':');
            // Requires exactly 8 fields, read as top, bottom, left and right at positions 1, 3, 5
            // and 7.
            if (layoutConfig.Length == 8)
            {
                top = Convert.ToSingle(layoutConfig[1]);
                bottom = Convert.ToSingle(layoutConfig[3]);
                left = Convert.ToSingle(layoutConfig[5]);
                right = Convert.ToSingle(layoutConfig[7]);
            }
            else
            {
                CMSLogger.Logger.Error("Invalid Brief Crop Configuration, using defaults");
            }
        }

        public float Top
        {
            get { return top; }
        }

        public float Bottom
        {
            get { return bottom; }
        }

        public float Left
        {
            get { return left; }
        }

        public float Right
        {
            get { return right; }
        }

        public bool Crop
        {
            // Tests the sum of the four values, so top 5 and bottom -5 add to 0 and report no
            // crop.
            get { return (top + bottom + left + right != 0); }
        }
    }
}
