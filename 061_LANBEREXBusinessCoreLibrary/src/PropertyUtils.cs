/*
 * Creates and retypes Property objects so that their runtime subclass matches a PropertyType.
 * Convert rebuilds a property tree, copying each object into a fresh instance of the target
 * subclass and converting its children recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.BusinessCore.Interface.Constants;

namespace LANBEREX.BusinessCore.Library
{
    public static class PropertyUtils
    {
        public static Property Create(PropertyType propertyType)
        {
            // Only matter, client and supplier types get a subclass here; any other value yields a
            // plain Property.
            if (propertyType == PropertyType.MatterProperty)
                return new MatterProperty();
            if (propertyType == PropertyType.ClientProperty)
                return new ClientProperty();
            if (propertyType == PropertyType.SupplierProperty)
                return new SupplierProperty();
            return new Property();
        }

        /// <summary>
        /// Converts the type of the property.
        /// </summary>
        /// <param name="prop">The prop.</param>
        public static void Convert(ref Property prop, PropertyType propertyType)
        {
            Property ret;
            if (propertyType == PropertyType.MatterProperty)
                ret = new MatterProperty();
            else if (propertyType == PropertyType.ClientProperty)
                ret = new ClientProperty();
            else if (propertyType == PropertyType.SupplierProperty)
                ret = new SupplierProperty();
            else if (propertyType == PropertyType.EmployeeProperty)
                ret = new EmployeeProperty();
            else
                ret = new Property();

            // Data is copied and the collections are assigned before the children are converted in
            // place by index.
            EntityUtils.CopyTo(prop, ret);
            ret.PropertyValues.Assign( prop.PropertyValues);
            ret.Properties.Assign(prop.Properties);
            for (int i = 0; i < ret.Properties.Count; i++)
            {
                Property f = ret.Properties[i];

                // f is passed by ref because Convert replaces it, so the new object is written
                // back into the list.
                Convert(ref f, propertyType);
                ret.Properties[i] = f;
            }
            // The caller's variable now holds the new object, while other references still point
            // to the old instance.
            prop = ret;
        }
    }
}
