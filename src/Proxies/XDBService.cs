/*
 * Typed SOAP client for the XDB service. Each method packs its arguments into an object array in
 * the order the operation declares, calls Invoke with the operation name, and unpacks the reply.
 * The reply array holds the operation's short status code at index 0 and the updated ref parameter
 * at index 1. Every operation uses document/literal wrapped messages in one XML namespace. URL and
 * credential handling come from ProxyBase.
 */
using System;
using System.Web.Services;
using MDSDBLib;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Web.Services.Description;

namespace MDWSAccess.Proxies
{
    /// <summary>
    /// Names the SOAP binding these methods belong to; its namespace is the same one each operation
    /// uses for request and response.
    /// </summary>
    [WebServiceBindingAttribute(Name = "XDBServiceSoap", Namespace = "http://www.healthcare.valdania.com/wsmeddoc/")]
    class XDBService : ProxyBase
    {
        /// <summary>
        /// No URL is set here; the owner assigns Url afterwards, which goes through ProxyBase's
        /// credential rule.
        /// </summary>
        public XDBService() { }

        /// <summary>
        /// With the wrapped, literal style, parameter names become XML element names, so names and
        /// order here must stay as the service declares them.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.healthcare.valdania.com/wsmeddoc/GetElementValue",
        RequestNamespace = "http://www.healthcare.valdania.com/wsmeddoc/", ResponseNamespace = "http://www.healthcare.valdania.com/wsmeddoc/",
        Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public short GetElementValue(string szPatientID, string szVisitID, string szVisitType, System.DateTime dtVisitTime, string szDocTypeID, string szElementName, ref string szElementValue)
        {
            // szElementValue is sent as the last request element because it is a ref parameter;
            // the service's reply for it comes back at index 1.
            object[] results = this.Invoke("GetElementValue", new object[] {
                        szPatientID,
                        szVisitID,
                        szVisitType,
                        dtVisitTime,
                        szDocTypeID,
                        szElementName,
                        szElementValue});
            // The ref value is assigned before the return so the caller receives both the element
            // value and the status.
            szElementValue = ((string)(results[1]));
            return ((short)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.healthcare.valdania.com/wsmeddoc/FullTextSearchDoc",
        RequestNamespace = "http://www.healthcare.valdania.com/wsmeddoc/", ResponseNamespace = "http://www.healthcare.valdania.com/wsmeddoc/",
        Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public short FullTextSearchDoc(string[] lstKeywords, string szExtrasCondition, MDSDBLib.FullTextSearchCondition searchSetting, ref MDSDBLib.MedDocInfo[] lstDocInfo)
        {
            // The incoming lstDocInfo is sent as well, as ref parameters are; the CXDBService
            // callers always pass null.
            object[] results = this.Invoke("FullTextSearchDoc", new object[] {
                        lstKeywords,
                        szExtrasCondition,
                        searchSetting,
                        lstDocInfo});
            // The returned array may be null; CXDBService checks for that before copying it into a
            // list.
            lstDocInfo = ((MDSDBLib.MedDocInfo[])(results[1]));
            return ((short)(results[0]));
        }


        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.healthcare.valdania.com/wsmeddoc/BasicElementSearchORDoc",
        RequestNamespace = "http://www.healthcare.valdania.com/wsmeddoc/", ResponseNamespace = "http://www.healthcare.valdania.com/wsmeddoc/",
        Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public short BasicElementSearchORDoc(MDSDBLib.BasicSearchCondition searchConditon, string szExtrasCondition, ref MDSDBLib.MedDocInfo[] lstDocInfo)
        {
            // Takes one condition object rather than an array, unlike the AND and BOOL operations.
            object[] results = this.Invoke("BasicElementSearchORDoc", new object[] {
                        searchConditon,
                        szExtrasCondition,
                        lstDocInfo});
            lstDocInfo = ((MDSDBLib.MedDocInfo[])(results[1]));
            return ((short)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.healthcare.valdania.com/wsmeddoc/BasicElementSearchANDDoc",
        RequestNamespace = "http://www.healthcare.valdania.com/wsmeddoc/", ResponseNamespace = "http://www.healthcare.valdania.com/wsmeddoc/",
        Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public short BasicElementSearchANDDoc(MDSDBLib.BasicSearchCondition[] lstSearchConditon, string szExtrasCondition, ref MDSDBLib.MedDocInfo[] lstDocInfo)
        {
            // Same shape as the OR operation, but with an array of conditions.
            object[] results = this.Invoke("BasicElementSearchANDDoc", new object[] {
                        lstSearchConditon,
                        szExtrasCondition,
                        lstDocInfo});
            lstDocInfo = ((MDSDBLib.MedDocInfo[])(results[1]));
            return ((short)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.healthcare.valdania.com/wsmeddoc/BasicElementSearchBOOLDoc",
        RequestNamespace = "http://www.healthcare.valdania.com/wsmeddoc/", ResponseNamespace = "http://www.healthcare.valdania.com/wsmeddoc/",
        Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public short BasicElementSearchBOOLDoc(string szSearchConditon, MDSDBLib.BasicSearchCondition[] lstSearchCondition,
            string szExtrasCondition, ref MDSDBLib.MedDocInfo[] lstDocInfo)
        {
            // Four request elements go out in this order: the search expression, the condition
            // array, the extra condition and the ref result array.
            object[] results = this.Invoke("BasicElementSearchBOOLDoc", new object[] {
                        szSearchConditon,
                        lstSearchCondition,
                        szExtrasCondition,
                        lstDocInfo});
            lstDocInfo = ((MDSDBLib.MedDocInfo[])(results[1]));
            return ((short)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.healthcare.valdania.com/wsmeddoc/ExecuteBindQuery",
        RequestNamespace = "http://www.healthcare.valdania.com/wsmeddoc/", ResponseNamespace = "http://www.healthcare.valdania.com/wsmeddoc/",
        Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public short ExecuteBindQuery(string szQuerySQL, ref string[] arrBindData)
        {
            // arrBindData travels both ways: the caller's array is sent and then replaced by the
            // array at results[1].
            object[] results = this.Invoke("ExecuteBindQuery", new object[] {
                        szQuerySQL,
                        arrBindData});
            arrBindData = ((string[])(results[1]));
            // ES_NODATAAVAILABLE is returned here as received; CXDBService is where it becomes
            // ES_SUCCESS.
            return ((short)(results[0]));
        }
    }
}
