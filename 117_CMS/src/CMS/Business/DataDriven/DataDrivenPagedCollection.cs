using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using CMS.Business.Serialization;
using CMS.Shared;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// A paged collection of datadriven entities
	/// </summary>
	/// <typeparam name="T"></typeparam>
	[Serializable]
    public class DataDrivenPagedCollection<T> : ISerializable {
		
		#region Private Properties

		/// <summary>
		/// Null only when a constructor or setter is given null; the parameterless constructor and
		/// deserialization both start with an empty list.
		/// </summary>
		private List<T> values = null;

		private int startRowIndex = 0;

		private int maxRows = 0;

		private int totalRows = 0;

		#endregion

		#region Public Properties

		public List<T> Values {
			get{return values;}
			set { values = value; }
		}

		public int StartRowIndex {
			get { return startRowIndex; }
			set { startRowIndex = value; }
		}

		public int MaxRows {
			get { return maxRows; }
			set { maxRows = value; }
		}

		public int TotalRows {
			get { return totalRows; }
			set { totalRows = value; }
		}

		/// <summary>
		/// Returns flag to identify if there are rows remaining in the collection
		/// </summary>
		public bool HasMore {
			// With start 20, 10 values and a total of 50, this returns true. It throws if values
			// is null, and a total of -1 always gives false.
			get {
				return (startRowIndex + values.Count) < totalRows;
			}
		}

		#endregion

		#region ctor
		public DataDrivenPagedCollection() {
			values = new List<T>();
		}

	    /// <summary>
	    /// When pageDetail is null the paging fields stay 0, so HasMore is false.
	    /// </summary>
	    public DataDrivenPagedCollection(List<T> values, DataDrivenPageDetail pageDetail) {
			//value
			this.Values = values;

			//check page details are not null
		    if (pageDetail != null) {
		        //store the index
		        startRowIndex = pageDetail.StartRowIndex;
		        maxRows = pageDetail.MaxRows;
		        totalRows = pageDetail.TotalRows;
		    }
		}

        public DataDrivenPagedCollection(List<T> values, int startRowIndex, int maxRows, int totalRows)
        {
            //store the index
            this.values = values;
            this.startRowIndex = startRowIndex;
            this.maxRows = maxRows;
            this.totalRows = totalRows;
        }

		/// <summary>
		/// Appends the contents of the results of two data collections ignoring the paging information
		/// </summary>
		/// <param name="collection"></param>
		public void AddRange(DataDrivenPagedCollection<T> collection) {
			//check no values
			if (collection == null || collection.values == null) {
				return;
			}

			//ensure there next values
			if (values == null) {
				values = new List<T>();
			}

			//add range
			values.AddRange(collection.Values);
		}
		#endregion

		#region ISerializable Members

		/// <summary>
		/// Fields are matched by their short serialized names, so the letters must stay the same as
		/// in GetObjectData. Missing entries keep their defaults, and a missing "a" leaves an empty
		/// list.
		/// </summary>
		public DataDrivenPagedCollection(SerializationInfo info, StreamingContext context) {
			values = new List<T>();

			//enumerate serialized values
			SerializationInfoEnumerator infoEnum = info.GetEnumerator();
			while (infoEnum.MoveNext()) {
				SerializationEntry entry = infoEnum.Current;
				switch (entry.Name) {
					case "a":
						values = SerializationCollection.Deserialize<T>(entry.Name, false, info, context);
						break;
					case "b":
						startRowIndex = info.GetInt32(entry.Name);
						break;
					case "c":
						maxRows = info.GetInt32(entry.Name);
						break;
					case "d":
						totalRows = info.GetInt32(entry.Name);
						break;
				}
			}
		}

		/// <summary>
		/// When values is null the "a" entry is left out, and a round trip then yields an empty
		/// list rather than null.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			if (values != null) {
				SerializationCollection.Serialize<T>("a", values, false, info, context);
			}
		    info.AddValue("b", startRowIndex);
			info.AddValue("c", maxRows);
			info.AddValue("d", totalRows);
		}

		#endregion

	}
}
