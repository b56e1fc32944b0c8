// Stand-in for DevExpress (DevExpress.XtraEditors.Registrator): the registry that names each editor kind
// with its control, repository item, view info and painter; editors make their Properties from it and
// repository items their in-place editors.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Registrator
{
    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible, null, null) { }
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, Image image)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible, image, null) { }
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, Image image, Type accessibleType)
        {
            Name = name; EditorType = editorType; PropertiesType = propertiesType; ViewInfoType = viewInfoType;
            Painter = painter; DesignTimeVisible = designTimeVisible; Image = image; AccessibleType = accessibleType;
        }

        public string Name { get; private set; }
        public Type EditorType { get; private set; }
        public Type PropertiesType { get; private set; }
        public Type ViewInfoType { get; private set; }
        public BaseEditPainter Painter { get; private set; }
        public bool DesignTimeVisible { get; private set; }
        public Image Image { get; private set; }
        public Type AccessibleType { get; private set; }
    }

    public class EditorClassInfoCollection : Collection<EditorClassInfo>
    {
        public EditorClassInfo this[string name]
        {
            get { foreach (var info in this) if (info.Name == name) return info; return null; }
        }

        public bool Contains(string name) { return this[name] != null; }

        /// <summary>A registration under a name already known replaces the earlier one.</summary>
        protected override void InsertItem(int index, EditorClassInfo item)
        {
            var existing = this[item.Name];
            if (existing != null) { SetItem(IndexOf(existing), item); return; }
            base.InsertItem(index, item);
        }
    }

    /// <summary>Marks a repository item class with the name of its static registration method.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UserRepositoryItemAttribute : Attribute
    {
        public UserRepositoryItemAttribute(string registerMethodName) { RegisterMethodName = registerMethodName; }
        public string RegisterMethodName { get; private set; }
    }

    public class EditorRegistrationInfo
    {
        static EditorRegistrationInfo defaultInfo;
        readonly EditorClassInfoCollection editors = new EditorClassInfoCollection();

        public static EditorRegistrationInfo Default { get { return defaultInfo ?? (defaultInfo = new EditorRegistrationInfo()); } }

        EditorRegistrationInfo() { BuiltInEditors.Register(editors); }

        public EditorClassInfoCollection Editors { get { return editors; } }

        /// <summary>A new repository item for an editor kind; a plain item for a name not registered.</summary>
        public RepositoryItem CreateRepositoryItem(string editorName)
        {
            var info = editors[editorName];
            return info?.PropertiesType != null ? (RepositoryItem)Activator.CreateInstance(info.PropertiesType) : new RepositoryItem();
        }

        /// <summary>A new editor for an editor kind, else for the nearest registered kind of the item type.</summary>
        public BaseEdit CreateEditor(string editorName, Type itemType)
        {
            var info = editors[editorName];
            for (var type = itemType; info == null && type != null; type = type.BaseType)
                foreach (var candidate in editors)
                    if (candidate.PropertiesType == type) { info = candidate; break; }
            return info?.EditorType != null ? (BaseEdit)Activator.CreateInstance(info.EditorType) : new TextEdit();
        }

        /// <summary>The view info registered for an editor kind, made for its item; null when there is none.</summary>
        public ViewInfo.BaseEditViewInfo CreateViewInfo(string editorName, RepositoryItem item)
        {
            var info = editors[editorName];
            return info?.ViewInfoType != null ? (ViewInfo.BaseEditViewInfo)Activator.CreateInstance(info.ViewInfoType, item) : null;
        }
    }
}
