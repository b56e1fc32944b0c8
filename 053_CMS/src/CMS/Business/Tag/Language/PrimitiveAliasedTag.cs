/*
 * A PrimitiveTag subclass that adds no behaviour; its constructor passes name, opening and closing
 * straight through.
 */
using CMS.Config;
using CMS.Business.Util;
using CMS.Business.Tag.Language.Interpreters;

namespace CMS.Business.Tag.Language
{
    public class PrimitiveAliasedTag : PrimitiveTag
    {
        public PrimitiveAliasedTag(string name, string opening, string closing)
            : base(name, opening, closing) { }
    }
}
