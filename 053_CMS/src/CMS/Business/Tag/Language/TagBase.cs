/*
 * Defines tag identity and the state shared by parsed tags. TagId reduces text to a 64-bit value
 * taken from its SHA-256 hash and compares by that value, and both Empty and null-or-empty text
 * give zero. TagBase stores a tag's profile, id, delimiters, name, wrapped data, value and child
 * tags. Its constructor strips delimiters from the name, lets a type prefix in the name set
 * ValueType, and wraps the data in delimiters. TagBaseEx adds an untyped DataEx slot.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using CMS.Business.Util;

namespace CMS.Business.Tag.Language
{
	[Serializable]
	public class TagId
	{
		/// <summary>
		/// Combines the parent's value with the hash of data by bitwise OR, so the result keeps
		/// every bit set in the parent; parent must not be null.
		/// </summary>
		public static TagId Instance(TagId parent, string data)
		{
			TagId result = TagId.Instance(data);
			return new TagId(parent.value | result.value);
		}

		public static TagId Instance(string data)
		{
			long value = 0;
			if (!string.IsNullOrEmpty(data))
			{
				// Hashes the UTF-16 bytes of data and XORs the 8-byte words at offsets 0, 8 and 24
				// into one long. Equal text always gives equal ids, but different text can
				// collide.
				byte[] bytes = Encoding.Unicode.GetBytes(data);
				System.Security.Cryptography.SHA256Managed crypto = new System.Security.Cryptography.SHA256Managed();

				byte[] hash = crypto.ComputeHash(bytes);
				long part1 = BitConverter.ToInt64(hash, 0);
				long part3 = BitConverter.ToInt64(hash, 8);
				long part4 = BitConverter.ToInt64(hash, 24);
				value = part1 ^ part3 ^ part4;
			}

			return new TagId(value);
		}

		protected long value;

		public static TagId Empty = new TagId();

		private TagId()
		{
		}

		private TagId(long value)
		{
			this.value = value;
		}

		public override bool Equals(object obj)
		{
            // Delegates to operator ==, so a null or non-TagId argument yields false.
            return (this == obj as TagId);
		}

		public static bool operator ==(TagId a, TagId b)
		{
			// If both are null, or both are same instance, return true.
			if (System.Object.ReferenceEquals(a, b))
			{
				return true;
			}

			// If one is null, but not both, return false.
			if (((object)a == null) || ((object)b == null))
			{
				return false;
			}

			// Return true if the fields match:
			return a.value == b.value;
		}

		public static bool operator !=(TagId a, TagId b)
		{
			return !(a == b);
		}

		public override int GetHashCode()
		{
            // Hashes the decimal string of value, so ids equal under == also have equal hash
            // codes.
            return Convert.ToString(this).GetHashCode();
		}

		public override string ToString()
		{
			return Convert.ToString(value);
		}
	}

	[Serializable]
	public abstract class TagBase : ITag
	{
		/// <summary>
		/// Resolves through the five-argument overload below, so name and data are both empty.
		/// </summary>
		public TagBase(TagProfile profile) : this(profile, TagId.Empty, string.Empty, SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING) { }

		public TagBase(TagProfile profile, TagId id, string name, string data) : this(profile, id, name, data, SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING) { }

		/// <summary>
		/// Passes name as the data too, so Data becomes the name wrapped in the given delimiters.
		/// </summary>
		public TagBase(TagProfile profile, TagId id, string name, string opening, string closing) : this(profile, id, name, name, opening, closing) { }
	
		protected TagProfile profile;
		protected TagId id = TagId.Empty;
		protected TagId textId = TagId.Empty;
		protected string data = string.Empty;
		protected string opening = SpecialTagConstants.OPENING;
		protected string closing = SpecialTagConstants.CLOSING;
		protected string name = string.Empty;
		protected string alias = string.Empty;
		protected string value = string.Empty;
		protected Type valueType = typeof(string);
		protected string source = string.Empty;
		protected List<ITag> tags = new List<ITag>();

		public TagBase(TagProfile profile, TagId id, string name, string data, string opening, string closing)
		{
			this.profile = profile;
			this.id = id;
			this.opening = opening;
			this.closing = closing;
			// Strip runs before SetName so a type prefix is read from the bare name. SetName may
			// also replace the field initializer's string default for valueType.
			this.name = SetName(Strip(name, opening, closing));
			this.data = Protect(data, opening, closing);
		}

		public TagProfile Profile
		{
			get
			{
				return profile;
			}
		}

		public virtual TagId Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public virtual TagId TextId
		{
			get
			{
				return textId;
			}
			set
			{
				textId = value;
			}
		}

		public virtual string Opening
		{
			get
			{
				return opening;
			}
		}

		public virtual string Closing
		{
			get
			{
				return closing;
			}
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public virtual string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public virtual string Alias
		{
			get
			{
				return alias;
			}
			set
			{
				alias = value;
			}
		}

		public virtual string Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
			}
		}

		public virtual Type ValueType
		{
			get
			{
				return valueType;
			}
			set
			{
				valueType = value;
			}
		}
		
		public string Data
		{
			get
			{
				return data;
			}
		}

		public string Source
		{
			get
			{
				return source;
			}
			set
			{
				source = value;
			}
		}

		public virtual List<ITag> Tags
		{
			get
			{
				return tags;
			}
			set
			{
				tags = value;
			}
		}

		public void AppendData(string data)
		{
			// Joins new data to existing data with a carriage return; null or empty existing data
			// is simply replaced.
			this.data = string.IsNullOrEmpty(this.data) ? data : string.Format("{0}{1}{2}", this.data, '\r', data);
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			return name;
		}

		/// <summary>
		/// A string argument is compared case-insensitively with Name. When both tags have the
		/// Simple profile, two document tags compare their Data and all others compare their Name,
		/// both case-insensitively. Any other profile combination requires equal TagIds.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is string)
			{
				return System.Collections.CaseInsensitiveComparer.Default.Compare(this.Name, obj) == 0;
			}
			else if (obj is ITag)
			{
				ITag tag = obj as ITag;
				if(tag.Profile == TagProfile.Simple && Profile == TagProfile.Simple)
				{
					// Tag profiles are equal - maybe TagDocument
					if(PrimitiveTagHelper.IsDocumentTag(tag) && PrimitiveTagHelper.IsDocumentTag(this))
					{
						return System.Collections.CaseInsensitiveComparer.Default.Compare(this.Data, tag.Data) == 0;
					}
					return System.Collections.CaseInsensitiveComparer.Default.Compare(this.Name, tag.Name) == 0;
				}
				return id == (obj as ITag).Id;
			}
			
			return false;
		}

		public override int GetHashCode()
		{
			return Name.GetHashCode();
		}

		public static string FormatName(string name)
		{
			// Produces an escaped pattern such as \<name\> for the default delimiters; name itself
			// is not escaped.
			return string.Format("\\{0}{1}\\{2}", SpecialTagConstants.OPENING, name, SpecialTagConstants.CLOSING);
		}

		/// <summary>
		/// Example: "date.Created" sets valueType to DateTime and returns "Created", and "int.a.b"
		/// gives int and "a.b". decimal, float, number and currency all map to float. An unknown
		/// first token resets valueType to string and returns the name unchanged. A name with no
		/// dot leaves valueType as it was.
		/// </summary>
		protected string SetName(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return name;
			}

			string[] tokens = name.Split('.');
			if (tokens.Length <= 1)
			{
				return name;
			}

			bool found = false;
			if (string.Compare(tokens[0], "date", true) == 0 || string.Compare(tokens[0], "datetime", true) == 0)
			{
				valueType = typeof(DateTime);
				found = true;
			}
			else if (string.Compare(tokens[0], "int", true) == 0 || string.Compare(tokens[0], "integer", true) == 0)
			{
				valueType = typeof(int);
				found = true;
			}
			else if (string.Compare(tokens[0], "long", true) == 0)
			{
				valueType = typeof(long);
				found = true;
			}
			else if (string.Compare(tokens[0], "decimal", true) == 0
				|| string.Compare(tokens[0], "float", true) == 0
				|| string.Compare(tokens[0], "number", true) == 0
				|| string.Compare(tokens[0], "currency", true) == 0)
			{
				valueType = typeof(float);
				found = true;
			}
			else
			{
				valueType = typeof(string);
			}

			if (!found)
			{
				return name;
			}

			StringBuilder builder = new StringBuilder();
			for (int i = 1; i < tokens.Length; i++)
			{
				if (builder.Length > 0)
				{
					builder.Append('.');
				}
				builder.Append(tokens[i]);
			}
			return builder.ToString();
		}

		protected string Strip(string data, string opening, string closing)
		{
			return PrimitiveTagHelper.Strip(data, opening, closing);
		}

		/// <summary>
		/// Prepends opening only when neither it nor its backslash-escaped form appears anywhere in
		/// data. Appends closing when data does not already end with it. For example "foo" becomes
		/// "&lt;foo&gt;", but "a&lt;b" becomes "a&lt;b&gt;". Null or empty data is returned as is.
		/// </summary>
		protected string Protect(string data, string opening, string closing)
		{
			if (string.IsNullOrEmpty(data))
			{
				return data;
			}

			if (data.IndexOf(opening, StringComparison.CurrentCultureIgnoreCase) == -1 &&
				data.IndexOf(string.Format(@"\{0}", opening), StringComparison.CurrentCultureIgnoreCase) == -1)
			{
				data = data.Insert(0, opening);
			}
			if (!data.EndsWith(closing, StringComparison.CurrentCultureIgnoreCase))
			{
				data = data.Insert(data.Length, closing);
			}
			return data;
		}

	}

	[Serializable]
	public abstract class TagBaseEx : TagBase, ITagEx
	{
		/// <summary>
		/// Extra payload for subclasses; it is null until set.
		/// </summary>
		private object dataEx = null;

		public TagBaseEx(TagProfile profile) : base(profile, TagId.Empty, string.Empty, SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING) { }

		public TagBaseEx(TagProfile profile, TagId id, string name, string data) : base(profile, id, name, data, SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING) { }

		public TagBaseEx(TagProfile profile, TagId id, string name, string opening, string closing) : base(profile, id, name, name, opening, closing) { }

		public TagBaseEx(TagProfile profile, TagId id, string name, string data, string opening, string closing) : base(profile, id, name, data, opening, closing) { }

		public object DataEx
		{
			get
			{
				return dataEx;
			}
			set
			{
				dataEx = value;
			}
		}


	}


}
