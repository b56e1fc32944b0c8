/*
 * Converts objects to and from XML strings with DataContractSerializer, so the bridge proxies can
 * pass typed values over service calls that carry only strings.
 */
namespace CMS.Ui.Office.AddIns
{
  using System.IO;
  using System.Runtime.Serialization;
  using System.Xml;

  public class BridgeUtil
  {

    public static string ToString<T>(T obj)
    {
      // Uses the runtime type, so a derived object is written with its own contract, and a null
      // obj throws here.
      DataContractSerializer serializer = new DataContractSerializer(obj.GetType());
      using (StringWriter sw = new StringWriter())
      {
        using (XmlTextWriter writer = new XmlTextWriter(sw))
        {
          serializer.WriteObject(writer, obj);
          return sw.ToString();
        }
      }
    }

    public static T FromString<T>(string xml)
    {
      DataContractSerializer serializer = new DataContractSerializer(typeof(T));
      using (StringReader sr = new StringReader(xml))
      {
        using (XmlTextReader reader = new XmlTextReader(sr))
        {
          reader.DtdProcessing = DtdProcessing.Prohibit;
          return (T)serializer.ReadObject(reader);
        }
      }
    }
  }
}
