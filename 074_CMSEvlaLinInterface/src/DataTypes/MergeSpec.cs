/*
 * Describes a merge: one primary data-driven record that receives the result, and the list of
 * records merged into it.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;

namespace CMS.EvlaLin.Interface.DataTypes
{
    [Serializable]
    public class MergeSpec
    {
        /// <summary>
        /// The object where the merge results
        /// </summary>
        public IDataDrivenInfo Primary
        { get; set; }

        /// <summary>
        /// The objects that are merged into the primary
        /// </summary>
        public IList<IDataDrivenInfo> Merged
        { get; set; }
    }
}
