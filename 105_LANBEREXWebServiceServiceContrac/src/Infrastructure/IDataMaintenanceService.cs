/*
 * Declares a single cleanup operation that takes no input and returns nothing.
 */
namespace LANBEREX.WebService.ServiceContracts.Infrastructure {
  public interface IDataMaintenanceService {
    void CleanUpService();
  }
}
