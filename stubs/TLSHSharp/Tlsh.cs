// Stand-in for Palit.TLSHSharp (no package served): a TLSH-style locality-sensitive hash, written here from
// the published description of the scheme (sliding-window triplets counted into buckets, quartile coding,
// a header of checksum, length and quartile ratios, and a distance that adds header and body differences).
// Similar inputs give hashes with a small distance. Its bucket mapping is its own, so its hash strings are
// comparable only with hashes made by this stand-in, not with those of the original library.
using System;
using System.IO;
using System.Text;

namespace Palit.TLSHSharp
{
    /// <summary>Collects data and builds its hash.</summary>
    public class TlshBuilder
    {
        internal const int Buckets = 128;
        private const int WindowSize = 5;
        private const int MinForcedLength = 50;
        private const int MinLength = 256;

        private readonly uint[] _counts = new uint[256];
        private readonly byte[] _window = new byte[WindowSize];
        private long _length;
        private byte _checksum;

        public void LoadFromStream(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            byte[] buffer = new byte[8192];
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                Update(buffer, read);
            }
        }

        /// <summary>
        /// The hash of the data loaded so far. Needs 256 bytes, or 50 when <paramref name="force"/> is set,
        /// and enough variety in the data; otherwise throws InvalidOperationException.
        /// </summary>
        public TlshHash GetHash(bool force)
        {
            if (_length < (force ? MinForcedLength : MinLength))
            {
                throw new InvalidOperationException("Too little data for a hash: " + _length + " bytes.");
            }

            uint[] sorted = new uint[Buckets];
            Array.Copy(_counts, sorted, Buckets);
            Array.Sort(sorted);
            uint q1 = sorted[Buckets / 4 - 1];
            uint q2 = sorted[Buckets / 2 - 1];
            uint q3 = sorted[Buckets * 3 / 4 - 1];
            if (q3 == 0)
            {
                throw new InvalidOperationException("Too little variety in the data for a hash.");
            }

            byte[] body = new byte[Buckets / 4];
            for (int i = 0; i < Buckets; i++)
            {
                uint count = _counts[i];
                int code = count <= q1 ? 0 : count <= q2 ? 1 : count <= q3 ? 2 : 3;
                body[i / 4] |= (byte)(code << ((i % 4) * 2));
            }

            int q1Ratio = (int)((q1 * 100UL / q3) % 16);
            int q2Ratio = (int)((q2 * 100UL / q3) % 16);
            return new TlshHash(_checksum, LengthCode(_length), (byte)((q1Ratio << 4) | q2Ratio), body);
        }

        private void Update(byte[] data, int count)
        {
            for (int i = 0; i < count; i++)
            {
                // _window[0] is the newest byte, _window[4] the oldest.
                Array.Copy(_window, 0, _window, 1, WindowSize - 1);
                _window[0] = data[i];
                _length++;
                if (_length < WindowSize)
                {
                    continue;
                }

                byte a = _window[0], b = _window[1], c = _window[2], d = _window[3], e = _window[4];
                _checksum = Pearson(0, a, b, _checksum);
                _counts[Pearson(1, a, b, c)]++;
                _counts[Pearson(2, a, b, d)]++;
                _counts[Pearson(3, a, c, d)]++;
                _counts[Pearson(4, a, b, e)]++;
                _counts[Pearson(5, a, c, e)]++;
                _counts[Pearson(6, a, d, e)]++;
            }
        }

        // Length in logarithmic steps of a quarter.
        private static byte LengthCode(long length)
        {
            return (byte)((long)Math.Floor(Math.Log(length) / Math.Log(1.25)) & 0xFF);
        }

        private static byte Pearson(byte salt, byte x, byte y, byte z)
        {
            byte h = Permutation[salt];
            h = Permutation[h ^ x];
            h = Permutation[h ^ y];
            return Permutation[h ^ z];
        }

        // A fixed permutation of 0..255, made by a seeded shuffle.
        private static readonly byte[] Permutation = MakePermutation();

        private static byte[] MakePermutation()
        {
            byte[] table = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                table[i] = (byte)i;
            }

            uint state = 0x2545F491;
            for (int i = 255; i > 0; i--)
            {
                state = state * 1664525 + 1013904223;
                int j = (int)((state >> 8) % (uint)(i + 1));
                byte swap = table[i];
                table[i] = table[j];
                table[j] = swap;
            }

            return table;
        }
    }

    /// <summary>A hash: its header (checksum, length code, quartile ratios) and its bucket codes.</summary>
    public class TlshHash
    {
        private readonly byte _checksum;
        private readonly byte _lengthCode;
        private readonly byte _ratios;
        private readonly byte[] _body;

        internal TlshHash(byte checksum, byte lengthCode, byte ratios, byte[] body)
        {
            _checksum = checksum;
            _lengthCode = lengthCode;
            _ratios = ratios;
            _body = body;
        }

        /// <summary>Reads a hash from the text that ToString wrote.</summary>
        public static TlshHash FromTlshStr(string text)
        {
            int size = 3 + TlshBuilder.Buckets / 4;
            if (text == null || text.Length != size * 2)
            {
                throw new ArgumentException("Not a hash string: " + text, "text");
            }

            byte[] bytes = new byte[size];
            for (int i = 0; i < size; i++)
            {
                bytes[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            }

            byte[] body = new byte[size - 3];
            Array.Copy(bytes, 3, body, 0, body.Length);
            return new TlshHash(bytes[0], bytes[1], bytes[2], body);
        }

        /// <summary>
        /// The distance to another hash: 0 for the same hash, growing as the data differ. With
        /// <paramref name="lengthDiff"/> the difference in data length counts too.
        /// </summary>
        public int TotalDiff(TlshHash other, bool lengthDiff)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }

            int diff = 0;
            if (lengthDiff)
            {
                int lengthDistance = CircularDistance(_lengthCode, other._lengthCode, 256);
                diff += lengthDistance <= 1 ? lengthDistance : lengthDistance * 12;
            }

            diff += RatioDiff(_ratios >> 4, other._ratios >> 4);
            diff += RatioDiff(_ratios & 0xF, other._ratios & 0xF);
            if (_checksum != other._checksum)
            {
                diff++;
            }

            for (int i = 0; i < TlshBuilder.Buckets; i++)
            {
                int shift = (i % 4) * 2;
                int codeDistance = Math.Abs(((_body[i / 4] >> shift) & 3) - ((other._body[i / 4] >> shift) & 3));
                diff += codeDistance == 3 ? 6 : codeDistance;
            }

            return diff;
        }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder((3 + _body.Length) * 2);
            text.Append(_checksum.ToString("X2")).Append(_lengthCode.ToString("X2")).Append(_ratios.ToString("X2"));
            foreach (byte b in _body)
            {
                text.Append(b.ToString("X2"));
            }

            return text.ToString();
        }

        private static int RatioDiff(int x, int y)
        {
            int distance = CircularDistance(x, y, 16);
            return distance <= 1 ? distance : (distance - 1) * 12;
        }

        private static int CircularDistance(int x, int y, int range)
        {
            int distance = Math.Abs(x - y);
            return Math.Min(distance, range - distance);
        }
    }
}
