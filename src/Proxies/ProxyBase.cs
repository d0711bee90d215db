/*
 * SOAP client base that turns on UseDefaultCredentials for services on localhost and turns it off
 * again when the URL moves elsewhere. It does this only while the caller has not set the property.
 * Both Url and UseDefaultCredentials hide the base members to track this.
 */
using System;
using System.Web.Services;
using System.Xml.Serialization;

namespace MDWSAccess.Proxies
{
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MDSDBLib.DbTypeBase))]
    class ProxyBase : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <summary>
        /// False only while the credentials come from the automatic localhost rule; only then does
        /// the Url setter change them.
        /// </summary>
        private bool m_bUseDefaultCredentialsSetExplicitly;
        public ProxyBase()
        {
            if (IsLocalFileSystemWebService(this.Url))
            {
                this.UseDefaultCredentials = true;
                this.m_bUseDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.m_bUseDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url
        {
            get
            {
                return base.Url;
            }
            set
            {
                // Credentials are dropped only on a move from a local URL to a non-local one.
                if (((this.IsLocalFileSystemWebService(base.Url) 
                    && !this.IsLocalFileSystemWebService(value)) 
                    && !this.m_bUseDefaultCredentialsSetExplicitly))
                {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        public new bool UseDefaultCredentials
        {
            get
            {
                return base.UseDefaultCredentials;
            }
            set
            {
                base.UseDefaultCredentials = value;
                this.m_bUseDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <summary>
        /// True only for host localhost, in any letter case, on port 1024 or above; localhost on
        /// port 80 counts as not local. A non-empty string that is not an absolute URI makes the
        /// Uri constructor throw.
        /// </summary>
        private bool IsLocalFileSystemWebService(string url)
        {
            if (((url == null) || (url == string.Empty)))
            {
                return false;
            }
            Uri wsUri = new Uri(url);
            if (wsUri.Port < 1024)
            {
                return false;
            }
            if ((string.Compare(wsUri.Host, "localHost", 
                System.StringComparison.OrdinalIgnoreCase) != 0))
            {
                return false;
            }
            return true;
        }
    }
}
