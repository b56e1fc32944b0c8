/*
 * Describes a disposable builder that Init first gives the data analysis service, then produces a
 * create script from criteria text.
 */
using System;

namespace LANBEREX.Accounting.Interface.Services
{
    public interface ICubeBuilder : IDisposable
    {
        #region Properties
        string Name { get; }

        string DisplayName { get; }

        string Description { get; }
        #endregion

        #region Methods
        void Init(IDataAnalysisService service);

        string GetCreateScript(string criteriaData);
        #endregion
    }
}
