/*
 * Describes a class by its name and string attributes, which GetAttribute reads by name. GetClass
 * returns the class as an object, and NewInstance is a settable flag.
 */
using System.Collections.Generic;
using CMS.DD.Schema.Model;
using CMS.Util;


namespace CMS.DD.Schema.Model
{
	public interface IClassInitialiser
	{
		string GetAttribute(string name);
		Dictionary<string,string> Attributes { get; set; }
		string ClassName { get; set; }
		object GetClass();
		bool NewInstance { get; set; }
	}
}
