/*
 * Holds an SQL class name and its attribute table for the base initialiser. Clone returns a new
 * instance with the same class name and a shallow copy of the table.
 */
using System;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
    [Serializable]
	public class SqlClass : AbstractClassInitialiser, ISqlClass
    {
        public SqlClass() : base()
        {
        }

        public SqlClass(string sqlClass) : base (sqlClass)
        {
        }

		public object Clone()
		{
			var    sql = new SqlClass();

            sql.ClassName = ClassName;
            sql.Attributes = this.Attributes.Clone() as System.Collections.Hashtable;
			return sql;
		}
	}
}
