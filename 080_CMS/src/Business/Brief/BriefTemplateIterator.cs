/*
 * Wraps a list of brief templates in the shared iterator base, adding no behaviour.
 */
using System;
using System.Collections;

namespace CMS.Business.Brief
{
    [Serializable]
    public class BriefTemplateIterator : Util.IteratorBase
    {
        public BriefTemplateIterator(ArrayList briefTemplates)
            : base(briefTemplates)
        {
        }
    }
}
