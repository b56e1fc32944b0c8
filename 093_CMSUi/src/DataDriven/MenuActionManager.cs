/*
 * Chooses the menu factory for each data-driven model through a lazily created single instance. A
 * model's "menufactory" attribute names a type that is created by reflection and cached by model
 * ID. A missing attribute, or a failure to create the type, yields the shared DefaultMenuFactory.
 * That result is not cached, so the attribute is read again on the next call. The descriptor and
 * model-ID overloads first resolve the model, then use the model overload.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CMS.Business.DataDriven;
using CMS.Ui.DataDriven.Menu;
using CMS.Business.Util;

namespace CMS.Ui.DataDriven
{
    public class MenuActionManager
    {
        private static MenuActionManager _instance;
        
        public static MenuActionManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MenuActionManager();
                }
                return _instance;
            }
        }

        private IDescriptorMenuFactory _defaultMenuFactory = new DefaultMenuFactory();
        /// <summary>
        /// Keys ignore case, so model IDs "Firm" and "FIRM" share one cached factory.
        /// </summary>
        private Dictionary<string, IDescriptorMenuFactory> _idToMenuFactDict = new Dictionary<string, IDescriptorMenuFactory>(StringComparer.OrdinalIgnoreCase);

        private MenuActionManager()
        {
        }

        public IDescriptorMenuFactory GetMenuFactory(IDataDrivenModel ddModel)
        {
            if (ddModel == null)
                throw new ArgumentNullException();

            if (!_idToMenuFactDict.ContainsKey(ddModel.ID))
            {                                                                             
                string className = ddModel.Attributes.GetString("menufactory");                    
                if (String.IsNullOrEmpty(className))
                    return _defaultMenuFactory;

                try
                {
                    // Type.GetType only finds types outside the calling assembly and mscorlib when
                    // the name is assembly-qualified. Otherwise it returns null, and the creation
                    // call then throws into the catch below.
                    Type type = Type.GetType(className);
                    IDescriptorMenuFactory factory = Activator.CreateInstance(type) as IDescriptorMenuFactory;
                    // Only factories created without an exception are cached.
                    _idToMenuFactDict.Add(ddModel.ID, factory);
                }
                catch (Exception e)
                {
                    string msg = "Failed to create menu factory (" + className + ") for model-" + ddModel.ID;
                    CMSLogger.Logger.Error(msg, e);
                    return _defaultMenuFactory;
                }
            }

            return _idToMenuFactDict[ddModel.ID];
        }

        public IDescriptorMenuFactory GetMenuFactory(IDDInfoDescriptor oid)
        {
            if (oid == null)
                throw new ArgumentNullException();

            return GetMenuFactory(oid.ModelId);
        }

        public IDescriptorMenuFactory GetMenuFactory(string modelId)
        {
            if (String.IsNullOrEmpty(modelId))
            {
                throw new ArgumentNullException();
            }

            // If no model matches, the null reaches the model overload and raises
            // ArgumentNullException.
            return GetMenuFactory(DDMdlCache.Instance.GetModel(modelId));
        }
    }
}
