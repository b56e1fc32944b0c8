namespace CMS.Business.DataDriven
{
    /// <summary> IDataDrivenInfoContributor allows us to add modifications to the final XML that goes out, so we could add logic or perform calculations            
    ///</summary>
    public interface IDataDrivenInfoContributor
    {
        /// <summary>
        /// Contribute the to IDataDrivenInfo that gets serialised
        /// </summary>
        /// <param name="info">the IDataDrivenInfo that gets serialised</param>
        /// <returns>operation result</returns>
        bool Contribute(ref IDataDrivenInfo info);
    }
}
