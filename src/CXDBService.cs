/*
 * Forwards document element lookups, document searches and SQL bind queries to the XDB web
 * service, and turns thrown exceptions into status codes. Each public method first calls
 * InitServiceClient, which builds the shared proxy on first use from WSAccessBase.RootUrl. It then
 * hands its arguments to the matching proxy operation. Service status codes pass through
 * unchanged, except in ExecuteBindQuery. Any exception is logged with the argument names and
 * values and reported as ES_FAILED.
 */
using System;
using System.Collections.Generic;
using MDWSAccess.Proxies;
using MDSDBLib;
using MedDocSys.Common.GlobalMethods;
using MedDocSys.Common;

namespace MDWSAccess
{
    public class CXDBService : WSAccessBase
    {
        /// <summary>
        /// Created by InitServiceClient and then reused by every call on this instance, so a later
        /// change to RootUrl does not move an existing proxy.
        /// </summary>
        private XDBService m_XDBServiceProxy;

        /// <summary>
        /// Returns at once when the proxy exists, so the URL is built from RootUrl only on first
        /// use; the base RootUrl ends with a slash, so appending the page name places it under the
        /// root.
        /// </summary>
        public bool InitServiceClient()
        {
            if (null != m_XDBServiceProxy)
            {
                return true;
            }

            m_XDBServiceProxy = new XDBService();
            m_XDBServiceProxy.Url = RootUrl + "XDBService.asmx";
            return true;
        }

        public short GetElementValue(string szPatientID, string szVisitID, string szVisitType, DateTime dtVisitTime, 
            string szDocTypeID, string szElementName, ref string szElementValue)
        {
            if (!InitServiceClient())
            {
                return (short)ErrStatus.ES_FAILED;
            }
            try
            {
                // The ref value is sent to the service and overwritten with the value it returns;
                // if the call throws, the caller's value stays as it was.
                return m_XDBServiceProxy.GetElementValue(szPatientID, szVisitID, szVisitType, dtVisitTime,
                    szDocTypeID, szElementName, ref szElementValue);
            }
            catch (Exception e)
            {
                // The name array and value array pair up by position, so adding a parameter means
                // extending both in the same order.
                LogManager.Instance.WriteLog("CXDBService.GetElementValue",
                    new string[] { "szPatientID", "szVisitID", "szVisitType", "dtVisitTime", "szDocTypeID", "szElementName" },
                    new object[] { szPatientID, szVisitID, szVisitType, dtVisitTime, szDocTypeID, szElementName }, e);
                return (short)ErrStatus.ES_FAILED;
            }
        }

        public short GetFullTextSearchDoc(List<string> lstKeywords, string szExtrasCondition, FullTextSearchCondition fullTextSearchCondition,
            ref MedDocList lstDocInfos)
        {
            if (!InitServiceClient())
            {
                return (short)ErrStatus.ES_FAILED;
            }

            // A null keyword list becomes an empty one so ToArray cannot throw; the service then
            // receives an empty array rather than null.
            if (null == lstKeywords)
            {
                lstKeywords = new List<string>();
            }
            MedDocInfo[] reDocInfo = null;
            try
            {
                short iRet = m_XDBServiceProxy.FullTextSearchDoc(lstKeywords.ToArray(), szExtrasCondition,
                fullTextSearchCondition, ref reDocInfo);
                // The caller's list is replaced only when the service returns an array; on a null
                // result it keeps whatever it held before.
                if (null != reDocInfo)
                {
                    lstDocInfos = new MedDocList();
                    lstDocInfos.AddRange(reDocInfo);
                }
                return iRet;
            }
            catch (Exception e)
            {
                // The log uses the service operation's name, not this method's, and it records the
                // empty list that replaced a null argument.
                LogManager.Instance.WriteLog("CXDBService.FullTextSearchDoc", 
                    new string[] { "lstKeywords", "szExtrasCondition", "fullTextSearchCondition" }, 
                    new object[] { lstKeywords, szExtrasCondition, fullTextSearchCondition }, e);
            }

            return (short)ErrStatus.ES_FAILED;
        }

        /// <summary>
        /// Single-condition overload, sent to the service's OR search operation.
        /// </summary>
        public short GetBasicElementSearchDoc(BasicSearchCondition basicSearchCondition, string szExtrasCondition,
            ref List<MedDocInfo> lstDocInfos)
        {
            if (!InitServiceClient())
            {
                return (short)ErrStatus.ES_FAILED;
            }
            
            MedDocInfo[] reDocInfo = null;
            try
            {
                short iRet = m_XDBServiceProxy.BasicElementSearchORDoc(basicSearchCondition, szExtrasCondition, ref reDocInfo);
                if (null != reDocInfo)
                {
                    // A MedDocList is stored in a List<MedDocInfo> reference, so it must derive
                    // from that list type.
                    lstDocInfos = new MedDocList();
                    lstDocInfos.AddRange(reDocInfo);
                }
                return iRet;
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLog("CXDBService.BasicElementSearchORDoc",
                    new string[] { "basicSearchCondition", "szExtrasCondition" },
                    new object[] { basicSearchCondition, szExtrasCondition }, e);
            }

            return (short)ErrStatus.ES_FAILED;
        }

        /// <summary>
        /// List overload, sent to the AND search; a null list returns ES_INVALIDARG before anything
        /// is sent, while an empty list goes out as an empty array.
        /// </summary>
        public short GetBasicElementSearchDoc(List<BasicSearchCondition> lstCondition, string szExtrasCondition,
           ref List<MedDocInfo> lstDocInfos)
        {
            if (!InitServiceClient())
            {
                return (short)ErrStatus.ES_FAILED;
            }

            if (null == lstCondition)
            {
                return (short)ErrStatus.ES_INVALIDARG;
            }

            MedDocInfo[] reDocInfo = null;
            try
            {
                short iRet = m_XDBServiceProxy.BasicElementSearchANDDoc(lstCondition.ToArray(), 
                    szExtrasCondition, ref reDocInfo);
                if (null != reDocInfo)
                {
                    lstDocInfos = new MedDocList();
                    lstDocInfos.AddRange(reDocInfo);
                }
                return iRet;
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLog("CXDBService.BasicElementSearchANDDoc",
                    new string[] { "lstCondition", "szExtrasCondition" },
                    new object[] { lstCondition, szExtrasCondition }, e);
            }

            return (short)ErrStatus.ES_FAILED;
        }

        /// <summary>
        /// Adds a search expression string and sends it with the condition array to the BOOL
        /// search; only the list is checked for null, and the string is passed as given.
        /// </summary>
        public short GetBasicElementSearchDoc(string szSearchCondition, List<BasicSearchCondition> lstCondition, 
            string szExtrasCondition, ref List<MedDocInfo> lstDocInfos)
        {
            if (!InitServiceClient())
            {
                return (short)ErrStatus.ES_FAILED;
            }

            if (null == lstCondition)
            {
                return (short)ErrStatus.ES_INVALIDARG;
            }

            MedDocInfo[] reDocInfo = null;
            try
            {
                short iRet = m_XDBServiceProxy.BasicElementSearchBOOLDoc(szSearchCondition, lstCondition.ToArray(),
                    szExtrasCondition, ref reDocInfo);
                if (null != reDocInfo)
                {
                    lstDocInfos = new MedDocList();
                    lstDocInfos.AddRange(reDocInfo);
                }
                return iRet;
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLog("CXDBService.BasicElementSearchBOOLDoc",
                    new string[] { "szSearchCondition", "lstCondition", "szExtrasCondition" },
                    new object[] { szSearchCondition, lstCondition, szExtrasCondition }, e);
            }

            return (short)ErrStatus.ES_FAILED;
        }

        public short ExecuteBindQuery(string szQuerySQL, ref string[] arrBindData)
        {
            if (!InitServiceClient())
            {
                return (short)ErrStatus.ES_FAILED;
            }

            // Emptiness is judged by AppMisc.IsEmptyString; an empty query returns ES_INVALIDARG
            // without contacting the service.
            if (AppMisc.IsEmptyString(szQuerySQL))
            {
                return (short)ErrStatus.ES_INVALIDARG;
            }

            try
            {
                short iRet = m_XDBServiceProxy.ExecuteBindQuery(szQuerySQL, ref arrBindData);
                // ES_NODATAAVAILABLE is reported to callers as ES_SUCCESS, so an empty result is
                // not an error; arrBindData then holds whatever the service returned for it.
                if ((short)ErrStatus.ES_NODATAAVAILABLE == iRet)
                {
                    return (short)ErrStatus.ES_SUCCESS;
                }
                else
                {
                    return iRet;
                }
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLog("CXDBService.ExecuteBindQuery",
                    new string[] { "szQuerySQL" },
                    new object[] { szQuerySQL }, e);
            }

            return (short)ErrStatus.ES_FAILED;
        }
    }
}
