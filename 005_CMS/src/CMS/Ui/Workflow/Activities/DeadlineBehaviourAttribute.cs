/*
 * Serializable holder for a single text choice of how a deadline and an escalation affect each
 * other. The three static strings are the offered choices, with "Independant" as the default.
 * Equality and hashing depend only on that text.
 */
using System;

namespace CMS.Ui.Workflow.Activities
{
    [Serializable]
    public class DeadlineBehaviourAttribute
	{
		private string behaviour = standard;

		public static string standard		= "Independant";
		public static string escalation		= "Escalation Reached stops Deadline";
		public static string deadline		= "Deadline Reached stops Escalation";

		public DeadlineBehaviourAttribute() {}

		public DeadlineBehaviourAttribute(string behaviour)
		{
			this.behaviour = behaviour;
		}

		public string Behaviour
		{
			get { return behaviour; }
			set { behaviour = value; }
		}

		public override bool Equals(object obj)
		{
			DeadlineBehaviourAttribute dbAttr = obj as DeadlineBehaviourAttribute;
			if (dbAttr == null)
				return false;
			else
				return dbAttr.Behaviour == this.Behaviour;
		}

		public override int GetHashCode()
		{
			// Behaviour can be set to null through the constructor or setter, and this call uses
			// it directly.
			return this.Behaviour.GetHashCode();
		}

		public override string ToString()
		{
			return Behaviour;
		}
	}
}
