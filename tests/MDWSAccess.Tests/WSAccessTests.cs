/*
 * Checks the behaviour of CXDBService that needs no running service. RootUrl comes from
 * MDWSAccess.xml or a default, and the setter normalises it. Invalid arguments are rejected before
 * any request is sent. A request that gets no answer returns ES_FAILED and appends an entry to
 * MDWSAccess.log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MDSDBLib;
using MDWSAccess;
using MedDocSys.Common;
using Xunit;

// Tests here write MDWSAccess.xml in the working path, which every new CXDBService reads: run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MDWSAccess.Tests
{
    /// <summary>
    /// What needs no running service: the address, the argument checks and the failure path.
    /// </summary>
    public class WSAccessTests
    {
        private const string DEFAULT_URL = "http://localhost:8088/MDService/";
        /// <summary>
        /// Calls sent to this address are expected to get no answer, as
        /// UnansweredCallFailsAndIsLogged relies on.
        /// </summary>
        private const string DEAD_URL = "http://localhost:9/MDService/";

        /// <summary>
        /// Only a key named MDService.RootUrl counts. An absent file or any other key gives
        /// DEFAULT_URL, and a value without a trailing slash gets one.
        /// </summary>
        [Fact]
        public void RootUrlIsReadFromMDWSAccessXmlElseTheDefault()
        {
            string szFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MDWSAccess.xml");
            // This removes any leftover file so the first construction sees none. File.Delete does
            // not throw when the file is absent.
            File.Delete(szFile);
            Assert.Equal(DEFAULT_URL, new CXDBService().RootUrl);
            try
            {
                File.WriteAllText(szFile, "<settings><key name=\"Other\" value=\"http://localhost:1/\"/></settings>");
                Assert.Equal(DEFAULT_URL, new CXDBService().RootUrl);
                File.WriteAllText(szFile, "<settings><key name=\"MDService.RootUrl\" value=\"http://localhost:9090/Docs/\"/></settings>");
                Assert.Equal("http://localhost:9090/Docs/", new CXDBService().RootUrl);
                File.WriteAllText(szFile, "<settings><key name=\"MDService.RootUrl\" value=\"http://localhost:9090/Docs\"/></settings>");
                Assert.Equal("http://localhost:9090/Docs/", new CXDBService().RootUrl);
            }
            finally
            {
                // Deleting the file here keeps other tests, which construct CXDBService, on
                // DEFAULT_URL.
                File.Delete(szFile);
            }
        }

        [Fact]
        public void RootUrlSetterAppendsSlashAndIgnoresNull()
        {
            CXDBService service = new CXDBService();
            service.RootUrl = "http://localhost:9090/Docs";
            Assert.Equal("http://localhost:9090/Docs/", service.RootUrl);
            service.RootUrl = "http://localhost:9091/";
            // Setting null is ignored, so the earlier value ending in 9091/ stays.
            service.RootUrl = null;
            Assert.Equal("http://localhost:9091/", service.RootUrl);
        }

        /// <summary>
        /// Each case would return ES_FAILED if a request were sent to DEAD_URL. ES_INVALIDARG
        /// therefore shows that the checks run before any call: empty SQL, a null condition list,
        /// and a null list passed with an expression.
        /// </summary>
        [Fact]
        public void InvalidArgumentsAreRejectedWithoutACall()
        {
            CXDBService service = new CXDBService { RootUrl = DEAD_URL };
            string[] arrRows = null;
            List<MedDocInfo> lstDocs = null;
            Assert.Equal((short)ErrStatus.ES_INVALIDARG, service.ExecuteBindQuery("", ref arrRows));
            Assert.Equal((short)ErrStatus.ES_INVALIDARG, service.GetBasicElementSearchDoc((List<BasicSearchCondition>)null, null, ref lstDocs));
            Assert.Equal((short)ErrStatus.ES_INVALIDARG, service.GetBasicElementSearchDoc("{0}", null, null, ref lstDocs));
        }

        [Fact]
        public void UnansweredCallFailsAndIsLogged()
        {
            string szLog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MDWSAccess.log");
            // The log only grows, so the test records its old length and checks only the text
            // appended after it.
            int iOldLength = File.Exists(szLog) ? File.ReadAllText(szLog).Length : 0;
            CXDBService service = new CXDBService { RootUrl = DEAD_URL };
            string szValue = null;
            string[] arrRows = null;
            Assert.Equal((short)ErrStatus.ES_FAILED, service.GetElementValue("P001", "V1", "IP", DateTime.Now, "ADM", "Diagnosis", ref szValue));
            Assert.Equal((short)ErrStatus.ES_FAILED, service.ExecuteBindQuery("SELECT 1", ref arrRows));
            string szNewEntries = File.ReadAllText(szLog).Substring(iOldLength);
            // WriteLog writes the method name followed by name=value pairs, so the first argument
            // appears as szPatientID=P001.
            Assert.Contains("CXDBService.GetElementValue szPatientID=P001", szNewEntries);
            Assert.Contains("CXDBService.ExecuteBindQuery szQuerySQL=SELECT 1", szNewEntries);
        }
    }
}
