using System;
using System.Collections;

namespace BribeDor
{
	public sealed partial class Barcode
	{
		/// <summary>
		/// Decodes the bars that pSegment finds; pRegistration ciphers the text. pCode is passed on
		/// to the bitmap helper, which works only with today's code.
		/// </summary>
		public Barcode(ref AutoScaleImage pRegistration, ref Segment pSegment, int pCode)
		{
			_AutoScaleImage = pRegistration;
			SG = pSegment;
			_Bmp = new BMP(pCode);
			_Text = "";
			_Values = new string[0];
			_Code128Table = new ArrayList();
			_AuxiliaryList = new ArrayList();
			_BarcodeType = BarcodeTypes.All;
			_ErrorCharacter = '?';
			_StartStopCodesCharacter = "*";
		}

		private partial class Code128Symbol
		{
			public Code128Symbol(int pCodeValue, string pEncoding, char pA, char pB, int pC)
			{
				CodeValue = pCodeValue;
				Encoding = pEncoding;
				A = pA;
				B = pB;
				C = pC;
			}
		}
	}
}
