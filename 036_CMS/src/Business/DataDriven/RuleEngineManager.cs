/*
 * A process-wide registry of rule engines by key, reached through the static Instance. A lookup
 * for a key that was never set, or that was set to null, returns one shared BasicRuleEngine held
 * by the manager, so the getter never returns null. Setting a key replaces any earlier engine
 * stored under it.
 */
using System.Collections;

namespace CMS.Business.DataDriven
{
	public class RuleEngineManager
	{
        public RuleEngineManager()
        {
        }

		#region RuleEngineManager Instance
		static RuleEngineManager instance = new RuleEngineManager();
		public static RuleEngineManager Instance { get { return instance; } }

		#endregion

		public IRuleEngine this[string key]
		{
			set
			{
				this.ruleEngines[key] = value;
			}
			get
			{
				var        ruleEngine = (IRuleEngine) this.ruleEngines[key];
				if (ruleEngine == null)
				{
					return this.basicRuleEngine;
				}

				return ruleEngine;
			}
		}

		#region RuleEngineManager RuleEngines
		private Hashtable ruleEngines = new Hashtable();
		#endregion

		#region RuleEngineManager BasicRuleEngine
		private BasicRuleEngine basicRuleEngine = new BasicRuleEngine();
		#endregion

		#region RuleEngineManager RegExpRuleEngine
		private StringRegularExpressionRule regExpRuleEngine = new StringRegularExpressionRule();
        #endregion
}
}
