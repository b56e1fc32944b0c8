/*
 * Replaces a barcode tag's text in an Aspose.Words document with a barcode image during
 * find-and-replace. Compile returns false for tags that are not barcode tags and skips barcode
 * tags that have no Value. Otherwise it blanks the replacement, gets an image file for the value
 * from BarcodeFactory, inserts it at the matched node and then deletes the file.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Util;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Replacing;

namespace CMS.Business.Tag.Language.Interpreters
{
    public class TagDirectiveCompilerBarcode : ITagDirectiveCompiler
    {
        public TagProfile Profile
        {
            get { return TagProfile.Simple; }
        }

        public string Directive
        {
            get { return SpecialTagConstants.BARCODE; }
        }

        public bool Compile(ITagProfileCompiler compiler, ReplacingArgs e, ref ReplaceAction replaceAction, ref List<Node> deletenodes)
        {
            // Returning false leaves a tag that is not a barcode tag untouched by this compiler.
            if (!PrimitiveTagHelper.IsBarcodeTag(compiler.Tag)) return false;

            // Returns true with Skip, so the tag text stays in the document and a warning is
            // logged.
            if (string.IsNullOrEmpty(compiler.Tag.Value))
            {
                CMSLogger.Logger.Warn("Value for barcode data does not exist");
                replaceAction = ReplaceAction.Skip;
                return true;
            }

            // The replacement is blanked before the image is made, so if no image file appears,
            // the tag text is still removed and nothing is inserted.
            e.Replacement = string.Empty;

            string barcode = Archive.BarcodeFactory.Instance.NewBarcode(compiler.Tag.Value);

            if (System.IO.File.Exists(barcode))
            {
                DocumentBuilder builder = new DocumentBuilder((Document)e.MatchNode.Document);
                builder.MoveTo(e.MatchNode);

                Shape shape = builder.InsertImage(barcode);

                // Inside a text box, the left and top margins are zeroed and the image takes the
                // box's size so that it fills the box. Elsewhere, only the wrap type is changed.
                Shape parent = (Shape)shape.GetAncestor(typeof(Shape));

                if (parent != null && parent.ShapeType == Aspose.Words.Drawing.ShapeType.TextBox)
                {
                    parent.TextBox.InternalMarginLeft = 0;
                    parent.TextBox.InternalMarginTop = 0;

                    shape.Width = parent.Width;
                    shape.Height = parent.Height;
                }
                else
                {
                    shape.WrapType = Aspose.Words.Drawing.WrapType.None;
                }

                // Delete errors are swallowed, so the image file may remain on disk.
                try
                {
                    System.IO.File.Delete(barcode);
                }
                catch (Exception)
                {
                }
            }

            return true;
        }
    }
}
