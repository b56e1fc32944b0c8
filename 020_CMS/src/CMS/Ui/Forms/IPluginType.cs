/*
 * Lets a plugin report which of four product categories it belongs to.
 */
namespace CMS.Ui.Forms
{
    public interface IPluginType
    {
        PluginType PluginType { get;  }
    }

    public enum PluginType
    {
        PrimaryCoreProduct,
        SecondaryCoreProduct,
        CustomProduct,
        ThirdParty
    }
}
