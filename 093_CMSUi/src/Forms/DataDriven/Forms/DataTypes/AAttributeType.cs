/*
 * Describes one kind of field for the forms designer: its display name, the persistence factory
 * and renderer class names written into the field definition, their attribute dictionaries, layout
 * heights, and which editor panels and property items apply. Subclasses override only the members
 * that differ. The defaults here turn formatting off, hide the model and element-list panels,
 * always report valid, show the tooltip panel and supply a standard property list. Every
 * collection-valued getter builds a fresh dictionary or list on each call, so an override can add
 * entries to the base result without changing what other calls see. Heights are read from
 * configuration on each access.
 */
using CMS.Business.DataDriven;
using CMS.Config;
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal class AAttributeType
    {
        public EventHandler AfterSetEvent;

        /// <summary>
        /// The name is fixed at construction and is also what ToString returns.
        /// </summary>
        public AAttributeType(String name)
        {
            this.Name = name;
        }

        public virtual object SampleData
        {
            get
            {
                return "Tag Sample";
            }
        }

        /// <summary>
        /// Getter-only auto-property, so it can only be assigned in the constructor.
        /// </summary>
        public virtual String Name { get; }

        public virtual bool SupportsFormatting
        {
            get
            {
                return false;
            }
        }

        public virtual bool ShowModelListPanel
        {
            get
            {
                return false;
            }
        }

        public virtual bool ShowElementListEditPanels
        {
            get
            {
                return false;
            }
        }

        public virtual bool Validated
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// A new empty dictionary is returned on every read, so callers may change it freely.
        /// </summary>
        public virtual Dictionary<string, string> HeaderAttributes
        {
            get
            {
                return new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// With no setter and no base value, this is null unless a subclass overrides it.
        /// </summary>
        public virtual String SqlClass { get; }

        public virtual Dictionary<String, string> SqlClassAttributes { get; }

        public virtual String SqlSize
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads the configuration key on every access and falls back to 28 when the key is not
        /// set.
        /// </summary>
        public virtual int DefaultHeight
        {
            get
            {
                return CMSConfigurationSettings.GetConfigInt("cms.formsdesigner.defaultheight",
                    28);
            }
        }

        /// <summary>
        /// Falls back to 22 when the key is not set; ValidateHeight uses this value, so overriding
        /// it also changes validation.
        /// </summary>
        public virtual int MinHeight
        {
            get
            {
                return CMSConfigurationSettings.GetConfigInt("cms.formsdesigner.minheight",
                    22);
            }
        }

        /// <summary>
        /// Inclusive lower bound. With the fallback minimum of 22, an edit value of 21.5 fails and
        /// 22 passes.
        /// </summary>
        public virtual bool ValidateHeight(decimal editValue)
        {
            return editValue >= MinHeight;
        }

        /// <summary>
        /// Null in the base; subclasses return a derived name or an empty string.
        /// </summary>
        public virtual String SqlName
        {
            get
            {
                return null;
            }
        }

        public virtual String UiClass { get; }

        public virtual String DefaultValue { get; }

        public virtual bool ShowToolTipPanel
        {
            get
            {
                return true;
            }
        }

        public virtual bool NoTextOption
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Each call returns a fresh empty dictionary; subclasses take it from base and add their
        /// own keys.
        /// </summary>
        public virtual Dictionary<String, string> UiClassAttributes
        {
            get
            {
                return new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Each call builds a new list of new property items, so subclasses can prepend their own
        /// items and then AddRange this result.
        /// </summary>
        public virtual List<APropertyListItem> Properties
        {
            get
            {
                return new List<APropertyListItem>()
                {
                    new CreatePermission(),
                    new AuditableProperty(),
                    new BoldProperty(),
                    new MandatoryProperty(),
                    new SearchableProperty(),
                    new ReportableProperty(),
                    new SummaryProperty(),
                    new DetailedLayoutProperty(),
                    new ColourProperty(),
                    new ReadOnlyProperty()
                };
            }
        }

        
        public virtual List<APropertyListItem> AdvancedProperties
        {
            get
            {
                return new List<APropertyListItem>()
                {
                    new MigrationKeyProperty()
                };
            }

        }

        /// <summary>
        /// Uses a prefix match on UiClass and ignores the attribute model, so the argument may be
        /// just the renderer name without the assembly suffix. This needs UiClass to be non-null,
        /// and every subclass here supplies it.
        /// </summary>
        public virtual bool IsType(String type, IDataDrivenAttributeModel att)
        {
            return this.UiClass.StartsWith(type);
        }

        public override String ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Returns a single user-defined tag named from the sanitised, camel-cased field text, with
        /// no formatter class given.
        /// </summary>
        internal virtual IEnumerable<DisplayReplacement> GetDefaultTags(String text)
        {
            return new List<DisplayReplacement>
            {
                new DisplayReplacement(new ReplacementTag {Tag = FormsDesignerHelper.SanitiseAndCamel(text), UserDefined = true}, this)
            };
        }

        /// <summary>
        /// The base ignores the attribute and returns the type's own factory class name.
        /// </summary>
        internal virtual String ToSqlClass(IDataDrivenAttributeModel attribute)
        {
            return this.SqlClass;
        }
    }
}
