/*
 * Takes a string property map to initialise an object and returns a bool.
 */
using System.Collections.Generic;

namespace CMS.DD.Schema.Model
{
	public interface IInitialise
	{
		bool Initialise(Dictionary<string,string> properties);
	}
}
