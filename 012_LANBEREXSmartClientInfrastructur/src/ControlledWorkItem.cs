/*
 * A sealed work item that creates its own controller during build-up. OnBuiltUp runs the base
 * build-up first, then adds a new TController to Items, so Controller is null until build-up has
 * happened.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Configuration;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    public sealed class ControlledWorkItem<TController> : WorkItem {

        #region Properties

        private TController _controller;

        public TController Controller {
            get { return _controller; }
        }
        #endregion


        public override void OnBuiltUp(string id) {
            base.OnBuiltUp(id);
            _controller = Items.AddNew<TController>();
        }
        
        protected override void OnDisposed() {
            base.OnDisposed();
        }

    }
}
