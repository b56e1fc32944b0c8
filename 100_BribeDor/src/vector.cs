/*
 * Packs a bitmap into a one-bit-per-pixel mask, where each row takes _byteStride bytes and the
 * leftmost pixel sits in the highest bit. ToVector normalises the source to 32bpp through BMP and
 * reads its blue-green-red bytes. When the font colour is black with zero contrast, it sets a bit
 * for black and dark-enough pixels; otherwise it sets a bit for pixels within _colorContrast of
 * the font colour. Brightness, contrast and font colour must be set before ToVector runs, as the
 * bitmap constructor does. SetIndexPixel and GetIndexPixel address single bits, and the print
 * methods, ToString and GetBitmap render the mask back.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace BribeDor
{
    // Defines a vector based on black and white pixels,
    // constructed from a Bitmap.
    public sealed class Vector : IDisposable
    {
        /// <summary>
        /// Bytes per packed row, at least 1; see SetParameters.
        /// </summary>
        int _byteStride;
        /// <summary>
        /// Row stride of the 32bpp source, filled by ToByteArray.
        /// </summary>
        int _bitmapStride;
        int _height;
        int _width;
        int _remainder;
        /// <summary>
        /// Length of _bits in bytes, which is _byteStride times the height.
        /// </summary>
        int _size;
        /// <summary>
        /// Threshold for Color.GetBrightness, from 0 to 1, used only in the black-font branch.
        /// </summary>
        double _brightness ;
        System.Drawing.Color _fontColor ;
        int _colorContrast ;

        byte[] _bits = null;
        int _index;
        byte _mask;
        bool _flag;
        /// <summary>
        /// Cleared by ToVector when it meets a pixel that is neither black nor white in the sense
        /// of the active branch.
        /// </summary>
        bool _blackAndWhite = false;

        Globalizer _globalizer = new Globalizer();

        public Vector()
        {
            SetIndexVector( 1, 1 );
        }

        /// <summary>
        /// An empty (all clear) vector of the given size.
        /// </summary>
        public Vector(
            int pWidth,
            int pHeight )
        {
            SetIndexVector( pWidth, pHeight );
        }

        /// <summary>
        /// The bit vector of a bitmap, set where a pixel passes the brightness or colour filter.
        /// </summary>
        public Vector(
            Bitmap pBitmap,
            double pBrightness,
            int pColorContrast,
            System.Drawing.Color pFontColor )
        {
            _brightness = pBrightness;
            _colorContrast = pColorContrast;
            _fontColor = pFontColor;
            ToVector( pBitmap );
        }

        /// <summary>
        /// After this the pixel methods throw, because _bits is null.
        /// </summary>
        public void Dispose()
        {
            _bits = null;
        }

        public void ToVector(
            Bitmap pBitmap )
        {
            try
            {
                // GetBrightness never exceeds 1, so larger thresholds are refused; the margin lets
                // 1.0 through.
                if ( this._brightness > 1.01f )
                {
                    throw new Errors.OCR_BitmapException( CharString.gx );
                }
                _blackAndWhite = true;
                int width;
                int height;
                BMP bMP = new BMP( DateTime.Now.Day * DateTime.Now.Month );
                Bitmap bitmap = bMP.ToStandardBitmap( pBitmap );
                height = bitmap.Height;
                width = bitmap.Width;
                // Resizing and clearing here means a reused vector never keeps bits from an
                // earlier bitmap.
                SetIndexVector( width, height );
                byte[] rgbValues = bMP.ToByteArray( bitmap, ref _bitmapStride );
                // A black font with zero contrast uses the brightness filter; any other setting
                // uses colour distance.
                if ( _fontColor.ToArgb() == System.Drawing.Color.Black.ToArgb()
                    && _colorContrast == 0 )
                {
                    for ( int yy = 0; yy < height; yy++ )
                    {
                        for ( int xx = 0; xx < width; xx++ )
                        {
                            // Byte offset of pixel (xx, yy) in the BGRA array: x 3, y 1 with
                            // stride 40 gives 52. Offset +2 is red, +1 green and +0 blue, and
                            // alpha is ignored.
                            _index = yy * _bitmapStride + xx * 4;
                            if ( rgbValues[ _index + 2 ] != 255
                                || rgbValues[ _index + 1 ] != 255
                                || rgbValues[ _index ] != 255 )
                            {
                                // Pure white is skipped, and pure black is set without touching
                                // _blackAndWhite. Any other pixel is set only when its lightness,
                                // (max + min) / 510, is at most the threshold; grey 100 gives 0.39
                                // and passes 0.5. Only such set pixels clear _blackAndWhite, so a
                                // light grey that is left unset keeps it true.
                                if ( rgbValues[ _index + 2 ] == 0
                                    && rgbValues[ _index + 1 ] == 0
                                    && rgbValues[ _index ] == 0 )
                                {
                                    // _index is reused for the bit array once the colour bytes
                                    // have been read.
                                    _index = yy * _byteStride + ( xx >> 3 );
                                    _mask = (byte)( 128 >> ( xx & 7 ) );
                                    _bits[ _index ] |= _mask;
                                }
                                else if ( System.Drawing.Color.FromArgb(
                                    rgbValues[_index + 2],
                                    rgbValues[_index + 1],
                                    rgbValues[_index]).GetBrightness()
                                    <= _brightness  )
                                {
                                    _blackAndWhite = false;
                                    _index = yy * _byteStride + ( xx >> 3 );
                                    _mask = (byte)( 128 >> ( xx & 7 ) );
                                    _bits[ _index ] |= _mask;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // lBlue holds the font's red and lRed its blue, matching the bytes they are
                    // subtracted from, so each channel is compared with its own.
                    double lBlue = _globalizer.ConvertToDouble( _fontColor.R );
                    double lGreen = _globalizer.ConvertToDouble( _fontColor.G );
                    double lRed = _globalizer.ConvertToDouble( _fontColor.B );
                    double lContrast = _globalizer.ConvertToDouble( _colorContrast );
                    double lB = 0, lG = 0, lR = 0, lResult = 0;
                    for ( int yy = 0; yy < height; yy++ )
                    {
                        for ( int xx = 0; xx < width; xx++ )
                        {
                            _index = yy * _bitmapStride + xx * 4;
                            if ( _blackAndWhite )
                            {
                                // Clears the flag only when all three channels lie strictly
                                // between 0 and 255; (0, 128, 255) leaves it set.
                                if ( rgbValues[ _index + 2 ] != 255
                                    && rgbValues[ _index + 1 ] != 255
                                    && rgbValues[ _index ] != 255
                                    && rgbValues[ _index + 2 ] != 0
                                    && rgbValues[ _index + 1 ] != 0
                                    && rgbValues[ _index ] != 0 )
                                { _blackAndWhite = false; }
                            }
                            if ( rgbValues[ _index + 2 ] == _fontColor.R
                                && rgbValues[ _index + 1 ] == _fontColor.G
                                && rgbValues[ _index ] == _fontColor.B )
                            {
                                // An exact font-colour match counts as distance 0 and is set
                                // whenever the contrast is not negative.
                                lResult = 0;
                            }
                            else if ( rgbValues[ _index + 2 ] == 255
                                && rgbValues[ _index + 1 ] == 255
                                && rgbValues[ _index ] == 255
                                && _fontColor != Color.White )
                            {
                                // -1 makes white fail the range test below, so white is never
                                // treated as font unless the font colour itself is white.
                                lResult = -1;
                            }
                            else
                            {
                                lB = Math.Pow( _globalizer.ConvertToDouble( rgbValues[ _index + 2 ] )
                                    - lBlue, 2 );
                                lG = Math.Pow( _globalizer.ConvertToDouble( rgbValues[ _index + 1 ] )
                                    - lGreen, 2 );
                                lR = Math.Pow( _globalizer.ConvertToDouble( rgbValues[ _index ] )
                                    - lRed, 2 );
                                // Euclidean distance in RGB: pixel (10, 20, 30) against a black
                                // font gives sqrt(100 + 400 + 900) ≈ 37.4, which is set for a
                                // contrast of 38 or more; the largest possible distance is about
                                // 441.7.
                                lResult = Math.Sqrt( lR + lG + lB );
                            }
                            if ( lResult >= 0
                                && lResult <= lContrast )
                            {
                                _index = yy * _byteStride + ( xx >> 3 );
                                _mask = (byte)( 128 >> ( xx & 7 ) );
                                _bits[ _index ] |= _mask;
                            }
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                // Wraps every failure, including the brightness check above, with the
                // CharString.gz prefix.
                throw new Errors.OCR_BitmapException(
                    CharString.gz + ex.Message );
            }
        }

        public void SetIndexPixel(
            int x,
            int y,
            bool pixel )
        {
            // Example: x 10, y 2 with stride 2 gives byte 5 and mask 128 >> 2 = 32. Coordinates
            // are not compared with Width or Height, so an x past the row's last byte reaches into
            // the next row.
            int index = (y * _byteStride) + ( x >> 3 );
            byte mask = (byte)(128 >> ( x & 7 ));
            if ( pixel )
            {
                _bits[ index ] |= mask;
            }
            else
            {
                // mask ^ 255 inverts the mask, turning 32 into 223, so only this bit is cleared.
                _bits[ index ] &= (byte)( mask ^ 255 );
            }
        }

        public bool GetIndexPixel(
            int x,
            int y )
        {
            int index = (y * _byteStride) + ( x >> 3 );
            byte mask = (byte)(128 >> ( x & 7 ));
            if ( ( _bits[ index ] & mask ) == 0 )
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private void SetParameters(
            int pWidth,
            int pHeight )
        {
            _width = pWidth;
            _height = pHeight;
            // Widths under 8 fit in one byte. Otherwise 8 - remainder is added before dividing:
            // width 10 gives remainder 2 and (10 + 6) / 8 = 2 bytes, while width 16 gives (16 + 8)
            // / 8 = 3.
            if ( _width < 8 )
            {
                _remainder = 0;
                _byteStride = 1;
            }
            else
            {
                _remainder = _width % 8;
                _byteStride = ( _width + ( 8 - _remainder ) ) / 8;
            }
            // Equals _byteStride * height; a height of 0 gives an empty array.
            _size = _byteStride * 8 * _height;
            _size = ( _size / 8 );
        }

        private void SetIndexVector(
            int pWidth,
            int pHeight )
        {
            SetParameters(
                pWidth, pHeight );
            _bits = new byte[ _size ];
            ClearVector();
        }

        public void ClearVector()
        {
            for ( int ii = 0; ii < _size; ii++ )
            {
                if ( _bits[ ii ] != 0 )
                {
                    _bits[ ii ] = 0;
                }
            }
        }

        /// <summary>
        /// Writes one console line per row, with # for a set bit and . for a clear one.
        /// </summary>
        public void Print()
        {
            for ( int ii = 0; ii < _height; ii++ )
            {
                for ( int jj = 0; jj < _width; jj++ )
                {
                    if ( GetIndexPixel( jj, ii ) )
                    {
                        Console.Write( "#" );
                    }
                    else
                    {
                        Console.Write( "." );
                    }
                }
                Console.WriteLine( "" );
            }

        }

        public string PrintRTF()
        {
            string result = "";
            for ( int ii = 0; ii < _height; ii++ )
            {
                for ( int jj = 0; jj < _width; jj++ )
                {
                    if ( GetIndexPixel( jj, ii ) )
                    {
                        result += "#";
                    }
                    else
                    {
                        result += ".";
                    }
                }
                result += "\n";
            }
            return result;
        }

        /// <summary>
        /// Rows are joined with no separator, so Width is needed to split the 0s and 1s back into
        /// rows; a negative size gives a single space.
        /// </summary>
        public override string ToString()
        {
            string result = "";
            if ( _width < 0
                || _height < 0 )
            {
                return " ";
            }

            for ( int ii = 0; ii < _height; ii++ )
            {
                for ( int jj = 0; jj < _width; jj++ )
                {
                    if ( GetIndexPixel( jj, ii ) )
                    {
                        result += "1";
                    }
                    else
                    {
                        result += "0";
                    }
                }
            }
            return result;
        }
        #region properties

        /// <summary>
        /// Write-only; takes effect at the next ToVector call.
        /// </summary>
        public int ColorContrast
        {
            set
            {
                _colorContrast = value;
            }
        }

        public System.Drawing.Color FontColor
        {
            set
            {
                _fontColor = value;
            }
        }

        public double Brightness
        {
            get
            {
                return _brightness;
            }
            set
            {
                _brightness = value;
            }
        }
        /// <summary>
        /// Bytes per packed row, not the source bitmap's stride.
        /// </summary>
        public int Stride
        {
            get
            {
                return _byteStride;
            }
        }

        public int Height
        {
            get
            {
                return _height;
            }
        }

        public int Width
        {
            get
            {
                return _width;
            }
        }

        public int Size
        {
            get
            {
                return _size;
            }
        }

        /// <summary>
        /// Builds a new bitmap on each read; the caller owns it and must dispose it.
        /// </summary>
        public Bitmap GetBitmap
        {
            get
            {
                BMP bMP = new BMP( DateTime.Now.Day
                    * DateTime.Now.Month );
                return bMP.ToVectorBitmap( this );
            }
        }

        /// <summary>
        /// False until ToVector has run.
        /// </summary>
        public bool BlackAndWhite
        {
            get
            {
                return _blackAndWhite;
            }
        }
        #endregion
    }
}
