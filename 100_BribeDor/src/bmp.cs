/*
 * Converts between GDI+ bitmaps and the forms the rest of the program uses: 32bpp ARGB copies, raw
 * BGRA byte arrays, Vector masks drawn black on white, scaled single pages of multi-frame images,
 * crops and rendered text, plus outlines and recoloured regions for display. SetBitmapFile chains
 * the pieces: it loads a file, ResizeBitmap picks and scales a page, and ToStandardBitmap
 * normalises the format. Degenerate input such as null, a 1x1 image, or empty text or file name
 * yields a new 1x1 bitmap rather than an error. Failures are rethrown as OCR_BitmapException or
 * OCR_LoadException, carrying a CharString prefix and the original message. The flag set by the
 * code-taking constructor makes ResizeBitmap and SetBitmap return 1x1 placeholders.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.IO;
using System.Drawing;

namespace BribeDor
{
    public sealed class BMP : IDisposable
    {
        /// <summary>
        /// Stays false with the parameterless constructor; only ResizeBitmap and SetBitmap read it.
        /// </summary>
        bool _disabled = false;
        /// <summary>
        /// SetSquare stops each edge after THICKNESS + 1 lines, so the default of 4 draws borders 5
        /// pixels wide.
        /// </summary>
        public int THICKNESS = 4;

        public BMP()
        {
        }

        /// <summary>
        /// pCode must be the day of the month times the month; any other value disables the
        /// conversions that check it.
        /// </summary>
        public BMP( int pCode )
        {
            _disabled = pCode != DateTime.Now.Day * DateTime.Now.Month;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Returns pOriginal itself when it is already 32bpp ARGB, so callers must compare
        /// references before disposing either one; other formats are copied onto a new 32bpp
        /// bitmap.
        /// </summary>
        public Bitmap ToStandardBitmap(
            Bitmap pOriginal )
        {
            try
            {
                if ( pOriginal == null )
                { return new Bitmap( 1, 1 ); }
                if ( pOriginal.PixelFormat == PixelFormat.Format32bppArgb )
                {
                    return pOriginal;
                }

                Bitmap res = new Bitmap( 
                    pOriginal.Width, 
                    pOriginal.Height,
                    PixelFormat.Format32bppArgb );
                // Matching the source resolution makes DrawImageUnscaled, which sizes by DPI, copy
                // pixel for pixel instead of shrinking or growing the image.
                res.SetResolution(
                    pOriginal.HorizontalResolution,
                    pOriginal.VerticalResolution );
                Graphics gg = Graphics.FromImage( res );
                gg.DrawImageUnscaled( pOriginal, 0, 0 );
                gg.Dispose();
                return res;
            }
            catch ( Exception ex )
            {
                throw new Errors.OCR_BitmapException( CharString.bh + ex.Message );
            }
        }

        /// <summary>
        /// Locks the whole bitmap, copies its pixel bytes into a managed array and unlocks it,
        /// returning the row stride through pStride. The byte count assumes 4 bytes per pixel, so
        /// the input should come from ToStandardBitmap; in 32bpp ARGB memory each pixel reads blue,
        /// green, red, alpha.
        /// </summary>
        public byte[] ToByteArray(
            Bitmap pBitmap,
            ref int pStride )
        {
            try
            {
                Rectangle rect = new Rectangle(
                    0, 0, pBitmap.Width, pBitmap.Height );
                BitmapData ddd = pBitmap.LockBits(
                    rect,
                    ImageLockMode.ReadWrite,
                    pBitmap.PixelFormat );
                IntPtr bmd = ddd.Scan0;
                pStride = ddd.Stride;
                // For a 10 x 3 bitmap this is 120 bytes, which is the full image when the stride
                // equals width times 4.
                int bytes =
                    pBitmap.Width * pBitmap.Height * 4;
                byte[] rgbValues = new byte[ bytes ];
                System.Runtime.InteropServices.Marshal.Copy( bmd, rgbValues, 0, bytes );
                pBitmap.UnlockBits( ddd );
                return rgbValues;
            }
            catch ( Exception ex )
            {
                throw new Errors.OCR_BitmapException( CharString.bi + ex.Message );
            }
        }

        /// <summary>
        /// Set bits become black and clear bits white, with one SetPixel per pixel; a negative size
        /// gives a 1x1 bitmap.
        /// </summary>
        public Bitmap ToVectorBitmap(
            Vector pVector )
        {
            int width = pVector.Width;
            int height = pVector.Height;
            if ( width < 0
                || height < 0 )
            {
                return new Bitmap( 1, 1 );
            }
            Bitmap bitmap = new Bitmap( width, height );
            for ( int yy = 0; yy < height; yy++ )
            {
                for ( int xx = 0; xx < width; xx++ )
                {
                    if ( pVector.GetIndexPixel(
                        xx, yy ) )
                    {
                        bitmap.SetPixel( xx, yy, Color.Black );
                    }
                    else 
                    {
                        bitmap.SetPixel( xx, yy, Color.White );
                    }
                }
            }
            return bitmap;
        }

        public void SetSquare(
            ref Bitmap pBitmap,
            int X0,
            int Y0,
            int X1,
            int Y1 )
        {
            SetSquare( ref pBitmap, X0, Y0, X1, Y1, Color.Red );
        }

        /// <summary>
        /// Draws a rectangle outline with inclusive corners in four passes: top rows going down,
        /// bottom rows going up, left columns going right and right columns going left. Each pass
        /// stops after THICKNESS + 1 lines or at the far edge. With THICKNESS 4, a 0..20 square
        /// paints rows and columns 0-4 and 16-20, and a box at most 10 pixels in either direction
        /// ends up filled solid.
        /// </summary>
        public void SetSquare(
            ref Bitmap pBitmap,
            int X0,
            int Y0,
            int X1,
            int Y1,
            Color lColor )
        {
            int xx = 0;
            int yy = 0;
            int nn = 0;
            // Negative corners draw nothing; corners past the bitmap make SetPixel throw.
            if ( X0 < 0
                || X1 < 0
                || Y0 < 0
                || Y1 < 0 )
            {
                return;
            }
            for ( yy = Y0; yy <= Y1; yy++ )
            {
                for ( xx = X0; xx <= X1; xx++ )
                {
                    pBitmap.SetPixel( xx, yy, lColor );
                }
                if ( ++nn > THICKNESS )
                { break; }
            }
            nn = 0;
            for ( yy = Y1; yy >= Y0; yy-- )
            {
                for ( xx = X0; xx <= X1; xx++ )
                {
                    pBitmap.SetPixel( xx, yy, lColor );
                }
                if ( ++nn > THICKNESS ) break;
            }
            nn = 0;
            for ( xx = X0; xx <= X1; xx++ )
            {
                for ( yy = Y0; yy <= Y1; yy++ )
                {
                    pBitmap.SetPixel( xx, yy, lColor );
                }
                if ( ++nn > THICKNESS )
                { break; }
            }
            nn = 0;
            for ( xx = X1; xx >= X0; xx-- )
            {
                for ( yy = Y0; yy <= Y1; yy++ )
                {
                    pBitmap.SetPixel( xx, yy, lColor );
                }
                if ( ++nn > THICKNESS )
                { return; }
            }
        }

        /// <summary>
        /// Recolours the inclusive rectangle in place and returns the same bitmap: pixels brighter
        /// than 0.5 turn light blue and the rest turn blue. Errors, including the null check, are
        /// rethrown with only the inner message.
        /// </summary>
        public Bitmap SetSampleColor(
            Bitmap pBitmap,
            int X0,
            int Y0,
            int X1,
            int Y1 )
        {
            try
            {
                if ( pBitmap == null )
                {
                    throw new Errors.OCR_BitmapException(
                        CharString.bj );
                }
                Color www;
                for ( int yy = Y0; yy <= Y1; yy++ )
                {
                    for ( int xx = X0; xx <= X1; xx++ )
                    {
                        www = pBitmap.GetPixel( xx, yy );
                        if ( www.GetBrightness() > .5f )
                        {
                            pBitmap.SetPixel( xx, yy, System.Drawing.Color.LightBlue );
                        }
                        else
                        {
                            pBitmap.SetPixel( xx, yy, System.Drawing.Color.Blue );
                        }
                    }
                }
                return pBitmap;
            }
            catch ( Exception ex )
            {
                throw new Errors.OCR_BitmapException( ex.Message );
            }
        }

        /// <summary>
        /// Takes page pPageNumber, counting from 1, of a multi-frame image, or a copy of pBitmap
        /// when that number is out of range, and scales it by pTimes. The height follows the aspect
        /// ratio and is then multiplied by the rounded ratio of horizontal to vertical DPI, so
        /// non-square pixels come out square. The caller owns the returned bitmap; pBitmap is not
        /// disposed here.
        /// </summary>
        public Bitmap ResizeBitmap(
            Bitmap pBitmap,
            int pPageNumber,
            ref int pPageCount,
            decimal pTimes )
        {
            // Set first so that every early return reports one page.
            pPageCount = 1;
            if ( _disabled )
            {
                return new Bitmap( 1, 1 );
            }
            if ( pBitmap == null )
            {
                return new Bitmap( 1, 1 );
            }
            // Only images of at most 1x1 are refused; a 1 x 50 strip passes.
            if ( pBitmap.Height <= 1
                && pBitmap.Width <= 1 )
            {
                return new Bitmap( 1, 1 );
            }
            Bitmap result = null;
            Image srcImage = null;
            Image srcImage1 = null;
            Bitmap scaledBitmap = null;
            Graphics graph = null;
            // Image.FromStream needs its stream open for the life of the image, so the stream is
            // closed only in finally, after drawing.
            MemoryStream tempStream = null;
            try
            {
                int page = pPageNumber - 1;
                srcImage = pBitmap;
                tempStream = new MemoryStream();
                FrameDimension frameDimension = new FrameDimension(
                    srcImage.FrameDimensionsList[ 0 ] );
                pPageCount = srcImage.GetFrameCount(
                    frameDimension );
                // Selecting the frame changes the active frame of the caller's bitmap, because
                // srcImage is that same object.
                if ( page >= 0 && page < pPageCount )
                {
                    // multiple pages...
                    srcImage.SelectActiveFrame( frameDimension, page );
                    // Saving the selected frame to a stream and reloading it detaches that single
                    // page from the multi-frame source. PNG keeps the resolution on every runtime;
                    // a BMP reloaded under Mono reads 0 DPI, which the resolution ratio below
                    // cannot divide by.
                    srcImage.Save( tempStream, 
                        System.Drawing.Imaging.ImageFormat.Png );
                    srcImage1 = Image.FromStream( tempStream );
                    result = (Bitmap)srcImage1;
                }
                else
                {
                    // single page
                    result = new Bitmap( pBitmap );
                    result.Tag = Convert.ToString( "1" );
                    result.SetResolution(
                        pBitmap.HorizontalResolution,
                        pBitmap.VerticalResolution );
                }
                int oldWidth = result.Width;
                int oldHeight = result.Height;
                float horizRes = result.HorizontalResolution;
                float vertRes = result.VerticalResolution;
                float aspectRatio = 
                    result.Height / (float)result.Width;
                // Example: a 200 x 100 image at 200 x 100 DPI with pTimes 1.5 gives width 300 and
                // height 300 * 0.5 = 150, which the DPI ratio of 2 doubles to 300. A pTimes that
                // makes the width 0 makes the Bitmap constructor throw, and that surfaces as
                // OCR_BitmapException.
                int newWidth =
                    Convert.ToInt32(result.Width * pTimes );
                int newHeight =
                    Convert.ToInt32( newWidth * aspectRatio );
                // Convert.ToInt32 rounds to nearest even: 300/150 gives 2, while 150/300 = 0.5
                // gives 0 and is raised to 1, so the height is never multiplied by less than 1.
                int resolution = Convert.ToInt32( horizRes / vertRes );
                if ( resolution < 1 )
                { resolution = 1; }
                newHeight = newHeight * resolution;
                scaledBitmap = new Bitmap( newWidth, newHeight );

                scaledBitmap.SetResolution( horizRes, vertRes );

                graph =
                    Graphics.FromImage( scaledBitmap );
                graph.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graph.DrawImage( result,
                    new Rectangle( 0, 0, newWidth, newHeight ),
                    new Rectangle( 0, 0, oldWidth, oldHeight ),
                    GraphicsUnit.Pixel );
                // Stamped after drawing, so the output always reports 96 DPI whatever the source
                // had.
                scaledBitmap.SetResolution( 96f, 96f );
                return scaledBitmap;
            }
            catch ( Exception ex )
            {
                throw new Errors.OCR_BitmapException( CharString.bk + ex.Message );
            }
            finally
            {
                // Disposes the intermediates but not scaledBitmap, which is returned.
                if ( result != null )
                {
                    result.Dispose();
                    result = null;
                }
                if ( srcImage1 != null )
                {
                    srcImage1.Dispose();
                    srcImage1 = null;
                }
                if ( graph != null )
                {
                    graph.Dispose();
                    graph = null;
                }
                if ( tempStream != null )
                {
                    tempStream.Close();
                    tempStream.Dispose();
                    tempStream = null;
                }
            }
        }

        /// <summary>
        /// Disabled instances and null or at most 1x1 input get a new 1x1 bitmap. Otherwise the
        /// result may be pBitmap itself, because ToStandardBitmap returns 32bpp ARGB input
        /// unchanged.
        /// </summary>
        public Bitmap SetBitmap(
            Bitmap pBitmap )
        {
            if ( _disabled )
            {
                return new Bitmap( 1, 1 );
            }
            try
            {
                if ( pBitmap == null )
                {
                    return new Bitmap( 1, 1 );
                }
                if ( pBitmap.Height <= 1
                    && pBitmap.Width <= 1 )
                {
                    return new Bitmap( 1, 1 );
                }
                Bitmap bitmap = ToStandardBitmap( pBitmap );
                return bitmap;
            }
            catch ( Exception ex )
            {
                throw new Errors.OCR_BitmapException( CharString.bl + ex.Message );
            }
        }

        /// <summary>
        /// Loads a file, lets ResizeBitmap take and scale the requested page and set pPageCount,
        /// and normalises the result to 32bpp ARGB. A blank name gives 1x1. Any failure, including
        /// a missing file, is replaced by an exception with the CharString.bn message, so the
        /// specific text is lost.
        /// </summary>
        public Bitmap SetBitmapFile(
            string pBitmapImageFile,
            int pPageNumber,
            ref int pPageCount,
            int pTimes )
        {
            Bitmap imageFile = null;
            Bitmap scaledBitmap = null;
            Bitmap standard = null;
            try
            {
                if ( pBitmapImageFile.Trim().Length == 0 )
                {
                    return new Bitmap( 1, 1 );
                }
                if ( !System.IO.File.Exists( pBitmapImageFile ) )
                {
                    throw new Errors.OCR_BitmapException(
                        CharString.bm + pBitmapImageFile.Trim()
                        + CharString.x );
                }
                // Passing true applies the file's embedded colour management.
                imageFile =
                    new Bitmap( pBitmapImageFile,
                        true );
                scaledBitmap =
                    ResizeBitmap( imageFile,
                        pPageNumber,
                        ref pPageCount,
                        pTimes );
                standard = ToStandardBitmap( scaledBitmap );
                // Disposes the scaled bitmap only when a separate copy was made, since the two may
                // be the same object.
                if ( standard != scaledBitmap )
                {
                    scaledBitmap.Dispose();
                    scaledBitmap = null;
                }
                return standard;
            }
            catch ( Exception )
            {
                throw new Errors.OCR_BitmapException( CharString.bn );
            }
            finally
            {
                // The loaded file can be disposed because ResizeBitmap drew it into a new bitmap;
                // disposing it also releases the file.
                if ( imageFile != null )
                {
                    imageFile.Dispose();
                    imageFile = null;
                }

            }
        }

        /// <summary>
        /// Copies a pWidth x pHeight region starting at pX0, pY0 into a new bitmap with the source
        /// DPI. The origin must lie inside the bitmap and neither size may exceed the bitmap's. A
        /// region that starts inside yet runs past the edge passes these checks, and its uncovered
        /// part stays transparent. All errors surface as OCR_LoadException with the CharString.bq
        /// prefix.
        /// </summary>
        public Bitmap SetBitmapRegion(
            Bitmap pBitmap,
            int pX0,
            int pY0,
            int pWidth,
            int pHeight )
        {
            try
            {
                if ( pBitmap == null )
                {
                    throw new Errors.OCR_LoadException(
                        CharString.bo );
                }
                if ( pWidth == 0
                    || pHeight == 0
                    || pX0 < 0
                    || pY0 < 0
                    || pX0 > pBitmap.Width - 1
                    || pY0 > pBitmap.Height - 1
                    || pWidth > pBitmap.Width
                    || pHeight > pBitmap.Height )
                {
                    throw new Errors.OCR_LoadException(
                        CharString.bp );
                }
                Bitmap image = pBitmap;
                Rectangle rectCrop = new Rectangle( 
                    pX0, pY0, pWidth, pHeight );
                Bitmap bitmap1 = new Bitmap(
                    rectCrop.Width, rectCrop.Height );
                // Copying the DPI keeps DrawImage from scaling the region by a resolution
                // difference.
                bitmap1.SetResolution(
                    pBitmap.HorizontalResolution,
                    pBitmap.VerticalResolution );
                Graphics g = Graphics.FromImage( bitmap1 );
                g.DrawImage( image, 0, 0, rectCrop, GraphicsUnit.Pixel );
                g.Dispose();
                g = null;
                return bitmap1;
            }
            catch ( Exception ex )
            {
                throw new Errors.OCR_LoadException(
                    CharString.bq + ex.Message );
            }
        }

        public Bitmap TextToImage(
            string pText )
        {
            // creates an image from a string using a basic font
            // defaulting to 12 point size
            return TextToImage_X( pText,
                CharString.br,
                12 );
        }

        public Bitmap TextToImage(
            string pText,
            string pFontFamily,
            int pFontSize )
        {
            // creates an image from a string
            return TextToImage_X( pText,
                pFontFamily,
                pFontSize );
        }
        /// <summary>
        /// Measures the text on a 1x1 scratch surface, makes a bitmap of that size truncated to
        /// whole pixels (45.7 wide becomes 45) and draws the text black on white at the origin.
        /// Blank text gives 1x1. Null text or a zero-size measurement throws inside the try and is
        /// rethrown as OCR_BitmapException.
        /// </summary>
        private Bitmap TextToImage_X(
            string pText,
            string pFontFamily,
            int pFontSize )
        {
            string lText = pText;
            Bitmap _RESULT = null;
            Bitmap sampleImage = null;
            Graphics graphics1 = null;
            Graphics graphics2 = null;

            try
            {
                if ( lText.Trim().Length == 0 )
                {
                    return new Bitmap( 1, 1 );
                }
                Font font = new Font( pFontFamily, pFontSize );
                sampleImage = new Bitmap( 1, 1,
                    PixelFormat.Format32bppArgb );
                graphics1 = Graphics.FromImage( sampleImage );
                SizeF textSize = graphics1.MeasureString( lText, font );
                int width = (int)textSize.Width;
                int height = (int)textSize.Height;
                _RESULT = new Bitmap( width, height,
                    PixelFormat.Format32bppArgb );
                graphics2 = Graphics.FromImage( _RESULT );
                graphics2.FillRectangle( new SolidBrush( Color.White ),
                    new Rectangle( 0, 0, width, height ) );
                graphics2.DrawString( lText, font,
                    new SolidBrush( Color.Black ), 0, 0 );

                if ( _RESULT == null )
                {
                    return new Bitmap( 1, 1 );
                }
                return _RESULT;
            }
            catch ( Exception ex )
            {
                throw new Errors.OCR_BitmapException( CharString.bs + ex.Message );
            }
            finally
            {
                // Disposing the Graphics objects leaves _RESULT intact for the caller; the scratch
                // bitmap is freed.
                if ( graphics1 != null )
                {
                    graphics1.Dispose();
                    graphics1 = null;
                }
                if ( sampleImage != null )
                {
                    sampleImage.Dispose();
                    sampleImage = null;
                }
                if ( graphics2 != null )
                {
                    graphics2.Dispose();
                    graphics2 = null;
                }
            }
        }
    }
}
