/*
 * Maps report names to batch report presenter types and returns a presenter instance by name.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    public interface IScheduledReportRegistry
    {
        void Register<T>(string reportName) where T : IBatchReportTaskPresenter;
        IBatchReportTaskPresenter Get(string reportName);
    }
}
