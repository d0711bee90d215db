using System;
using System.Xml;

namespace MedDocSys.Common.GlobalMethods
{
    public static class Xml
    {
        /// <summary>
        /// The loaded document, or null when the file is missing or is not XML.
        /// </summary>
        public static XmlDocument GetXmlDocument(string szFileName)
        {
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(szFileName);
            }
            catch (Exception)
            {
                return null;
            }
            return xmlDoc;
        }

        /// <summary>
        /// The first node the XPath selects, or null.
        /// </summary>
        public static XmlNode SelectXmlNode(XmlDocument xmlDoc, string szXPath)
        {
            return xmlDoc.SelectSingleNode(szXPath);
        }

        /// <summary>
        /// False when the XPath selects nothing; else the node's value (an attribute's value) or
        /// inner text goes to szValue.
        /// </summary>
        public static bool GetXmlNodeValue(XmlNode xnParent, string szXPath, ref string szValue)
        {
            XmlNode xnValue = xnParent.SelectSingleNode(szXPath);
            if (null == xnValue)
            {
                return false;
            }
            szValue = null != xnValue.Value ? xnValue.Value : xnValue.InnerText;
            return true;
        }
    }
}
