/*
 * Two marker attributes. ActionAttribute tags a method with an action name and may appear several
 * times on one method. ReportDependencyAttribute names a single report for a property. Both are
 * inherited by overriding members.
 */
using System;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public class ActionAttribute : Attribute {

        private string _actionName;

        public ActionAttribute(string actionName) {
            _actionName = actionName;
        }


        public string ActionName {
            get { return _actionName; }
            set { _actionName = value; }
        }
    }
    
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ReportDependencyAttribute : Attribute {

        public ReportDependencyAttribute(string reportName) {
            ReportName = reportName;
        }

        public string ReportName { get; set; }
    }
}
