/*
 * Holds one data-driven attribute's value and dirty flag, and finds its model lazily from a model
 * ID and an attribute ID. Model looks the model up through DDMdlCache and EntityUtil.GetAttribute.
 * When either ID is empty or nothing is found, it falls back to DummyDataDrivenAttributeModel, so
 * callers never get null. The model reference and the change event are not serialized, so after
 * deserialization the model is found again from the stored IDs and all subscribers are gone.
 * Setting Value compares the new value with the old one, updates the dirty flag and raises
 * DataDrivenAttributeChanged with the old value.
 */
using System;

using CMS.Business.DataDriven;
using CMS.Shared;

namespace CMS.Business.DataDriven
{    
    /// <summary>
    /// Dummy data driven attribute model that does nothing, for when we don't find it in code!
    /// </summary>
    [Serializable]
    public class DummyDataDrivenAttributeModel : IDataDrivenAttributeModel {

        /// <summary>
        /// Only Name, Attributes, UiControl and WidthPercentage keep assigned values; every other
        /// property returns a fixed value and ignores its setter.
        /// </summary>
        private string name = null;
        private AttributeProperties attributes = new AttributeProperties();
	    private IUIControl uiControl = null;

        /// <summary>
        /// The default ctor
        /// </summary>
        public DummyDataDrivenAttributeModel() { }

        /// <summary>
        /// Model passes a new GUID string here, so each fallback model gets a distinct name unless
        /// the caller overwrites it.
        /// </summary>
        public DummyDataDrivenAttributeModel(string name) {
            this.name = name;
        }

        /// <summary>
        /// This property and the others with empty setters discard what is assigned, so writing to
        /// them has no effect.
        /// </summary>
        public string DefaultValue {
            get { return string.Empty; }
            set { }
        }

        public string Description {
            get { return string.Empty; }
            set { }
        }

        public string AttributeGroup {
            get { return string.Empty; }
            set { }
        }

        public int Index {
            get { return 1; }
            set { }
        }

        public bool Mandatory {
            get { return false; }
            set { }
        }

        public string Name {
            get { return name; }
            set { name = value; }
        }

        public AttributeReplacements Replacements {
            // Returns a new empty instance on every read, so changes made to the returned object
            // are lost.
            get { return new AttributeReplacements(); }
            set { }
        }

        public AttributeProperties Attributes {
            get { return attributes; }
            set { attributes = value; }
        }

        public IRuleClass RuleClass {
            get { return null; }
            set { }
        }

        public ISqlClass SqlClass {
            get { return null; }
            set { }
        }

        public string SqlName {
            get { return string.Empty; }
            set { }
        }

        public string SqlSize {
            get { return string.Empty; }
            set { }
        }

        public IUIControl UiControl {
            get { return uiControl; }
            set { uiControl = value; }
        }

	    public IAttributeFormatter AttributeFormatter        {
            get{return null;}
            set{ }
        }

        public bool UserDefined {
            get { return false; }
            set { }
        }

        public bool Overlayed {
            get { return false; }
            set { }
        }

        public string Identifier {
            get { return string.Empty; }
            set { }
        }

        /// <summary>
        /// Returns false, never null, even though the type is nullable.
        /// </summary>
        public bool? IsPublished {
            get { return false; }
            set { }
        }

	    /// <summary>
	    /// The only auto-property here; it keeps whatever is assigned and starts as null.
	    /// </summary>
	    public int? WidthPercentage { get; set; }

        /// <summary>
        /// Returns this same instance rather than a copy, so a Name set on the "clone" also changes
        /// the original.
        /// </summary>
        public IDataDrivenAttributeModel Clone() {
            return this;
        }
    }

    /// <summary>
    /// Class DataDrivenAttribute
    /// </summary>
    [Serializable]
    public class DataDrivenAttribute : IDataDrivenAttribute {
        protected IDataDrivenInfo parentDdInfo = null;
        /// <summary>
        /// Set by the Value setter and the IsDirty setter; no code here ever sets it back to false
        /// except IsDirty.
        /// </summary>
        protected bool dirty = false;        

        /// <summary>
        /// These two IDs are what Model uses to find the attribute model again, so they must
        /// survive serialization even though the model does not.
        /// </summary>
        protected string modelId = string.Empty;
        protected string attributeId = string.Empty;

        /// <summary>
        /// The delegate for attribute changed events
        /// </summary>
        /// <param name="changedAttribute"></param>
        /// <param name="oldValue"></param>
        public delegate void DataDrivenAttributeHandler(DataDrivenAttribute changedAttribute, object oldValue);
        
        /// <summary>
        /// Not serialized, so it is null after deserialization and the Model getter resolves it
        /// again on first access.
        /// </summary>
        [NonSerialized]
        private IDataDrivenAttributeModel attributeModel = null;

        /// <summary>
        /// The result is cached in attributeModel, so the lookup and any GUID-named fallback happen
        /// once per instance lifetime.
        /// </summary>
        public IDataDrivenAttributeModel Model {
            get {
                if (attributeModel == null) {
                    IDataDrivenModel ddm = null;
                    if (!String.IsNullOrEmpty(modelId))
                        ddm = DDMdlCache.Instance.GetModel(modelId);

                    // An empty model ID, a cache miss or an empty attribute ID all lead to a dummy
                    // with a random GUID name.
                    if (ddm == null || String.IsNullOrEmpty(attributeId))
                        attributeModel = new DummyDataDrivenAttributeModel(Convert.ToString(Guid.NewGuid()));
                    else {
                        attributeModel = EntityUtil.GetAttribute(attributeId, ddm, false);
                        if (attributeModel == null) {
                            attributeModel = new DummyDataDrivenAttributeModel(Convert.ToString(Guid.NewGuid()));
                            // If the model exists but lacks this attribute, the dummy takes
                            // attributeId as its name instead of a GUID.
                            attributeModel.Name = attributeId; // carry the name through so that validation still works
                        }
                    }
                }
                return attributeModel;
            }
        }

        private object value = null;

        /// <summary>
        /// In the collection case, the value is always stored and the event raised, even when dirty
        /// stays false. In other cases, equal or both-null values return early without touching
        /// dirty or raising the event. For example, old value 5 and new value 5 (boxed ints) make
        /// Equals true, so nothing happens; old null and new "" make the attribute dirty.
        /// </summary>
        public object Value {
            get { return value; }
            set {
                // if the incoming value is a collection
                if (value is OneToManyCollection &&
                    this.value is OneToManyCollection) {

                    // set dirty as amount changed
                    dirty |= ((value as OneToManyCollection).Count != (this.value as OneToManyCollection).Count);

                    // if not already dirty then see if anything within the collections are dirty
                    if (!dirty) {
                        // Runs only while dirty is still false, so an attribute that is already
                        // dirty stays dirty whatever the collections contain.
                        bool oldDirty = EntityUtil.HasDirtyAttribute(this.value as OneToManyCollection);
                        bool newDirty = EntityUtil.HasDirtyAttribute(value as OneToManyCollection);
                        dirty = oldDirty || newDirty;
                    }
                }
                    // trap equal values (if not both are null)
                else
                    if ((value != null || this.value != null) && !(value != null && this.value != null && this.value.Equals(value))) {
                        dirty = true;
                    }
                    else {
                        // no change detected, so just return
                        return; 
                    }

                // store old value for possible post event
                object oldValue = this.value;
                // Stored before the event fires, so handlers read the new value from
                // changedAttribute.Value and get the old one as a parameter.
                this.value = value;

                //check event has a value method
                if (DataDrivenAttributeChanged != null) {
                    DataDrivenAttributeChanged(this, oldValue);
                }
            }
        }

        /// <summary>
        /// Returns the dirty flag
        /// </summary>
        public bool IsDirty {
            get { return dirty; }
            set { dirty = value; }
        }

        /// <summary>
        /// Event handler for attribute changes
        /// </summary>
        [field: NonSerialized]
        public event DataDrivenAttributeHandler DataDrivenAttributeChanged;

        /// <summary>
        /// True when at least one handler is attached; always false right after deserialization,
        /// because the event field is not serialized.
        /// </summary>
        public bool IsRegisteredForChanges {
            get { return DataDrivenAttributeChanged != null; }
        }

        /// <summary>
        /// Default ctor
        /// </summary>
        public DataDrivenAttribute() { }

        /// <summary>
        /// Reads attributeModel.Name directly, so a null model throws here; the next constructor
        /// tolerates null instead.
        /// </summary>
        public DataDrivenAttribute(string modelId, IDataDrivenAttributeModel attributeModel) {
            this.modelId = modelId;
            this.attributeId = attributeModel.Name;
            this.attributeModel = attributeModel;
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="attributeModel"></param>
        /// <param name="parentInfo"></param>
        public DataDrivenAttribute(IDataDrivenAttributeModel attributeModel, IDataDrivenInfo parentInfo) {
            // Takes the model ID from the parent's Model.ID, so the attribute can be re-resolved
            // later; a null parent leaves it empty and any later re-resolution yields a dummy.
            this.modelId = parentInfo == null ? string.Empty : parentInfo.Model.ID;
            this.attributeId = attributeModel == null ? string.Empty : attributeModel.Name;
            this.attributeModel = attributeModel;
            this.parentDdInfo = parentInfo;
        }

        public override string ToString() {
            // Reading Model here may trigger the lazy lookup; e.g. name "Title" and value "Hello"
            // give 'Title'='Hello', and a null value gives 'Title'=''.
            return String.Format("'{0}'='{1}'", Model == null ? string.Empty : Model.Name, value == null ? string.Empty : value.ToString());
        }
    }
}
