/*
 * Contract for a plugin that names the dynamic and static models a workflow uses.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;

namespace CMS.Business.Workflow
{
    public interface IDDWorkflowModelPlugin
    {
        /// <summary>
        /// 带FK的模型名，第一个为基准模型
        /// </summary>
        List<string> DynamicModelIds
        {
            get;
        }


        /// <summary>
        /// 静态模型ID,name必须完全相同，静态表有基准
        /// </summary>
        String StaticModelId
        {
            get;
        }

        /// <summary>
        /// Resolves an integer id to a data-driven info descriptor.
        /// </summary>
        IDDInfoDescriptor ResolveOid(Int32 id);
    }
}
