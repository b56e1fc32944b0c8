/*
 * Stores a PersonInfo attribute as an int column holding the person's ID, while the person itself
 * is kept through PersonDataSession. The create, update and delete hooks keep that person record
 * in step with the owning record: create inserts a person, update saves it, and delete removes it.
 * ToSqlParameter then writes only the ID, and FromSqlObject reloads the person by primary key.
 */
using CMS.Business.Person;
using CMS.Data.Person;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Persistence
{   
    public class PersonInfoSqlTypeFactory : ASqlTypeFactoryEx
    {
        #region ITypeFactor Abstract Implementation
        public PersonInfoSqlTypeFactory() {}

        /// <summary>
        /// Only attribute.Value is replaced. The attribute reference passed by ref is left as it
        /// was.
        /// </summary>
        public override bool PreCreateHooks(ref IDataDrivenAttribute attribute, IDataDrivenInfo ddInfo)
        {
            PersonInfo personInfo = attribute.Value as PersonInfo;

            if (personInfo == null)
            {
                personInfo = new PersonInfo();
            }

            // The ID is reset to INVALID_ID before Create. The copy that Create returns then
            // replaces the attribute value, so ToSqlParameter later writes the ID held by that
            // returned copy.
            personInfo.ID = InfoBase.INVALID_ID;

            PersonInfo personCopy = PersonDataSession.Instance.Create(personInfo);
            attribute.Value = personCopy;
            return true;
        }

        public override bool PreUpdateHooks(IDataDrivenAttribute attribute, IDataDrivenInfo ddInfo)
        {
            PersonInfo personInfo = attribute.Value as PersonInfo;

            // A null value, or a person still at INVALID_ID, is skipped, and the hook still
            // returns true.
            if (personInfo != null && personInfo.ID != InfoBase.INVALID_ID)
            {
                PersonDataSession.Instance.Update(personInfo);
            }

            return true;
        }

        public override bool PreDeleteHooks(IDataDrivenAttribute attribute, IDataDrivenInfo ddInfo)
        {
            PersonInfo personInfo = attribute.Value as PersonInfo;

            // Same guard as the update hook: only a person with a real ID is deleted.
            if (personInfo != null && personInfo.ID != InfoBase.INVALID_ID)
            {
                PersonDataSession.Instance.Delete(personInfo.ID);
            }
            
            return true;
        }
        
        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            var createString = new StringBuilder();
            createString.Append(" [");
            createString.Append(attributeModel.SqlName);
            // Unlike ToUpdateString, the create form declares no default, so every insert has to
            // supply this parameter.
            createString.Append("] int ");
            createString.Append(" not null ");
            
            return createString.ToString();
        }

        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attributeModel)
        {
            var buffer = new StringBuilder();
            buffer.Append("alter table [");
            buffer.Append(schemaInfo.SqlName); // Table Name
            buffer.Append("] add [");
            buffer.Append(attributeModel.SqlName);
            // The -1 default fills rows that already exist when the column is added to a populated
            // table.
            buffer.Append("] int not null default(-1)");

            return buffer.ToString();
        }

        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            var param = new SqlParameter("@" + attribute.Model.SqlName, SqlDbType.Int);
            var personInfo = attribute.Value as PersonInfo;

            // A missing or wrong-typed value is logged as a warning and written as INVALID_ID
            // rather than failing the save.
            if (personInfo == null)
            {
                CMSLogger.Logger.Warn("PersonInfoSqlTypeFactory::ToSqlParam - Not of type personinfo");
                param.Value = InfoBase.INVALID_ID;
            }
            else
            {
                param.Value = personInfo.ID;
            }
            
            return param;
        }

        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            // Only logged. The unboxing cast below still throws when the value is not a boxed int.
            if (!(sqlObject is int))
            {
                CMSLogger.Logger.ErrorFormat("{0} is not an Int", sqlObject);
            }
            
            int personId = (int)sqlObject;
            PersonInfo personInfo = PersonDataSession.Instance.FindByPrimaryKey(personId);

            return personInfo;
        }
        #endregion
        
    }
}
