using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Doc;



namespace CMS.Business.Workflow
{
    /// <summary>
    /// 供活动管理会话使用，根据doc_id解析对应的业务模型名，FK到外部表的基于业务模型，否则基于DOES模型
    /// </summary>
    public interface IActivityMgmtSession
    { 
        /// <summary>
        /// 判断一个对象是否支持发起活动，应用包括dd对象，对象注册、评审单触发，简单对象
        /// </summary>
        /// <param name="info"></param>
        /// <param name="documentInfo"></param>
        /// <param name="messages"></param>
        /// <returns></returns>
        bool IsSupported(IDDInfoDescriptor info, IDocumentInfo documentInfo, ref List<string> messages);
    }
}
