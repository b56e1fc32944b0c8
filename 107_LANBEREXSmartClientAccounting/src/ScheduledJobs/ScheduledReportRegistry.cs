/*
 * Maps report names to presenter types and creates a new presenter for each lookup. Register
 * stores a type under a name, and Get creates an instance through its parameterless constructor
 * and lets the work item inject its dependencies. Get throws NotSupportedException for a name that
 * was never registered.
 */
using B = LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System;
using System.Collections.Concurrent;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Library;

namespace LANBEREX.SmartClient.Accounting.ScheduledJobs {
    public class ScheduledReportRegistry : IScheduledReportRegistry {

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        private ConcurrentDictionary<string, Type> _presenters;

        public ScheduledReportRegistry() {
            _presenters = new ConcurrentDictionary<string, Type>();
        }

        public void Register<T>(string reportName) where T : IBatchReportTaskPresenter {
            // Registering a name again replaces the earlier type.
            _presenters.AddOrUpdate(reportName, typeof(T), (name, old) => typeof(T));
        }

        public IBatchReportTaskPresenter Get(string reportName) {
            Type type;
            if (!_presenters.TryGetValue(reportName, out type))
                throw new NotSupportedException(string.Format("Scheduled report {0} is not supported.", reportName));
            // A new instance is made on every call, so each job run gets its own presenter.
            var presenter = (IBatchReportTaskPresenter) Activator.CreateInstance(type);
            WorkItem.BuildUp(presenter);
            return presenter;
        }
    }
}
