/*
 * Progress sink whose Update is marked OneWay, so a remoting caller does not wait for it to
 * return.
 */
using System.Runtime.Remoting.Messaging;

namespace CMS.Shared
{
    public interface IProgressServerUpdater
    {
        #region Methods

        [OneWay]
        void Update(int totalSteps, int currentStep, string currentText);

        #endregion Methods
    }
}
