using System;
using System.Xml.Serialization;
using CMS.Business.Security.Shared;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.Doc.Impl;
using CMS.Business.Config;
using System.Net.Mail;
using CMS.Business.Notification;
using CMS.Business.User;
using System.Collections.Concurrent;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// A concrete implementation of a specified data driven model
    /// </summary>
    [Serializable]
    public class DocumentInfoModel : DataDrivenModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">Id</param>
        public DocumentInfoModel(string id)
            : base(id)
        {
        }

        /// <summary>
        /// Factory method to make a concrete instance of this model
        /// </summary>
        /// <param name="setDefaults">True to set the defaults for the instance</param>
        /// <returns>The new instance</returns>
        public override IDataDrivenInfo MakeInstance(bool setDefaults)
        {
            // The second argument is passed as null; defaults are applied only when setDefaults is
            // true.
            return new DocumentInfo(this, null, setDefaults);
        }

        /// <summary>
        /// Return a string using the id
        /// </summary>
        /// <returns>The id property</returns>
        public override string ToString()
        {
            // ToString and GetHashCode both depend on the id, so two models with the same id print
            // alike.
            return ID;
        }

        /// <summary>
        /// Return the hashcode using the id
        /// </summary>
        /// <returns>The hashcode of this object</returns>
        public override int GetHashCode()
        {
            // Defers to the base hash, which keeps hashing consistent with the base equality
            // rules.
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// A concrete implementation of a specified data driven model
    /// </summary>
    [Serializable]
    public class DocumentShortcutInfoModel : DataDrivenModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">Id</param>
        public DocumentShortcutInfoModel(string id)
            : base(id)
        {
        }

        /// <summary>
        /// Factory method to make a concrete instance of this model
        /// </summary>
        /// <param name="setDefaults">True to set the defaults for the instance</param>
        /// <returns>The new instance</returns>
        public override IDataDrivenInfo MakeInstance(bool setDefaults)
        {
            return new DocumentShortcutInfo(this, null, setDefaults);
        }

        /// <summary>
        /// Return a string using the id
        /// </summary>
        /// <returns>The id property</returns>
        public override string ToString()
        {
            return ID;
        }

        /// <summary>
        /// Return the hashcode using the id
        /// </summary>
        /// <returns>The hashcode of this object</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// A data driven descriptor specific to CMS documents
    /// </summary>
    [Serializable]
    public class DataDrivenDocumentDescriptor : IDataDrivenModelFacade
    {
        #region IDataDrivenModelFacade Members

        /// <summary>
        /// See <see cref="IDataDrivenModelFacade.MakeModel"/>
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IDataDrivenModel MakeModel(string id)
        {
            // The facade is set on the new model so later instance creation routes back through
            // this descriptor.
            IDataDrivenModel ddModel = new DocumentInfoModel(id);
            ddModel.ModelFacade = this;
            return ddModel;
        }

        /// <summary>
        /// See <see cref="IDataDrivenModelFacade.MakeInstance"/>
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public IDataDrivenInfo MakeInstance(IDataDrivenModel model)
        {
            // A null model is rejected here with a CMSException rather than failing inside the
            // DocumentInfo constructor.
            if (model == null)
                throw new CMSException("No model to create new Document");

            // Instances made through the facade always get their defaults applied.
            DocumentInfo docInfo = new DocumentInfo(model, null, true);
            return docInfo;
        }

        /// <summary>
        /// See <see cref="IDataDrivenModelFacade.ValidateModel"/>
        /// </summary>
        /// <param name="ddModel"></param>
        /// <returns></returns>
        public bool ValidateModel(IDataDrivenModel ddModel)
        {
            // Check that it has an ID attribute whose role is ID
            return (EntityUtil.GetAttribute(DataDrivenModel.ID_ROLE, ddModel, false) != null);
        }

        /// <summary>
        /// See <see cref="IDataDrivenModelFacade.PostLoadHook"/>
        /// </summary>
        /// <param name="ddModel"></param>
        /// <returns></returns>
        public bool PostLoadHook(IDataDrivenModel ddModel)
        {
            // No post-load work is done; returning true lets loading carry on.
            return true;
        }

        #endregion
    }

    /// <summary>
    /// A data driven descriptor specific to CMS document shortcuts
    /// </summary>
    [Serializable]
    public class DataDrivenDocumentShortcutDescriptor : IDataDrivenModelFacade
    {
        #region IDataDrivenModelFacade Members

        /// <summary>
        /// See <see cref="IDataDrivenModelFacade.MakeModel"/>
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IDataDrivenModel MakeModel(string id)
        {
            // Pairs the shortcut model with this facade, so shortcut instances come from this
            // descriptor rather than the document one.
            IDataDrivenModel ddModel = new DocumentShortcutInfoModel(id);
            ddModel.ModelFacade = this;
            return ddModel;
        }

        /// <summary>
        /// See <see cref="IDataDrivenModelFacade.MakeInstance"/>
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public IDataDrivenInfo MakeInstance(IDataDrivenModel model)
        {
            if (model == null)
                throw new CMSException("No model to create new Document Shortcut");

            // As with documents, facade-made shortcuts always start with defaults set.
            DocumentShortcutInfo docShortcutInfo = new DocumentShortcutInfo(model, null, true);
            return docShortcutInfo;
        }

        /// <summary>
        /// See <see cref="IDataDrivenModelFacade.ValidateModel"/>
        /// </summary>
        /// <param name="ddModel"></param>
        /// <returns></returns>
        public bool ValidateModel(IDataDrivenModel ddModel)
        {
            // Check that it has an ID attribute whose role is ID
            return (EntityUtil.GetAttribute(DataDrivenModel.ID_ROLE, ddModel, false) != null);
        }

        /// <summary>
        /// See <see cref="IDataDrivenModelFacade.PostLoadHook"/>
        /// </summary>
        /// <param name="ddModel"></param>
        /// <returns></returns>
        public bool PostLoadHook(IDataDrivenModel ddModel)
        {
            // Nothing to do after load; true signals success.
            return true;
        }

        #endregion
    }
}
