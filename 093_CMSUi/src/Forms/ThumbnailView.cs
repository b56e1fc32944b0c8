using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// A list view of image thumbnails, one item a page image, its Tag the image's path. The images
    /// are those of FolderName or of ImageFilenames, loaded once CanLoad is set.
    /// </summary>
    public class ThumbnailView : ListView
    {
        private static readonly string[] ImageExtensions = { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff" };

        private string folderName = string.Empty;
        private List<string> imageFilenames;
        private int thumbNailSize = 96;

        public ThumbnailView()
        {
            View = View.LargeIcon;
            LargeImageList = new ImageList { ColorDepth = ColorDepth.Depth24Bit, ImageSize = new Size(thumbNailSize, thumbNailSize) };
        }

        /// <summary>Whether setting FolderName or ImageFilenames loads the images.</summary>
        public bool CanLoad { get; set; }

        public Color ThumbBorderColor { get; set; } = Color.Wheat;

        /// <summary>The width and height of a thumbnail, in pixels (at most 256).</summary>
        public int ThumbNailSize
        {
            get { return thumbNailSize; }
            set
            {
                thumbNailSize = Math.Max(16, Math.Min(256, value));
                LargeImageList.ImageSize = new Size(thumbNailSize, thumbNailSize);
            }
        }

        /// <summary>Shows the images of this folder, in name order.</summary>
        public string FolderName
        {
            get { return folderName; }
            set
            {
                folderName = value ?? string.Empty;
                if (CanLoad && Directory.Exists(folderName))
                {
                    ClearThumbnails();
                    AddItems(Directory.GetFiles(folderName)
                        .Where(f => ImageExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
                        .OrderBy(f => f, StringComparer.OrdinalIgnoreCase)
                        .ToArray());
                }
            }
        }

        /// <summary>Shows these images, in this order.</summary>
        public List<string> ImageFilenames
        {
            get { return imageFilenames; }
            set
            {
                imageFilenames = value;
                if (CanLoad && value != null)
                {
                    ClearThumbnails();
                    AddItems(value.ToArray());
                }
            }
        }

        /// <summary>Adds a thumbnail for each image file.</summary>
        public void AddItems(string[] filenames)
        {
            BeginUpdate();
            try
            {
                foreach (string filename in filenames)
                {
                    LargeImageList.Images.Add(filename, MakeThumbnail(filename));
                    Items.Add(new ListViewItem(Path.GetFileName(filename), filename) { Tag = filename });
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        public void ClearThumbnails()
        {
            Items.Clear();
            foreach (Image image in LargeImageList.Images)
            {
                image.Dispose();
            }
            LargeImageList.Images.Clear();
        }

        /// <summary>The image scaled into the thumbnail square, framed in ThumbBorderColor.</summary>
        private Bitmap MakeThumbnail(string filename)
        {
            int size = thumbNailSize;
            Bitmap thumb = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(thumb))
            {
                g.Clear(BackColor);
                try
                {
                    using (Image image = Image.FromFile(filename))
                    {
                        float scale = Math.Min((size - 4f) / image.Width, (size - 4f) / image.Height);
                        int w = Math.Max(1, (int)(image.Width * scale));
                        int h = Math.Max(1, (int)(image.Height * scale));
                        g.DrawImage(image, (size - w) / 2, (size - h) / 2, w, h);
                    }
                }
                catch (Exception)
                {
                    // not an image this machine can read: the thumbnail stays blank
                }
                using (Pen pen = new Pen(ThumbBorderColor, 2))
                {
                    g.DrawRectangle(pen, 1, 1, size - 2, size - 2);
                }
            }
            return thumb;
        }
    }
}
