// Stand-in for DevExpress (DevExpress.Utils): the image settings of buttons and labels.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public class ImageOptions
    {
        Image image;
        int imageIndex = -1;
        object images;
        Svg.SvgImage svgImage;
        Size svgImageSize;

        public event EventHandler Changed;
        protected void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

        public Image Image { get { return image; } set { image = value; OnChanged(); } }
        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; OnChanged(); } }
        public object Images { get { return images; } set { images = value; OnChanged(); } }
        public object ImageList { get { return images; } set { Images = value; } }
        public Svg.SvgImage SvgImage { get { return svgImage; } set { svgImage = value; OnChanged(); } }
        public Size SvgImageSize { get { return svgImageSize; } set { svgImageSize = value; OnChanged(); } }

        /// <summary>The image to show: Image, else the ImageIndex-th image of an ImageList.</summary>
        internal Image GetImage()
        {
            if (image != null) return image;
            var list = images as System.Windows.Forms.ImageList;
            return list != null && imageIndex >= 0 && imageIndex < list.Images.Count ? list.Images[imageIndex] : null;
        }
    }
}

namespace DevExpress.Utils.Svg
{
    /// <summary>A vector image read from resources; shown as nothing here (no SVG renderer).</summary>
    [Serializable]
    public class SvgImage
    {
        public SvgImage() { }
        public SvgImage(System.IO.Stream stream) { }
        public double Width { get; set; }
        public double Height { get; set; }
    }
}
