/*
 * Names a rule engine class together with its attributes. GetRule creates the class through the
 * base class, returns null when it does not implement IRuleEngine, and otherwise initialises it
 * with these attributes. Clone copies the class name and a shallow copy of the attribute table.
 */
using System;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
	[Serializable]
	public class RuleClass : AbstractClassInitialiser, IRuleClass
	{
        public RuleClass() : base()
        {
        }

        public RuleClass(string ruleClass) : base (ruleClass)
        {
        }

		public IRuleEngine GetRule()
        {
           IRuleEngine rule = GetClass() as IRuleEngine;
			if (rule == null)
			{
				return null;
			}

			rule.Initialise(this.Attributes);
			return rule;
        }

		public object Clone()
		{
			var    rule = new RuleClass();

            rule.ClassName = ClassName;
            rule.Attributes = this.Attributes.Clone() as System.Collections.Hashtable;
			return rule;
		}
	}
}
