/*
 * Reads case profile settings from the data-driven model that DDMdlCache holds for a descriptor's
 * ModelId. When the cache has no model, string lookups give an empty string and profile lookups
 * give an empty array.
 */
using System.Text;
using CMS.Business.DataDriven;

namespace CMS.Business.Case
{
    public static class CaseProfileHelper
    {
        public static string GetCategory(IDDInfoDescriptor infoDes)
        {
            return GetProperty(infoDes, "category");
        }

        public static string GetInstance(IDDInfoDescriptor infoDes)
        {
            return GetProperty(infoDes, "instance");
        }

        public static string GetBookletTitle(IDDInfoDescriptor infoDes)
        {
            // The fallback applies only to a null result; an empty string from GetProperty is
            // returned as is.
            string title = GetProperty(infoDes, "booklet");
            return title ?? "Booklet";
        }

        public static string[] GetCaseProfile(IDDInfoDescriptor infoDes)
        {
            var model = DDMdlCache.Instance.GetModel(infoDes.ModelId);
            return model == null ? new string[0] : model.Profile;
        }

        /// <summary>
        /// Same lookup as the descriptor overload, keyed by the model's own ID.
        /// </summary>
        public static string[] GetCaseProfile(IDataDrivenModel ddModel)
        {
            var model = DDMdlCache.Instance.GetModel(ddModel.ID);
            return model == null ? new string[0] : model.Profile;
        }

        public static string GetProperty(IDDInfoDescriptor infoDes, string propertyName)
        {
            var model = DDMdlCache.Instance.GetModel(infoDes.ModelId);

            return model == null ? string.Empty : model.Attributes.GetString(propertyName, string.Empty);
        }
    }
}
