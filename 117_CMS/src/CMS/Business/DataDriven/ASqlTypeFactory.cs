/*
 * Gives SQL type factories a base class that leaves the four conversion members abstract.
 * Initialise and the create, update and delete pre-hooks return true by default, so a subclass
 * overrides only the steps it needs. The extended base adds a default-value conversion and derives
 * an audit type from that value.
 */
using System;
using System.Collections.Concurrent;

using System.Data.SqlClient;
using System.Collections;

using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
	public abstract class ASqlTypeFactory : ISqlTypeFactory
	{
		public abstract string ToCreateString(IDataDrivenAttributeModel attribute);
		public abstract string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attribute);
		public abstract SqlParameter ToSqlParameter(IDataDrivenAttribute attribute);
		public abstract object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing);

		/// <summary>
		/// By default, just return true;
		/// </summary>
		/// <param name="initAttributes"></param>
		/// <returns></returns>
		public virtual bool Initialise(Hashtable initAttributes)
		{
			return true;
		}

		public virtual bool PreCreateHooks(ref IDataDrivenAttribute attribute, IDataDrivenInfo ddInfo)
		{
			return true;
		}

		public virtual bool PreUpdateHooks(IDataDrivenAttribute attribute, IDataDrivenInfo ddInfo)
		{
			return true;
		}

		public virtual bool PreDeleteHooks(IDataDrivenAttribute attribute, IDataDrivenInfo ddInfo)
		{
			return true;
		}
	}

	public abstract class ASqlTypeFactoryEx : ASqlTypeFactory, ISqlTypeFactoryEx
	{
		/// <summary>
		/// The audit type is the runtime type of the converted default. A null default or a
		/// one-to-many collection falls back to string, so any subclass that keeps the
		/// null-returning ToDefaultValue audits as string.
		/// </summary>
		public virtual Type ToAuditType(string defaultValue)
		{
			var type = ToDefaultValue(defaultValue);
			if (type == null || type is OneToManyCollection)
			{
				return typeof(string);
			}

			return type.GetType();
		}

		/// <summary>
		/// Returns null unless overridden, which makes ToAuditType report string.
		/// </summary>
		public virtual object ToDefaultValue(string defaultValue)
		{
			return null;
		}
	}
}
