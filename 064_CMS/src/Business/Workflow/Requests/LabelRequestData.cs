/*
 * Defines the label request payload and two display helpers. LabelAggregate pairs a label ID with
 * its name, and LabelCollection wraps an array of them whose text form is the names joined by
 * commas.
 */
using System;
using System.Linq;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class LabelRequestData
    {
        public LabelRequestData() { }
        public LabelRequestData(long? objectID, long[] labels, short action, short type) 
        {
            ObjectID = objectID;
            Labels = labels;
            Action = action;
            Type = type;
        }
        public long? ObjectID { get; set; }
        public long[] Labels { get; set; }
        public short Action { get; set; }
        public short Type { get; set; }
    }

    [Serializable]
    public class LabelAggregate
    {
        public long LabelID { get; set; }
        public string LabelName { get; set; }
    }

	[Serializable]
	public class LabelCollection
	{
        public LabelAggregate[] Collection
        {
            get { return collection; }
            set { collection = value; }
        }
        /// <summary>
        /// Starts as an empty array, so a new LabelCollection prints as an empty string rather than
        /// failing.
        /// </summary>
        LabelAggregate[] collection = new LabelAggregate[0];

        public LabelCollection() { }
        public LabelCollection(System.Collections.Generic.List<LabelAggregate> labels) 
        { 
            Collection = labels.ToArray();        
        }

        public override string ToString()
        {
            // Example: the names Urgent and Billed give "Urgent, Billed"; a null LabelName becomes
            // an empty slot, as in "Urgent, ".
            return String.Join(", ", Collection.Select(l => l.LabelName));
        }
	}
}
