using System;
using System.Text;
using CMS.Business.Util;
using System.Globalization;

namespace CMS.Business.DataDriven.Formatter
{
	#region DateTimeTagFormatter Class

	/// <summary>
	/// Class used for replacing data driven field tags in templates.
	/// This class must implement IReplacementFormatter or it won't be loaded in
	/// IReplacementFormatter has 2 interface methods:FormatReplacement and Initialise.
	/// FormatReplacement is the only way to run any other code, so if its needed,
	/// you need some generic interface to the class or some way for the interface to
	/// call the methods you want.
	/// Name and FriendlyName are displayed to the use in drop downs etc.
	/// </summary>
	[Serializable]
    public class DateTimeTagFormatter : IReplacementFormatter
	{		
		#region Fields
		
		private static readonly String DATE_FORMAT_ATTR_NAME = "format";

		private System.Collections.Hashtable attributes = null;
		
		#endregion

		#region IReplacementFormatter Implementation

		/// <summary>
		/// Friendly Name of this replacement format. This name will be displayed in the data driven tool to the user.
		/// </summary>
		public String FriendlyName
		{
			get { return "Date/Time" ; }
		}
		#endregion

		#region IReplacementFormatter Interface
		public bool Initialise( System.Collections.Hashtable attributes )
		{
			this.attributes = attributes;
			return true;
		}

		#endregion
		
		#region Public Methods

		#region FormatReplacement
		/// <summary>
		/// Take the field value as stored in BDD, and turn it into something for replacing the tag with in MS Word
		/// </summary>
		/// <param name="replacementTag">The tag that was used to get the value</param>
		/// <param name="attribute">The datadriven attribute we're formatting.</param>
		/// <returns>Value to replace tag with.</returns>
		public String FormatReplacement( String replacementTag, IDataDrivenAttribute attribute )
		{
			if ( String.IsNullOrEmpty( replacementTag ) ) return String.Empty;

			if ( attribute == null || attribute.Value == null || ( attribute.Value is DateTime ) == false )
			{
				return String.Empty;
			}

			DateTime dt = ( DateTime )attribute.Value;
			// Sentinel dates count as no value and produce an empty tag instead of a printed
			// placeholder date.
			if ( dt == DateTimeUtil.INVALID_DATE || dt == DateTimeUtil.MIN_VALUE )
			{
				return string.Empty;
			}

			if ( this.attributes != null && this.attributes.ContainsKey( DateTimeTagFormatter.DATE_FORMAT_ATTR_NAME ) )
			{
				// The digit format names are checked first. Any other format string is passed to
				// DateTime.ToString unchanged.
				string checkDigitalValue = this.CheckAndGetDigit( this.attributes[ DateTimeTagFormatter.DATE_FORMAT_ATTR_NAME ] as string , dt);

				if ( !string.IsNullOrEmpty( checkDigitalValue ) ) return checkDigitalValue;

				return dt.ToString( this.attributes[ DateTimeTagFormatter.DATE_FORMAT_ATTR_NAME ] as string );
			}

			return dt.ToString(); //use default.
		}
		#endregion

		#endregion

		#region Helper Methods

		/// <summary>
		/// Picks one digit out of a fixed ddMMyyyy rendering. For example, 07 March 2024 gives
		/// "07032024", so MonthSecondDigit is '3' and YearFourthDigit is '4'. It returns null for
		/// any other format, and the caller then treats the format as a standard pattern.
		/// </summary>
		private string CheckAndGetDigit( string format, DateTime dateTime)
		{
			// ToString here uses the current culture. The index mapping holds only while that
			// rendering is eight digits long.
			StringBuilder dateDigital = new StringBuilder(dateTime.ToString("ddMMyyyy"));

			if (format == "DayFirstDigit") return dateDigital[0].ToString();

			if (format == "DaySecondDigit") return dateDigital[1].ToString();

			if (format == "MonthFirstDigit") return dateDigital[2].ToString();

			if (format == "MonthSecondDigit") return dateDigital[3].ToString();

			if (format == "YearFirstDigit") return dateDigital[4].ToString();

			if (format == "YearSecondDigit") return dateDigital[5].ToString();

			if (format == "YearThirdDigit") return dateDigital[6].ToString();

			if (format == "YearFourthDigit") return dateDigital[7].ToString();

			return null;
		}

		#endregion

	}

	#endregion

	#region DateTimeSuffixTagFormatter Class

	/// <summary>
	/// Class used for replacing data driven field tags in templates.
	/// This class must implement IReplacementFormatter or it won't be loaded in
	/// IReplacementFormatter has 2 interface methods:FormatReplacement and Initialise.
	/// FormatReplacement is the only way to run any other code, so if its needed,
	/// you need some generic interface to the class or some way for the interface to
	/// call the methods you want.
	/// Name and FriendlyName are displayed to the use in drop downs etc.
	/// </summary>
	[Serializable]
	public class DateTimeSuffixTagFormatter : IReplacementFormatter
	{
		#region Fields
		private static readonly String DATE_FORMAT_ATTR_NAME = "format";

		private System.Collections.Hashtable attributes = null;

		#endregion

		#region IReplacementFormatter Implementation

		/// <summary>
		/// Friendly Name of this replacement format. This name will be displayed in the data driven tool to the user.
		/// </summary>
		public String FriendlyName
		{
			get { return "Date with suffix"; }
		}
		#endregion

		#region IReplacementFormatter Interface
		public bool Initialise( System.Collections.Hashtable attributes )
		{
			this.attributes = attributes;
			return true;
		}

		#endregion

		#region Public Methods

		#region FormatReplacement
		/// <summary>
		/// Take the field value as stored in BDD, and turn it into something for replacing the tag with in MS Word
		/// </summary>
		/// <param name="replacementTag">The tag that was used to get the value</param>
		/// <param name="attribute">The datadriven attribute we're formatting.</param>
		/// <returns>Value to replace tag with.</returns>
		public String FormatReplacement( String replacementTag, IDataDrivenAttribute attribute )
		{
			if ( String.IsNullOrEmpty( replacementTag ) ) return String.Empty;

			if ( attribute == null || attribute.Value == null || ( attribute.Value is DateTime ) == false )
			{
				return String.Empty;
			}

			DateTime dt = ( DateTime )attribute.Value;
			if ( dt == DateTimeUtil.INVALID_DATE || dt == DateTimeUtil.MIN_VALUE )
			{
				return string.Empty;
			}

			string suffix = DateTimeUtil.GetDaySuffix(dt.Day);

			if ( this.attributes != null && this.attributes.ContainsKey( DateTimeSuffixTagFormatter.DATE_FORMAT_ATTR_NAME ) )
			{
				// The suffix is appended after the whole formatted date, so the format should end
				// with the day. For example, "MMMM d" gives "March 7" plus the suffix.
				return dt.ToString( this.attributes[ DateTimeSuffixTagFormatter.DATE_FORMAT_ATTR_NAME ] as string ) + suffix;
			}

			return dt.ToString() + suffix; //use default.
		}
		#endregion

		#endregion
	}

	#endregion

	#region CurrencyTagFormatter Class

	/// <summary>
	///Class used for replacing data driven field tags in templates.
	/// This handles the formatter for currency 
	/// </summary>
	[Serializable]
	public class CurrencyTagFormatter : IReplacementFormatter
	{
		#region Fields

		private static string CURRENCY_FORMAT = "format";

		private System.Collections.Hashtable attributes = null;

		#endregion 

		#region IReplacementFormatter Implementation

		/// <summary>
		/// Friendly Name of this replacement format. This name will be displayed in the data driven tool to the user.
		/// </summary>
		public String FriendlyName
		{
			get { return "Currency"; }
		}
		#endregion

		#region IReplacementFormatter Interface
		public bool Initialise( System.Collections.Hashtable attributes )
		{
			this.attributes = attributes;
			return true;
		}
		#endregion

		#region Public Methods

		#region FormatReplacement
		/// <summary>
		/// Take the field value as stored in BDD, and turn it into something for replacing the tag with in MS Word
		/// </summary>
		/// <param name="replacementTag">The tag that was used to get the value</param>
		/// <param name="attribute">The datadriven attribute we're formatting.</param>
		/// <returns>Value to replace tag with.</returns>
		public String FormatReplacement( String replacementTag, IDataDrivenAttribute attribute )
		{
			if ( String.IsNullOrEmpty( replacementTag ) ) return String.Empty;

			// Any value that is not a collection is accepted here. Values that cannot be converted
			// to decimal fall through to their plain ToString below.
			if ( attribute == null || attribute.Value == null || ( ( attribute.Value is System.Collections.ICollection ) ) )
			{
				return String.Empty;
			}

			// "{0:c2}" is the current culture's currency format with two decimals. A configured
			// format must be a composite format string with a {0} placeholder, not a bare numeric
			// format.
			String formatString = "{0:c2}";
			if ( this.attributes != null && this.attributes.ContainsKey( CurrencyTagFormatter.CURRENCY_FORMAT ) )
			{
				formatString = this.attributes[ CurrencyTagFormatter.CURRENCY_FORMAT ] as string;
			}

			try
			{
				// Any format or conversion error is swallowed, and the raw value is returned
				// instead of failing the whole template.
				return String.Format( formatString , Convert.ToDecimal( attribute.Value ) );
			}
			catch ( Exception ) { }

			return attribute.Value.ToString();

			
		}
		#endregion

		#endregion
	}

	#endregion
	#region CurrencyFigureTagFormatter

	/// <summary>
	///Class used for replacing data driven field tags in templates.
	/// This handles the formatter for currency 
	/// </summary>
	[Serializable]
	public class CurrencyFigureTagFormatter : IReplacementFormatter
	{
		#region Fields

		private static string CURRENCY_FORMAT = "format";

		private System.Collections.Hashtable attributes = null;

		#endregion

		#region IReplacementFormatter Implementation

		/// <summary>
		/// Friendly Name of this replacement format. This name will be displayed in the data driven tool to the user.
		/// </summary>
		public String FriendlyName
		{
			get { return "Currency with figure"; }
		}
		#endregion

		#region IReplacementFormatter Interface
		public bool Initialise( System.Collections.Hashtable attributes )
		{
			this.attributes = attributes;
			return true;
		}
		#endregion

		#region Public Methods

		#region FormatReplacement
		/// <summary>
		/// Take the field value as stored in BDD, and turn it into something for replacing the tag with in MS Word
		/// </summary>
		/// <param name="replacementTag">The tag that was used to get the value</param>
		/// <param name="attribute">The datadriven attribute we're formatting.</param>
		/// <returns>Value to replace tag with.</returns>
		public String FormatReplacement( String replacementTag, IDataDrivenAttribute attribute )
		{
			if ( String.IsNullOrEmpty( replacementTag ) ) return String.Empty;

			if ( attribute == null || attribute.Value == null || ( ( attribute.Value is System.Collections.ICollection ) ) )
			{
				return String.Empty;
			}

			// A bare numeric format with no currency symbol. "0,0.00" with the invariant culture
			// turns 1234.5 into "1,234.50".
			string conversionValue = "0,0.00";
			if ( this.attributes != null && this.attributes.ContainsKey( CurrencyFigureTagFormatter.CURRENCY_FORMAT ) )
			{
				conversionValue = this.attributes[ CurrencyFigureTagFormatter.CURRENCY_FORMAT ] as string;
			}

			try
			{
				return Convert.ToDecimal( attribute.Value ).ToString( conversionValue, CultureInfo.InvariantCulture );
			}
			catch ( Exception ) { }

			return attribute.Value.ToString();


		}
		#endregion

		#endregion
	}

	#endregion
	#region CurrencyTextTagFormatter
	/// <summary>
	///Class used for replacing data driven field tags in templates.
	/// This handles the currency as text with expressing cents in decimal.
	/// e.g. one dollar twenty three. 
	/// </summary>
	[Serializable]
	public class CurrencyTextTagFormatter : IReplacementFormatter
	{
		#region Fields

		private static string CURRENCY = "currencysymbol";
		private System.Collections.Hashtable attributes = null;
		/// <summary>
		/// WholeSingularPlural and FractionSingularPlural being true means the unit name is never
		/// given an "s". "pence" is already plural, so it keeps that form.
		/// </summary>
		internal class CurrencySpellingInfo {
			internal string Whole { get; set; }
			internal bool WholeSingularPlural { get; set; }
			internal string Fraction { get; set; }
			internal bool FractionSingularPlural { get; set; }
		}

		#endregion

		#region IReplacementFormatter Implementation

		/// <summary>
		/// Friendly Name of this replacement format. This name will be displayed in the data driven tool to the user.
		/// </summary>
		public String FriendlyName
		{
			get { return "Currency as text"; }
		}
		#endregion

		#region IReplacementFormatter Interface
		public bool Initialise(System.Collections.Hashtable attributes)
		{
			this.attributes = attributes;
			return true;
		}
		#endregion

		/// <summary>
		/// Unknown names keep the given words as they stand and have "s" appended for amounts above
		/// one.
		/// </summary>
		internal static CurrencySpellingInfo CurrencySpellingInfoBuilder( string whole, string fraction = "" ) {
			switch( whole ) {
				case "pound":
					return new CurrencySpellingInfo { Whole = "pound", WholeSingularPlural = false, Fraction = "pence", FractionSingularPlural = true };
				case "euro":
					return new CurrencySpellingInfo { Whole = "euro", WholeSingularPlural = false, Fraction = "cent", FractionSingularPlural = false };
				case "dollar":
					return new CurrencySpellingInfo { Whole = "dollar", WholeSingularPlural = false, Fraction = "cent", FractionSingularPlural = false };
				default:
					return new CurrencySpellingInfo { Whole = whole, WholeSingularPlural = false, Fraction = fraction, FractionSingularPlural = false };
			}
		}
		#region Public Methods

		#region FormatReplacement
		/// <summary>
		/// Take the field value as stored in BDD, and turn it into something for replacing the tag with in MS Word
		/// </summary>
		/// <param name="replacementTag">The tag that was used to get the value</param>
		/// <param name="attribute">The datadriven attribute we're formatting.</param>
		/// <returns>Value to replace tag with.</returns>
		public String FormatReplacement(String replacementTag, IDataDrivenAttribute attribute)
		{
			if (String.IsNullOrEmpty(replacementTag)) return String.Empty;

			if (attribute == null || attribute.Value == null || ((attribute.Value is System.Collections.ICollection)))
			{
				return String.Empty;
			}

			CurrencySpellingInfo currencyInfo = CurrencySpellingInfoBuilder("dollar", "");
			// Only the first character of the symbol is used. By default it comes from the
			// server's region, and an override comes from the "currencysymbol" attribute. Any
			// symbol other than € or £ is spelled in dollars.
			char currencySymbol = System.Globalization.RegionInfo.CurrentRegion.CurrencySymbol[0];
			if (this.attributes != null && this.attributes.ContainsKey(CurrencyTextTagFormatter.CURRENCY))
			{
				// An empty or whitespace-only attribute makes [0] throw here, outside the try
				// block below.
				currencySymbol = (this.attributes[CurrencyTextTagFormatter.CURRENCY] as string).Trim()[ 0 ];
			}

			switch (currencySymbol )
			{
				case '€':
					currencyInfo = CurrencySpellingInfoBuilder("euro", "");
					break;
				case '£':
					currencyInfo = CurrencySpellingInfoBuilder("pound", "");
					break;
				
			}

			try
			{
				// The separator goes between thousand groups of the whole part only. It defaults
				// to a single space.
				return SpellCurrency(Convert.ToString(attribute.Value, CultureInfo.InvariantCulture), currencyInfo, attributes != null && attributes.ContainsKey("separator") ? attributes["separator"].ToString() : " ");
			}
			catch (Exception) { }

			return attribute.Value.ToString();
		}
		#endregion

		private static string[] r_positionArray = { "", " thousand", " million", " billion", " trillion", " quadrillion", " quintillion", };

		private static string[] r_digitArray = {
								 "",
								 "one", "two", "three", "four", "five",
								 "six", "seven", "eight", "nine"
							   };

		private static string[] r_tensArray = {
								 "",
								 "",
								 "twenty", "thirty", "forty", "fifty",
								 "sixty", "seventy", "eighty", "ninety"
							  };

		private static string[] r_teensArray = {
								"ten",
								"eleven", "twelve", "thirteen", "fourteen",
								"fifteen", "sixteen", "seventeen", "eighteen", "nineteen"
							 };

		/// <summary>
		/// Convert to the first, second etc from "one", "two" etc
		/// </summary>
		/// <param name="ordinal">The number to change.</param>
		/// <param name="verbose">Whether to use verbos version, i.e. eleventh or 11th.</param>
		/// <param name="titlecase">Capitalise the words, or leave lower case.</param>
		public string SpellOrdinal( string ordinal, bool verbose, bool titlecase = false )
		{
			// Only digits, '.', '+' and '-' are kept. "21st" is read as "21", and text with no
			// digits gives "zero".
			StringBuilder sb = new StringBuilder(ordinal.Length);

			foreach (char ch in ordinal)
			{
				if (char.IsNumber(ch) || ch == '.' || ch == '+' || ch == '-')
				{
					sb.Append(ch);
				}
			}

			string rounded = sb.ToString();

			if ( string.IsNullOrEmpty( rounded ) ) return "zero";

			// The number is spelled with no unit names and never pluralised. Only the last word
			// then decides the ordinal ending. For example, "twenty one" becomes "twenty first".
			rounded = SpellCurrency( rounded, string.Empty, string.Empty, string.Empty, singularEnding: true );

			string[ ] wordsIn = rounded.Split( new char[ ] { ' ' } );

			rounded = wordsIn[ wordsIn.Length - 1 ];

			sb = new StringBuilder();

			for( int lp = 0; lp < (wordsIn.Length - 1); lp++ ) {
				sb.AppendFormat( "{0} ", wordsIn[ lp ] );
			}

			string roundedDslashD = string.Empty;

			if ( string.Compare(rounded,"one", true) == 0 )
			{
				// The non-verbose form appends the suffix to the ordinal text exactly as passed
				// in, not to the filtered digits. This is also the case for the forms below.
				roundedDslashD = verbose ? string.Format( "{0}first", sb.ToString() ) : string.Format( "{0}st", ordinal );
			}
			else if (string.Compare(rounded, "two", true) == 0)
			{
				roundedDslashD =  verbose ? string.Format( "{0}second", sb.ToString() ) : string.Format( "{0}nd", ordinal );
			}
			else if  (string.Compare(rounded, "three", true) == 0)
			{
				roundedDslashD =  verbose ? string.Format( "{0}third", sb.ToString() ) : string.Format( "{0}rd", ordinal );
			}
			else if (string.Compare(rounded, "five", true) == 0 && verbose )
			{
				roundedDslashD =   string.Format( "{0}fifth", sb.ToString() );
			}
			else if ( string.Compare(rounded, "eight", true) == 0 && verbose )
			{
				roundedDslashD = string.Format( "{0}eighth", sb.ToString() );
			}
			else if ( string.Compare(rounded, "nine", true) == 0 && verbose )
			{
				roundedDslashD = string.Format( "{0}ninth", sb.ToString() );
			}
			else if ( string.Compare(rounded, "twelve", true) == 0 && verbose )
			{
				roundedDslashD = string.Format( "{0}twelfth", sb.ToString() );
			}
			else if ( string.Compare(rounded, "twenty", true) == 0 && verbose )
			{
				roundedDslashD = string.Format( "{0}twentieth", sb.ToString() );
			}
			else if ( string.Compare(rounded, "thirty", true) == 0 && verbose )
			{
				roundedDslashD = string.Format( "{0}thirtieth", sb.ToString() );
			}
			else if ( string.Compare(rounded, "forty", true) == 0 && verbose )
			{
				roundedDslashD = string.Format( "{0}fortieth", sb.ToString() );
			}
			else if ( string.Compare(rounded, "fifty", true) == 0 && verbose )
			{
				roundedDslashD = string.Format( "{0}fiftieth", sb.ToString() );
			}
			else if ( string.Compare(rounded, "sixty", true) == 0 && verbose )
			{
				roundedDslashD = string.Format( "{0}sixtieth", sb.ToString() );
			}
			else if ( string.Compare(rounded, "seventy", true) == 0 && verbose )
			{
				roundedDslashD = string.Format( "{0}seventieth", sb.ToString() );
			}
			else if ( string.Compare(rounded, "eighty", true) == 0 && verbose )
			{
				roundedDslashD = string.Format( "{0}eightieth", sb.ToString() );
			}
			else if ( string.Compare(rounded, "ninety", true) == 0 && verbose )
			{
				roundedDslashD = string.Format( "{0}ninetieth", sb.ToString() );
			}
			else
			{
				// The default case adds "th" to the last word, for example "six" becomes "sixth".
				// Non-verbose 11, 12 and 13 end in "one", "two" and "three" only when spelled as
				// "eleven", "twelve" and "thirteen", so they fall through to "th" as well.
				roundedDslashD = verbose ? string.Format("{0}{1}th", sb.ToString(), rounded) : string.Format( "{0}th", ordinal );
			}

			if ( titlecase )
			{
				//capitalise each word.
				wordsIn = roundedDslashD.Split( new char[ ] { ' ' } );

				sb = new StringBuilder();

				for (int lp=0;lp < wordsIn.Length;lp++)
				{
					if ( string.IsNullOrEmpty( wordsIn[ lp ] ) ) continue;

					if ( sb.Length > 0 )
					{
						sb.Append(" ");
					}

					// Each word is capitalised and its remaining letters lowered. Empty pieces
					// from double spaces are dropped.
					sb.Append(string.Format( "{0}{1}", char.ToUpper( wordsIn[ lp ][ 0 ] ), wordsIn[ lp ].Length > 1 ? wordsIn[ lp ].Substring( 1, wordsIn[ lp ].Length - 1 ).ToLower( ) : string.Empty ));
				}

				roundedDslashD = sb.ToString().Trim();
			}

			return roundedDslashD;
		}

		internal string SpellCurrency( string number, CurrencySpellingInfo currency, string separator ) {
			StringBuilder sb = new StringBuilder(number.Length);

			foreach (char ch in number)
			{
				if (char.IsNumber(ch) || ch == '.' || ch == '+' || ch == '-')
				{
					sb.Append(ch);
				}
			}

			//everything should have a period
			if ( sb.Length > 0 && sb.ToString().IndexOf(".") == -1 )
			{
				sb.Append(".0");
			}

			number = sb.ToString();

			// The "0" check can only match an input of "0" with no period, which the step above
			// has already ruled out. Zero amounts are caught later in AssembleNumberString.
			if ( string.IsNullOrEmpty( number ) || string.Compare( number, "0" ) == 0 ) return "zero";

			int dec = 0;

			int period = number.IndexOf( '.' );

			if( period != -1 ) {
				//Take at most two digits after the period, so that nnnn.n is read as nnnn.n0
				StringBuilder decVal = new StringBuilder();

				// Digits past the second decimal place are dropped, not rounded. 12.349 is read as
				// 12 and 34.
				for( int lp = period + 1; lp < number.Length && lp < ( period + 3 ) ; lp++ ) {
					decVal.Append( number[ lp ] );
				}

				//Make sure its 2 dec places
				if( decVal.Length == 1 ) {
					// A single decimal digit is a tenths value. "5.5" gives 50 cents, not 5.
					decVal.Append( "0" );
				}

				int.TryParse( decVal.ToString(), out dec );
			}

			// The whole part must fit in Int32, and a sign is allowed. Larger values throw, and
			// FormatReplacement then returns the raw value.
			int whole = Convert.ToInt32( period == -1 ? number : number.Substring( 0, period ) );

			return AssembleNumberString( whole, dec, currency, separator );
		}

		/// <summary>
		/// Handles the numbers before and after the decimal place.
		/// </summary>
		internal string GetNumberString(int num, string separator)
		{
			StringBuilder stringNum = new StringBuilder();

			int position = 0;
			//loop through the number.

			while (num > 0)
			{
				if (num % 1000 != 0)
				{
					stringNum.Insert(0, SpellThreeDigits(num % 1000) + r_positionArray[position]);
				}

				// The separator is placed before every group except the highest, even after a zero
				// group is skipped. 1000000 therefore gives "one million" with two separators in
				// front.
				if ((num / 1000) != 0)
				{
					stringNum.Insert(0, separator);
				}

				num = num / 1000;
				position++;
			}

			return stringNum.ToString();
		}
		#endregion

		#region Currency Spelling

		/// <summary>
		/// Spells a full currency number
		/// </summary>
		public string SpellCurrency(string number, string whole, string fraction, string separator = " ", bool singularEnding = false)
		{
			CurrencySpellingInfo currencyInfo = CurrencySpellingInfoBuilder(whole, fraction);

			// The flag can only switch pluralising off, never back on, for a currency that is
			// normally pluralised.
			currencyInfo.WholeSingularPlural |= singularEnding;

			return SpellCurrency(number, currencyInfo, separator);
		}

		/// <summary>
		/// Build the full string when dealing with dollars and cents.
		/// </summary>
		internal string AssembleNumberString(int wholeNum, int decimalNum, CurrencySpellingInfo currencyInfo, string separator)
		{
			// Only the whole part carries the sign, so -0.50 reads as "fifty cents" with no
			// "negative".
			bool negative = false;

			if (wholeNum == 0 && decimalNum == 0) //if no currency, just return zero.
				return "zero";

			if (wholeNum < 0)
			{
				wholeNum = -wholeNum;
				negative = true;
			}

			string sentence = GetNumberString(wholeNum, separator);	//pound bit
			string sentence2 = GetNumberString(decimalNum, " "); //pence bit

			StringBuilder sb = new StringBuilder();

			sb.Append(negative ? "negative" : "");


			if (string.IsNullOrEmpty(sentence) == false)	//pound bit
			{
				sb.Append((sb.Length > 0 ? " " : "") + sentence + (!string.IsNullOrEmpty( currencyInfo.Whole) ? " " + currencyInfo.Whole : string.Empty));

			}

			// The "s" is added to the word just written. With no unit name it lands on the number
			// itself.
			if (wholeNum > 1 && currencyInfo.WholeSingularPlural == false )//use plurals if needed.
				sb.Append("s");

			if ( string.IsNullOrEmpty( sentence2 ) == false )
			{
				// "and" is used only when there is a whole part. For example, 1.23 dollars gives
				// "one dollar and twenty three cents".
				if (string.IsNullOrEmpty(sentence) == false)//joins "pence" bit if theres a pound bit before it
					sb.Append(" and");

				sb.Append((sb.Length > 0 ? " " : "") + sentence2 + (!string.IsNullOrEmpty(currencyInfo.Fraction) ? " " + currencyInfo.Fraction : string.Empty));

				if (decimalNum > 1 && currencyInfo.FractionSingularPlural == false ) //use plural if needed
					sb.Append("s");
			}

			return sb.ToString().Trim();

		}


		/// <summary>
		/// Takes 0 to 999 and returns an empty string for 0. The teens table is used when the tens
		/// digit is 1, for example 115 gives "one hundred fifteen".
		/// </summary>
		private static string SpellThreeDigits(int threeDigits)
		{
			StringBuilder sb = new StringBuilder();

			if (threeDigits / 100 != 0)
			{
				sb.Append(r_digitArray[threeDigits / 100] +" hundred");
				if ((threeDigits % 100) != 0)
					sb.Append(" ");
			}

			int tens = (threeDigits % 100) / 10;
			int units = (threeDigits % 10);

			if (tens == 1)
			{
				sb.Append(r_teensArray[units]);
			}
			else
			{
				sb.Append(r_tensArray[tens]);
				if ((tens != 0) && (units != 0))
					sb.Append(" ");

				sb.Append(r_digitArray[units]);
			}

			return sb.ToString();
		}

		#endregion 
	}
	#endregion

	#region PercentageTagFormatter
	/// <summary>
	///Class used for replacing data driven field tags in templates.
	/// This handles the percentage
	/// </summary>
	[Serializable]
	public class PercentageTagFormatter : IReplacementFormatter
	{
		#region Fields

		private static string PERCENTAGE_FORMAT = "format";

		private System.Collections.Hashtable attributes = null;

		#endregion

		#region IReplacementFormatter Implementation

		/// <summary>
		/// Friendly Name of this replacement format. This name will be displayed in the data driven tool to the user.
		/// </summary>
		public String FriendlyName
		{
			get { return "Percentage"; }
		}
		#endregion

		#region IReplacementFormatter Interface
		public bool Initialise( System.Collections.Hashtable attributes )
		{
			this.attributes = attributes;
			return true;
		}
		#endregion

		#region Public Methods

		#region FormatReplacement
		/// <summary>
		/// Take the field value as stored in BDD, and turn it into something for replacing the tag with in MS Word
		/// </summary>
		/// <param name="replacementTag">The tag that was used to get the value</param>
		/// <param name="attribute">The datadriven attribute we're formatting.</param>
		/// <returns>Value to replace tag with.</returns>
		public String FormatReplacement( String replacementTag, IDataDrivenAttribute attribute )
		{
			if ( String.IsNullOrEmpty( replacementTag ) ) return String.Empty;

			if ( attribute == null || attribute.Value == null || ( ( attribute.Value is System.Collections.ICollection ) ) )
			{
				return String.Empty;
			}

			// "P" with the invariant culture multiplies by 100, so a stored 0.25 prints as "25.00
			// %".
			String formatString = "P";
			if ( this.attributes != null && this.attributes.ContainsKey( PercentageTagFormatter.PERCENTAGE_FORMAT ) )
			{
				formatString = this.attributes[ PercentageTagFormatter.PERCENTAGE_FORMAT ] as string;
			}

			try
			{
				return Convert.ToDecimal( attribute.Value ).ToString( formatString, CultureInfo.InvariantCulture );
			}
			catch ( Exception ) { }

			return attribute.Value.ToString();


		}
		#endregion

		#endregion
	}

	#endregion

	#region DefaultTagFormatter Class

	/// <summary>
	/// Class used for replacing data driven field tags in templates.
	/// This class must implement IReplacementFormatter or it won't be loaded in
	/// IReplacementFormatter has 2 interface methods:FormatReplacement and Initialise.
	/// FormatReplacement is the only way to run any other code, so if its needed,
	/// you need some generic interface to the class or some way for the interface to
	/// call the methods you want.
	/// Name and FriendlyName are displayed to the use in drop downs etc.
	/// </summary>
	[Serializable]
    public class DeafaultTagFormatter : IReplacementFormatter
	{
		#region Fields
		private System.Collections.Hashtable attributes = null;
		#endregion

		#region IReplacementFormatter Implementation

		/// <summary>
		/// Friendly Name of this replacement format. This name will be displayed in the data driven tool to the user.
		/// </summary>
		public String FriendlyName
		{
			get { return "String" ; }
		}
		#endregion

		#region IReplacementFormatter Interface
		public bool Initialise( System.Collections.Hashtable attributes )
		{
			this.attributes = attributes;
			return true;
		}

		#endregion

		#region Public Methods

		#region FormatReplacement
		/// <summary>
		/// Take the field value as stored in BDD, and turn it into something for replacing the tag with in MS Word
		/// </summary>
		/// <param name="replacementTag">The tag that was used to get the value</param>
		/// <param name="attribute">The datadriven attribute we're formatting.</param>
		/// <returns>Value to replace tag with.</returns>
		public String FormatReplacement( String replacementTag, IDataDrivenAttribute attribute )
		{
			if ( String.IsNullOrEmpty( replacementTag ) ) return String.Empty;

			// Collections are blanked out rather than printing their type name.
			if ( attribute == null || attribute.Value == null || ( ( attribute.Value is System.Collections.ICollection ) ) )
			{
				return String.Empty;
			}

			return attribute.Value.ToString();
		}
		#endregion

		#endregion
	}

	#endregion

}
