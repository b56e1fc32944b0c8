/*
 * Holds a multiple-choice branch request, made of options keyed by integer and a cardinality rule;
 * it defaults to OneOrMore with an empty dictionary.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// The factory stores these as their integer values 0, 1 and 2, so reordering the members
    /// changes how stored strings read back.
    /// </summary>
    public enum BranchMultipleChoiceOptions : int { ZeroOrMore, OneOrMore, OnlyOne }
    [Serializable]
    public class BranchMultipleChoiceActivityRequestData
    {
        private Dictionary<int, string> options = null;
        public Dictionary<int, string> Options
        {
            get { return options; }
            set { options = value; }
        }

        private BranchMultipleChoiceOptions cardinality = BranchMultipleChoiceOptions.OneOrMore;
        public BranchMultipleChoiceOptions Cardinality
        {
            get { return cardinality; }
            set { cardinality = value; }
        }

        /// <summary>
        /// Stores the dictionary reference it is given, even null.
        /// </summary>
        public BranchMultipleChoiceActivityRequestData(BranchMultipleChoiceOptions cardinality, Dictionary<int, string> options)
        {
            Cardinality = cardinality;
            Options = options;
        }

        public BranchMultipleChoiceActivityRequestData()
            : this(BranchMultipleChoiceOptions.OneOrMore, new Dictionary<int, string>())
        {
        }
    }
}
