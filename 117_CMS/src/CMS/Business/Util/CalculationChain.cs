using System;
using System.Collections.Generic;
using System.Text;

namespace CMS.Business.Util
{
	/// <summary>
	/// Orders calculated attributes so that each comes before the attributes it depends on.
	/// </summary>
	public class CalculationChain
	{
		public CalculationChain()
		{ }

		/// <summary>
		/// Order a List of CalculationChain.Formulas that represent a chain of
		/// model calculations.
		/// </summary>
		/// <param name="formulas"></param>
		/// <returns></returns>
		public List<string> Order( List<Formula> formulas )
		{
			// A dependency that has no formula of its own gets an empty placeholder, so lookups
			// during depth walking never miss a key.
			var dependencies = new Dictionary<string, DependencyElement>();

			// Build a Dictionary of Dependency rules
			foreach ( Formula f in formulas )
			{
				// A duplicate attribute replaces the earlier entry, so the last formula given
				// wins.
				dependencies[f.Attribute] = new DependencyElement( f );

				// Add the dependant attributes, if they don't have
				// corresponding Formula.
				foreach ( string d in f.Dependencies )
				{
					// The check keeps a real formula that was added earlier from being replaced by
					// a placeholder.
					if ( !dependencies.ContainsKey( d ) )
						dependencies[d] = new DependencyElement( new Formula( d ) );
				}
			}

			// Build a tree of the Formulas and Dependencies
			foreach ( string key in dependencies.Keys )
			{
				DependencyElement element = dependencies[key];
				if ( element == null )
					continue;

				foreach ( string name in element.Formula.Dependencies )
				{
					// The indexer throws KeyNotFoundException for missing keys, but every
					// dependency name was added above.
					DependencyElement de = dependencies[name];
					if ( de == null )
						continue;
					element.Dependencies.Add( de );
				}
			}

			// Create an ordering based on extent of dependency.
			var orders = new Dictionary<int, List<string>>();
			// Each attribute is recorded at every depth at which it can be reached from any start.
			foreach ( string name in dependencies.Keys )
			{
				// Each start gets a fresh visited list; it is used only to report the path when a
				// cycle is found.
				var visited = new List<string>();
				DependencyElement element = dependencies[name];

				// The walk is exponential for deep shared chains, because shared parts are walked
				// once for each path.
				_Depth( 0, element, orders, dependencies, visited );
			}

			// Obtain a sorted list of depth values, ordered
			// descending.
			List<int> keys = new List<int>( orders.Keys );
			// Deepest first: for A depending on B and B depending on C, C is at depth 2, B at 1
			// and A at 0, so the result is C, B, A.
			keys.Sort( new IntComparer() );

			// Build a list based on the descending order of dependency
			// extent.
			var ret = new List<string>();
			foreach ( int key in keys )
			{
				List<string> lst = orders[key];
				foreach ( string name in lst )
				{
					// Each attribute is kept at its first (deepest) position, so every dependency
					// comes before the attributes that use it.
					if ( !ret.Contains( name ) )
						ret.Add( name );
				}
			}

			return ret;
		}


		// Convenience function to obtain the depth of dependencies for an Attribute.
		private void _Depth( int depth, DependencyElement element, Dictionary<int, List<string>> collection, Dictionary<string, DependencyElement> dependencies, List<string> visited )
		{
			// An empty start string marks the root call; the attribute is then taken from the
			// element.
			_Depth( depth, element, collection, dependencies, visited, string.Empty );
		}

		// Obtain the depth of dependencies for an Attribute.
		private void _Depth( int depth, DependencyElement element, Dictionary<int, List<string>> collection, Dictionary<string, DependencyElement> dependencies, List<string> visited, string attribute )
		{
			// If this is the first entry, then use the element's name.
			if ( string.IsNullOrEmpty( attribute ) )
				attribute = element.Formula.Attribute;
			else if ( attribute.Equals( element.Formula.Attribute ) )
			{
				// If the attribute matches the element name, then
				// we may be at a circular dependancy.
				// This is only true if the original element had dependencies, though
				DependencyElement orig = dependencies[element.Formula.Attribute];
				// Meeting the root attribute again below the root means a cycle; a placeholder
				// with no dependencies cannot form one.
				if ( orig != null && orig.Dependencies.Count > 0 )
				{
					// Circular dependency
					var builder = new StringBuilder();
					builder.AppendFormat( "A Circular Dependency was detected for '{0}'.", attribute );
					builder.AppendLine();
					builder.AppendLine( "Dependency Stack:" );
					builder.AppendLine();
					foreach ( string name in visited )
						builder.AppendLine( name );

					// A cycle that does not pass back through the root, such as root to A to B to
					// A, is not detected here and recurses until the stack overflows.
					throw new CircularDependencyException( builder.ToString() );
				}
			}

			// Add to the visited list - for circular detection
			visited.Add( element.Formula.Attribute );

			// Retrieve the list of attribute names for this depth, and add the attribute name.
			List<string> attributes = null;
			if ( !collection.ContainsKey( depth ) )
			{
				attributes = new List<string>();
				// Depth buckets are created lazily; the same attribute can appear more than once
				// in one bucket.
				collection[depth] = attributes;
			}
			else
				attributes = collection[depth];

			attributes.Add( element.Formula.Attribute );

			// Recurse the dependencies.
			foreach ( DependencyElement e in element.Dependencies )
			{
				// The root attribute is passed down unchanged, so only a return to the root is
				// detected.
				_Depth( depth + 1, e, collection, dependencies, visited, attribute );
			}
		}

		#region Formula class
		public class Formula
		{
			private string attribute = string.Empty;
			/// <summary>
			/// Starts as an empty list; the two-argument constructor can replace it with null,
			/// which makes Order throw.
			/// </summary>
			private List<string> dependencies = new List<string>();

			/// <summary>
			/// Constructs a Formula object
			/// </summary>
			public Formula()
			{}

			/// <summary>
			/// Constructs a Formula representing a specific Attribute.
			/// </summary>
			/// <param name="attribute"></param>
			public Formula( string attribute )
			{ Attribute = attribute; }

			/// <summary>
			/// Constructs a Formula representing a specific Attribute,
			/// with a list of dependencies.
			/// </summary>
			/// <param name="attribute"></param>
			/// <param name="dependencies"></param>
			public Formula( string attribute, List<string> dependencies )
				: this( attribute )
			{ this.dependencies = dependencies; }

			/// <summary>
			/// Gets or sets the name of the model attribute.
			/// </summary>
			public string Attribute
			{
				get { return attribute; }
				set { attribute = value; }
			}

			/// <summary>
			/// Gets or sets the list of attribute dependency names.
			/// </summary>
			public List<string> Dependencies
			{
				get { return dependencies; }
				set { dependencies = value; }
			}
		}
		#endregion

		#region DependencyElement class
		/// <summary>
		/// Graph node pairing a formula with the elements it depends on; the links are built in
		/// Order.
		/// </summary>
		private class DependencyElement
		{
			private Formula formula = null;
			private List<DependencyElement> dependencies = null;

			/// <summary>
			/// Constructs an empty DependencyElement
			/// </summary>
			public DependencyElement()
			{
				dependencies = new List<DependencyElement>();
			}

			/// <summary>
			/// Constructs a DependencyElement object with a specific Formula.
			/// </summary>
			/// <param name="formula"></param>
			public DependencyElement( Formula formula )
				: this()
			{ this.Formula = formula; }

			/// <summary>
			/// Consructs a full DependencyElement object. 
			/// </summary>
			/// <param name="formula"></param>
			/// <param name="dependencies"></param>
			public DependencyElement( Formula formula, List<DependencyElement> dependencies )
				: this( formula ) { Dependencies = dependencies; }

			/// <summary>
			/// Gets or sets a Formula for this element.
			/// </summary>
			public Formula Formula
			{
				get { return formula; }
				set { formula = value; }
			}

			/// <summary>
			/// Gets or sets a list of dependencies for this Formula.
			/// </summary>
			public List<DependencyElement> Dependencies
			{
				get { return dependencies; }
				set { dependencies = value; }
			}
		}
		#endregion

		#region IntComparer
		private class IntComparer : IComparer<int>
		{
			#region IComparer<int> Members

			/// <summary>
			/// Compares the ordering of dependencies in a descending fashion.
			/// </summary>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <returns></returns>
			public int Compare( int x, int y )
			{
				// Reversing the comparison sorts depths in descending order.
				return x.CompareTo( y ) * -1; // Reverse the result.
			}

			#endregion
		} 
		#endregion

		/// <summary>
		/// Exception that is thrown whenever a circular dependency is detected for
		/// a Model Attribute.
		/// </summary>
		[Serializable]
		public class CircularDependencyException : Exception
		{
			/// <summary>
			/// The message holds the attribute and the path visited.
			/// </summary>
			public CircularDependencyException( string message ) : base( message )
			{}
		}
	}
}
