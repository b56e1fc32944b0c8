/*
 * Loads the server's domain description from a text file in the application base directory and
 * exposes it as an IDomain; the constructor does the read, so creating the manager throws
 * CMSException when the file is absent.
 */
using System;
using System.IO;
using CMS.Business.Exceptions;
using CMS.Domain;

namespace CMS.Business.Configuration
{
    public class ServerDomainManager
    {
        private static string CONFIG_FILE = "\\CMSDomainLibrary-domain.lang";
        private DomainInfo _domainInfo = null;

        public ServerDomainManager()
        {
            ReadLangFile();
        }

        public IDomain GetDomainConfig()
        {
            return _domainInfo;
        }

        /// <summary>
        /// Returns the text after the first comma, trimmed: "Title, Matter" gives "Matter" and "a,
        /// b, c" gives "b"; a line with no comma throws IndexOutOfRangeException.
        /// </summary>
        private string GetText(string value)
        {
            return value.Split(',')[1].Trim();
        }

        private void ReadLangFile()
        {
            String file = AppDomain.CurrentDomain.BaseDirectory + CONFIG_FILE;

            if (!File.Exists(file))
            {
                throw new CMSException("Unable to read domain lang file - " + file);
            }

            StreamReader SR = File.OpenText(file);

            // The first seven lines fill DomainInfo's arguments in order, because C# evaluates
            // arguments left to right.
            _domainInfo = new DomainInfo(GetText(SR.ReadLine()), GetText(SR.ReadLine()),
                GetText(SR.ReadLine()), GetText(SR.ReadLine()), GetText(SR.ReadLine()),
                GetText(SR.ReadLine()), GetText(SR.ReadLine()));

            SR.Close();
        }
    }
}
