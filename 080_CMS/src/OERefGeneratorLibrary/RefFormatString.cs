/*
 * Holds a parsed bracket-style case reference format. ParseCaseFormatString in OECaseRefLibrary
 * fills it, and GetPrefix and GetUniqueRef read it to build a reference. With its defaults, a
 * reference gets no zero padding, uses a per-prefix sequence and starts numbering at 1.
 */
using System;
using System.Collections.Generic;

namespace OERefGeneratorLibrary
{
	public class RefFormatString
	{
        private string _uniqueNumType = string.Empty;
        /// <summary>
        /// -1 means no padding: GetUniqueRef subtracts the digit count from it, and the negative
        /// result adds no zeros.
        /// </summary>
        private int _uniqueNumPadding = -1;
        private bool _uniqueNumGlobal = false;

        private string _freeTextSeperator = string.Empty;
        private string _freeTextPrefix = string.Empty;
        private string _freeTextSuffix = string.Empty;
        private string _seperator = string.Empty;
        /// <summary>
        /// Used only when no oe_reference row exists yet for the prefix; after that, numbers come
        /// from the stored row.
        /// </summary>
        private int startAt = 1;

        /// <summary>
        /// Null until assigned; ParseCaseFormatString creates the list and adds the first
        /// ';'-separated flag, which GetPrefix scans for CLIENTREF.
        /// </summary>
        public List<RefFormatStringFlag> Flags { get; set; }

        public string UniqueNumType
        {
            get { return _uniqueNumType; }
            set { _uniqueNumType = value; }
        }

        public int UniqueNumPadding
        {
            get { return _uniqueNumPadding; }
            set { _uniqueNumPadding = value; }
        }

        public bool UniqueNumGlobal
        {
            get { return _uniqueNumGlobal; }
            set { _uniqueNumGlobal = value; }
        }

        public string FreeTextSeperator
        {
            get { return _freeTextSeperator; }
            set { _freeTextSeperator = value; }
        }

        public string FreeTextPrefix
        {
            get { return _freeTextPrefix; }
            set { _freeTextPrefix = value; }
        }

        public string FreeTextSuffix
        {
            get { return _freeTextSuffix; }
            set { _freeTextSuffix = value; }
        }

        public string Seperator
        {
            get { return _seperator; }
            set { _seperator = value; }
        }

        public int StartAt
        {
            get { return startAt; }
            set { startAt = value; }
        }

		/// <summary>
		/// One entry from the leading bracket of the format, such as CLIENTREF, stored upper-cased
		/// in Flag.
		/// </summary>
		public class RefFormatStringFlag
		{
			string _flag = string.Empty;
			int _flagLength = -1;
			int _padding = -1;
			bool _skipLeadingNumbers = false;
			string _removeSpecialCharacters = string.Empty;

			public string Flag
			{
				get { return _flag; }
				set { _flag = value; }
			}

			public int FlagLength
			{
				get { return _flagLength; }
				set { _flagLength = value; }
			}

			public int Padding
			{
				get { return _padding; }
				set { _padding = value; }
			}

			public bool SkipLeadingNumbers
			{
				get { return _skipLeadingNumbers; }
				set { _skipLeadingNumbers = value; }
			}

			public string RemoveSpecialCharacters
			{
				get { return _removeSpecialCharacters; }
				set { _removeSpecialCharacters = value; }
			}
		}
	}
}
