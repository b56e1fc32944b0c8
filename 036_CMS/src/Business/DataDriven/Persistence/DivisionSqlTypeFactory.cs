/*
 * Reuses EntitySqlTypeFactory's "modelId:id" text mapping unchanged and adds nothing.
 */
using CMS.Business.DataDriven;
using System.Data.SqlClient;

namespace CMS.Business.DataDriven.Persistence
{
    public class DivisionSqlTypeFactory : EntitySqlTypeFactory
    {
        public DivisionSqlTypeFactory() {}
    }
}
