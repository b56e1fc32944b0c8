/*
 * Abstract base for commands: subclasses supply the name, ID and execution, while the constructor
 * resolves the data-driven model for the descriptor's model ID from the shared cache and keeps the
 * descriptor.
 */
using CMS.Business.DataDriven;
using System;

namespace CMS.Ui
{
    #region ICommand
    public abstract class ACommand : ICommand
    {

        #region ICommand interface
        public abstract string Name { get; }

        public abstract string ID { get; }

        public string Icon { get { return string.Empty; } }

        public abstract void Execute(params Object[] list);
        #endregion
        #region attributes
        protected string _name = string.Empty;

        protected IDataDrivenModel _ddModel = null;

        protected IDDInfoDescriptor _oid = null;
        #endregion

        #region public
        public ACommand(IDDInfoDescriptor info)
        {
            // A null info throws here before any field is set.
            _ddModel = DDMdlCache.Instance.GetModel(info.ModelId);
            _oid = info;

        }
        #endregion
    }
    #endregion

}
