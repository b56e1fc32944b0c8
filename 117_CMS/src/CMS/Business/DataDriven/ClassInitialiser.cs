/*
 * Holds a class name and a case-insensitive table of string attributes, and creates an instance of
 * the named type by reflection on demand. Unless NewInstance is set, the first object created is
 * cached and returned on later calls. Assigning ClassName drops that cached object.
 */
using System;
using System.Collections;

using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
	[Serializable]
	public abstract class AbstractClassInitialiser : IClassInitialiser
	{
		public bool NewInstance
		{
			get { return newInstance; }
			set { newInstance = value; }
		}

		public Hashtable Attributes
		{
			get { return attributes; }
			set { attributes = value; }
		}

		public string ClassName
		{
			get { return className; }
			set
			{
				className = value;
				// Clearing the cache makes the next GetClass build the newly named type.
				classInstance = null;
			}
		}

		private object classInstance = null;

		private bool newInstance = false;
		private Hashtable attributes = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
		private string className = string.Empty;

		public AbstractClassInitialiser()
		{
		}

		public AbstractClassInitialiser(string className)
		{
			this.className = className;
		}

		public void AddAttribute(string name, string value)
		{
			attributes[name] = value;
		}

		public string GetAttribute(string name)
		{
			return (string)attributes[name];
		}

		public object GetClass()
		{
			if (string.IsNullOrEmpty(className))
			{
				return null;
			}
			else if (classInstance != null)
			{
				return classInstance;
			}

			// An unresolved name is logged as a warning, and null is returned.
			Type type = Type.GetType(className);
			if (type == null)
			{
				CMSLogger.Logger.WarnFormat("Cannot find datadriven class - {0}", className);
				return null;
			}

			object klass = Activator.CreateInstance(type);
			if (klass == null)
			{
				CMSLogger.Logger.Error("Failed to create datadriven class - " + className);
				return null;
			}

			// With NewInstance true nothing is cached, so every call creates a fresh object.
			if (!newInstance)
			{
				classInstance = klass;
			}

			return klass;
		}
	}

	[Serializable]
	public class ClassInitialiser : AbstractClassInitialiser
	{
		public ClassInitialiser()
		{
		}
	}
}
