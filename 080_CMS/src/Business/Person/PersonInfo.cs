/*
 * Holds a person's name, reference, title, five address lines and phone, and serialises them to
 * and from XML attributes. The two address properties join whichever lines are non-empty using a
 * chosen separator. The XML methods write and read the same attribute names, so a written element
 * can be read back, except for Migrated, which neither method includes.
 */
using System;
using System.Xml;
using System.Text;

using CMS.Business.Util;


namespace CMS.Business.Person
{
	[Serializable]
	public class PersonInfo : InfoBase
	{
		protected string reference = string.Empty;
		protected string title = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        private string address4 = string.Empty;
        private string address5 = string.Empty;
		protected string   phone = string.Empty;

		/// <summary>
		/// Not written by ToXML or read by FromXML, so its value does not carry through XML into a
		/// new instance.
		/// </summary>
		private bool migrated = false;

		/// <summary>
		/// Gives ID 0 and leaves every string field empty rather than null.
		/// </summary>
		public PersonInfo() : base(0, string.Empty)
		{
		}

        public override string ModelId
        {
            get { return "oe.personinfo"; }
        }

		public PersonInfo(int id, string reference, string title, string name, 
			string address1, string address2, string address3, 
			string address4, string address5, string phone) : 
			base(id, name)
		{
			Reference = reference;
			Title = title;
			Address1 = address1;
			Address2 = address2;
			Address3 = address3;
			Address4 = address4;
			Address5 = address5;
			this.phone = phone;
		}

		#region public properties
		public string Reference
		{
			get {return reference;}
			set {reference = value;}
		}

		public string Title
		{
			get {return title;}
			set {title = value;}
		}

		public string Address1
		{
			get {return address1;}
			set {address1 = value;}
		}

		public string Address2
		{
			get {return address2;}
			set {address2 = value;}
		}

		public string Address3
		{
			get {return address3;}
			set {address3 = value;}
		}

		public string Address4
		{
			get {return address4;}
			set {address4 = value;}
		}

		public string Address5
		{
			get {return address5;}
			set {address5 = value;}
		}

		/// <summary>
		/// Single-line form: the lines '1 High St', '' and 'Town' give '1 High St, Town'.
		/// </summary>
		public string ShortAddress
		{
			get { return MakeAddress(", "); } 
		}

		/// <summary>
		/// Multi-line form that separates lines with a comma and a carriage return, with no line
		/// feed.
		/// </summary>
		public string LongAddress
		{
			get { return MakeAddress(",\r"); } 
		}

		/// <summary>
		/// Null and empty lines are skipped. The flag records whether anything has been appended
		/// yet, so the separator only goes between lines and never leads. If every line is empty,
		/// the result is an empty string.
		/// </summary>
		private string MakeAddress(string separater)
		{
			bool first = false;
			StringBuilder address = new StringBuilder();

			if ((Address1 != null) && (Address1.Length != 0))
			{
				address.Append(Address1);
				first = true;
			}

			if ((Address2 != null) && (Address2.Length != 0))
			{
				if (first)
				{
					address.Append(separater);
				}
				address.Append(Address2);
				first = true;
			}

			if ((Address3 != null) && (Address3.Length != 0))
			{
				if (first)
				{
					address.Append(separater);
				}
				address.Append(Address3);
				first = true;
			}

			if ((Address4 != null) && (Address4.Length != 0))
			{
				if (first)
				{
					address.Append(separater);
				}
				address.Append(Address4);
				first = true;
			}

			if ((Address5 != null) && (Address5.Length != 0))
			{
				if (first)
				{
					address.Append(separater);
				}
				address.Append(Address5);
				first = true;
			}

			return address.ToString();
		}

		public string Phone
		{
			get {return phone;}
			set {phone = value;}
		}

		public bool Migrated
		{
			get {return migrated;}
			set {migrated = value;}
		}

		#endregion

		#region public methods
		public override string ToString()
		{
			return Name;
		}
		#endregion

		#region protected methods
		/// <summary>
		/// Adds attributes to an element the caller has already started, so the caller owns opening
		/// and closing that element.
		/// </summary>
		protected virtual void ToXML(ref XmlTextWriter writer)
		{
			writer.WriteAttributeString("ID", ID.ToString());
			writer.WriteAttributeString("Name", Name);
			writer.WriteAttributeString("Reference", Reference);
			writer.WriteAttributeString("Title", Title);
			writer.WriteAttributeString("Address1", Address1);
			writer.WriteAttributeString("Address2", Address2);
			writer.WriteAttributeString("Address3", Address3);
			writer.WriteAttributeString("Address4", Address4);
			writer.WriteAttributeString("Address5", Address5);
			writer.WriteAttributeString("Phone", Phone);
		}

		/// <summary>
		/// Reads attributes from the reader's current element. An absent attribute makes the
		/// indexer return null, so string properties become null and a missing ID becomes 0 through
		/// Convert.ToInt32.
		/// </summary>
		protected virtual void FromXML(XmlTextReader reader)
		{
			ID = Convert.ToInt32(reader["ID"]);
			Name = reader["Name"];
			Reference = reader["Reference"];
			Title = reader["Title"];
			Address1 = reader["Address1"];
			Address2 = reader["Address2"];
			Address3 = reader["Address3"];
			Address4 = reader["Address4"];
			Address5 = reader["Address5"];
			phone = reader["Phone"];
		}
		#endregion
	}
}
