/*
 * Reads a license XML file whose License/Signature element holds Base64 text, decodes that text as
 * ASCII into XML, and deserializes it into a JalteDor object. The static helper separately turns a
 * "name=machine;name=machine" string into a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Xml.Serialization;

namespace CMS.Business.JalteDor
{
    public class LicenseReader
    {
        public JalteDor GetLicense(string licenseFile)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs or external entities referenced by the file are not fetched
            // while loading.
            doc.XmlResolver = null;
            doc.Load(licenseFile);

            XmlNode licenseNode = doc["License"];
            XmlNode signature = licenseNode["Signature"];
            string base64Encoded = signature.InnerText;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(JalteDor));
            // ASCII decoding means the embedded XML must be plain ASCII; any byte above 127 turns
            // into '?'.
            byte[] decodedContents = Convert.FromBase64String(base64Encoded);
            ASCIIEncoding encoding = new ASCIIEncoding();
            string decodedContentsStr = encoding.GetString(decodedContents);
            TextReader textReader = new StringReader(decodedContentsStr);
            JalteDor license = (JalteDor)xmlSerializer.Deserialize(textReader);

            return license;
        }

        public static Dictionary<string, string> GetUserNameToMachine(string usrNToMString)
        {
            Dictionary<string, string> usrnToMachineMap = new Dictionary<string, string>();

            // Example: " a=pc1;b;;c=" gives a→pc1, b→empty, c→empty, and the empty segment is
            // skipped. "x=y=z" keeps only x→empty, a repeated name makes Add throw, and null input
            // throws on Trim.
            string[] usrNtoMSplit = usrNToMString.Trim().Split(new Char[] { ';' });
            foreach (string usrNtoM in usrNtoMSplit)
            {
                string[] mapping = usrNtoM.Split(new Char[] { '=' });
                if (mapping.Length == 2)
                {
                    usrnToMachineMap.Add(mapping[0], mapping[1]);
                }
                else if (!String.IsNullOrEmpty(mapping[0]))
                {
                    usrnToMachineMap.Add(mapping[0], String.Empty);
                }
            }

            return usrnToMachineMap;
        }
    }
}
