/*
 * Holds the web service root URL shared by the service wrappers. When none has been set, it is
 * loaded from MDWSAccess.xml in the working directory the first time it is read.
 */
using System;
using System.Xml;
using MedDocSys.Common;
using MedDocSys.Common.GlobalMethods;

namespace MDWSAccess
{
    public class WSAccessBase
    {
        private string m_szRootUrl;

        /// <summary>
        /// Finds a key element whose name attribute equals szKeyName and returns its value
        /// attribute; a missing file, key or value attribute each falls back to szDefaultValue.
        /// </summary>
        private string GetConfigData(string szKeyName, string szDefaultValue)
        {
            string szCfgFileName = AppMisc.GetWorkingPath() + "\\MDWSAccess.xml";
            XmlDocument xmlDocCfg = Xml.GetXmlDocument(szCfgFileName);
            if (null == xmlDocCfg)
            {
                return szDefaultValue;
            }

            string szPath = string.Format(".//key[@name='{0}']", szKeyName);
            XmlNode xnKey = Xml.SelectXmlNode(xmlDocCfg, szPath);
            if (null == xnKey)
            {
                return szDefaultValue;
            }
            string szValue = null;
            if (!Xml.GetXmlNodeValue(xnKey, "./@value", ref szValue))
            {
                return szDefaultValue;
            }
            return szValue;
        }

        public virtual string RootUrl
        {
            get
            {
                // The file is read on the first get; its value goes through the setter, so it ends
                // with "/" like an assigned one.
                if (string.IsNullOrEmpty(m_szRootUrl))
                {
                    RootUrl = GetConfigData("MDService.RootUrl", "http://localhost:8088/MDService/");
                }
                return m_szRootUrl;
            }
            set
            {
                // A null assignment is ignored and keeps the current root. Any other value gets a
                // trailing slash, so a root ending in MDService is stored ending in MDService/ and
                // page names can be appended directly.
                if (null == value)
                {
                    return;
                }

                m_szRootUrl = value;
                if (!m_szRootUrl.EndsWith("/"))
                {
                    m_szRootUrl += "/";
                }
            }
        }
    }
}
