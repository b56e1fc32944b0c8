using System.Collections.Generic;

using CMS.Business.Util;
using CMS.Business.DataDriven;


namespace CMS.Business.Tag
{
    /// <summary>
    /// Contains all unique methods to manager Reserve Texts within CMS
    /// </summary>
    public interface ITextReplacementMgmtSession
    {
        /// <summary>
        /// GetTextReplacementObjectRaw
        /// </summary>
        /// <param name="info">The location of the text replacement collection</param>
        /// <returns>The collection of text replacements</returns>
        byte[] GetTextReplacementObjectRaw(IInfo info);

        /// <summary>
        /// GetTextReplacementObjectRaw
        /// </summary>
        /// <param name="infoDes">The location of the text replacement collection</param>
        /// <returns>The collection of text replacements</returns>
        byte[] GetTextReplacementObjectRaw(IDDInfoDescriptor infoDes);

        /// <summary>
        /// GetTextReplacementObjectRaw
        /// </summary>
        /// <param name="infoDes">The location of the text replacement collection</param>
        /// <param name="documentTagsRaw">Any Document level decorators</param>
        /// <returns>The collection of text replacements</returns>
        byte[] GetTextReplacementObjectRaw(IDDInfoDescriptor infoDes, byte[] documentTagsRaw);

        /// <summary>
        /// GetTextReplacementObjectSubsetRaw
        /// </summary>
        /// <param name="infoDes">The location of the text replacement collection</param>
        /// <param name="subInfoDes">The location of the sub text replacement collection</param>
        /// <param name="documentTagsRaw">Any Document level decorators</param>
        /// <returns>The collection of text replacements</returns>
        byte[] GetTextReplacementObjectSubsetRaw(IDDInfoDescriptor infoDes, IDDInfoDescriptor subInfoDes, byte[] documentTagsRaw);

        /// <summary>
        /// GetTextReplacementObject
        /// </summary>
        /// <param name="infoDes">The location of the text replacement collection</param>
        /// <returns>The collection of text replacements</returns>
        TextReplacementObject GetTextReplacementObject(IDDInfoDescriptor infoDes);

        /// <summary>
        /// GetTextReplacementObject
        /// </summary>
        /// <param name="info">The location of the text replacement collection</param>
        /// <returns>The collection of text replacements</returns>
        TextReplacementObject GetTextReplacementObject(IInfo info);

        /// <summary>
        /// LoadAnswers
        /// </summary>
        /// <param name="info">InfoLite</param>
        /// <returns>Dictionary(string, string)</returns>
        Dictionary<string, string> LoadAnswers(InfoLite info);

        /// <summary>
        /// PurgeTextReplacementObject
        /// </summary>
        /// <param name="infoDes">IDDInfoDescriptor</param>
        void PurgeTextReplacementObject(IDDInfoDescriptor infoDes);

        /// <summary>
        /// PurgeTextReplacementObject
        /// </summary>
        /// <param name="info">IInfo</param>
        void PurgeTextReplacementObject(IInfo info);
    }
}
