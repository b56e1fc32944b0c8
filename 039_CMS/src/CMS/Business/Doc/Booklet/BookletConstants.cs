/*
 * Holds the booklet support types. These are an ordering for template sections, shared booklet
 * configuration keys and limits, a string type converter and the serializable section record.
 * BookletSectionCompare sorts sections by Order. PropertySize reads MaxSizeAttribute from the
 * property being converted and rejects strings longer than the declared limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.Util;
using System.ComponentModel;
using CMS.Business.DataDriven;
using CMS.Business.Security;
using CMS.Business.Doc.DataManagement;

namespace CMS.Business.Doc.Booklet
{
    public class BookletSectionCompare : IComparer<IBookletTemplateSection>
    {
        /// <summary>
        /// Orders ascending by Order; a null x sorts first, otherwise a null y sorts last. E.g.
        /// sections with Orders 3, 1, 2 sort as 1, 2, 3.
        /// </summary>
        public int Compare(IBookletTemplateSection x, IBookletTemplateSection y)
        {
            if (x == null) return -1;
            if (y == null) return 1;
            if (x.Order < y.Order)
            {
                return -1;
            }
            else if (x.Order == y.Order)
            {
                return 0;
            }
            return (1);
        }
    }

    public class BookletConstants
    {
        public static int BOOKLET_NAME_LENGTH = 100;
        public static int MAX_HEADING_DEPTH = 9;
        public const string MODEL_ID = "oe.booklet";
        public const string HEAD_NUM_CONFIG_KEY = "cms.booklet.heading.numbering";
        public const string HEAD_MAX_LEVEL_CONFIG_KEY = "cms.booklet.heading.maxlevel";
        public const string SHOW_DOCS_IN_TOC_CONFIG_KEY = "cms.booklet.toc.docs";
        public const Boolean SHOW_DOCS_IN_TOC_CONFIG_KEY_DEFAULT = true;
        public const string PAGE_NUMBER_FORMAT_KEY = "cms.booklet.pagenumbers.format";
        public const string PAGE_NUMBER_LOCATION_KEY = "cms.booklet.pagenumbers.location";
        /// <summary>
        /// Sentinel document ids for sections that have no document; the two values differ so the
        /// separator case can be told apart from the plain one.
        /// </summary>
        public const int SectionWithNoDocId = -1;
        public const int SectionWithBookletSeparatorNoDocId = -2;
    }

    /// <summary>
    /// String converter that checks length against the MaxSizeAttribute on
    /// context.PropertyDescriptor, so the context it receives must carry a property descriptor.
    /// </summary>
    public class PropertySize : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (!(value is string))
                return base.ConvertFrom(context, culture, value);

            // Without the attribute the string passes through unchecked. With MaxSize(100), a
            // 101-character string throws a FormatException whose message names the limit of 100.
            var attribute = context.PropertyDescriptor.Attributes[typeof(MaxSizeAttribute)];
            if (attribute == null)
                return (value);

            var max = ((MaxSizeAttribute)attribute).MAX_SIZE;

            if ((value as string).Length > max)
            {
                throw new FormatException("The maximum length is " + max + " characters");
            }

            return value;
        }

        /// <summary>
        /// Returns the value as it is, whatever the destination type.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            return value;
        }
    }

    public class MaxSizeAttribute : Attribute
    {
        /// <summary>
        /// Upper bound on string length, in characters, that PropertySize compares against.
        /// </summary>
        public int MAX_SIZE;

        public MaxSizeAttribute(int maxSize)
        {
            this.MAX_SIZE = maxSize;
        }
    }

    [Serializable]
    public class BookletTemplateSection : IBookletTemplateSection
    {
        /// <summary>
        /// Fields start at -1 and an empty name until set. Under BookletSectionCompare, a section
        /// left at Order -1 sorts ahead of any section given a non-negative order.
        /// </summary>
        private int _id = -1;
        private string _name = string.Empty;
        private int _order = -1;
        private int _level = -1;

        #region IBookletTemplateSection Members

        public int ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public int Order
        {
            get
            {
                return _order;
            }
            set
            {
                _order = value;
            }
        }

        public int Level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }

        #endregion
    }
}
