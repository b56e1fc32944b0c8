namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Describes a single attribute of a data-driven model
  /// </summary>
  public interface IDataDrivenAttributeModel
  {
    /// <summary>
    /// The default value of the attribute
    /// </summary>
    string DefaultValue { get; set; }

    /// <summary>
    /// The description of the attribute
    /// </summary>
    string Description { get; set; }

    /// <summary>
    /// The group the attribute belongs to
    /// </summary>
    string AttributeGroup { get; set; }

    /// <summary>
    /// The index of the attribute
    /// </summary>
    int Index { get; set; }

    /// <summary>
    /// Whether a value is required
    /// </summary>
    bool Mandatory { get; set; }

    /// <summary>
    /// The name of the attribute
    /// </summary>
    string Name { get; set; }

    /// <summary>
    /// The replacements of the attribute
    /// </summary>
    AttributeReplacements Replacements { get; set; }

    /// <summary>
    /// The attribute properties
    /// </summary>
    AttributeProperties Attributes { get; set; }

    /// <summary>
    /// The rule class of the attribute
    /// </summary>
    IRuleClass RuleClass { get; set; }

    /// <summary>
    /// The sql class of the attribute
    /// </summary>
    ISqlClass SqlClass { get; set; }

    /// <summary>
    /// The sql column name
    /// </summary>
    string SqlName { get; set; }

    /// <summary>
    /// The sql column size
    /// </summary>
    string SqlSize { get; set; }

    /// <summary>
    /// The ui control of the attribute
    /// </summary>
    IUIControl UiControl { get; set; }

    /// <summary>
    /// The formatter of the attribute
    /// </summary>
    IAttributeFormatter AttributeFormatter { get; set; }

    /// <summary>
    /// Marks an attribute defined by a user rather than one that comes from the base schema.
    /// </summary>
    bool UserDefined { get; set; }

    /// <summary>
    /// Marks an attribute that comes from an overlay on the model.
    /// </summary>
    bool Overlayed { get; set; }

    string Identifier { get; set; }

    /// <summary>
    /// Nullable, so a publish state can be left unset.
    /// </summary>
    bool? IsPublished { get; set; }

    /// <summary>
    /// Copy this attribute model
    /// </summary>
    IDataDrivenAttributeModel Clone();

    /// <summary>
    /// Nullable, so no width can be given; the value is a percentage.
    /// </summary>
    int? WidthPercentage { get; set; }
  }
} 
