using System;
using System.Collections.Generic;
using System.Linq;
using MDSDBLib;
using MDWSAccess;
using MedDocSys.Common;
using Xunit;

namespace MDWSAccess.Tests
{
    /// <summary>
    /// The service calls through CXDBService at the default RootUrl, against the stand-in started by
    /// stubs/XDBService/start.sh and the data of its XDBService.sql.
    /// </summary>
    public class XDBServiceTests
    {
        private const short SUCCESS = (short)ErrStatus.ES_SUCCESS;
        private const short NODATA = (short)ErrStatus.ES_NODATAAVAILABLE;

        /// <summary>
        /// No RootUrl is set, so this uses DEFAULT_URL unless an MDWSAccess.xml file is present.
        /// </summary>
        private readonly CXDBService m_Service = new CXDBService();
        private static readonly BasicSearchCondition PNEUMONIA = new BasicSearchCondition { ElementName = "Diagnosis", ElementValue = "Pneumonia" };
        private static readonly BasicSearchCondition PENICILLIN = new BasicSearchCondition { ElementName = "Allergy", ElementValue = "Penicillin" };

        private static string[] DocIDs(List<MedDocInfo> lstDocs)
        {
            return lstDocs.Select(doc => doc.DocID).ToArray();
        }

        /// <summary>
        /// The test finds the single Hypertension document and reuses its fields to address
        /// GetElementValue. The stub stores the visit time as text to the second, so VisitTime must
        /// survive that round trip unchanged for the lookup to match.
        /// </summary>
        [Fact]
        public void GetElementValueOfAFoundDocument()
        {
            List<MedDocInfo> lstDocs = null;
            m_Service.GetBasicElementSearchDoc(new BasicSearchCondition { ElementName = "Diagnosis", ElementValue = "Hypertension" }, null, ref lstDocs);
            MedDocInfo doc = lstDocs.Single();
            Assert.Equal(new DateTime(2026, 4, 15, 14, 0, 0), doc.VisitTime);

            string szValue = null;
            Assert.Equal(SUCCESS, m_Service.GetElementValue(doc.PatientID, doc.VisitID, doc.VisitType, doc.VisitTime, doc.DocTypeID, "Complaint", ref szValue));
            Assert.Equal("Headache", szValue);
            // This is the same document, but it has no Allergy element, so the call returns
            // NODATA.
            Assert.Equal(NODATA, m_Service.GetElementValue(doc.PatientID, doc.VisitID, doc.VisitType, doc.VisitTime, doc.DocTypeID, "Allergy", ref szValue));
        }

        /// <summary>
        /// With MatchAll, each keyword must occur in some element value of the document, which only
        /// D004 satisfies. With any one keyword allowed, D001 is added.
        /// </summary>
        [Fact]
        public void FullTextSearchMatchesAllOrAnyKeyword()
        {
            List<string> lstKeywords = new List<string> { "Penicillin", "fever" };
            MedDocList lstDocs = null;
            Assert.Equal(SUCCESS, m_Service.GetFullTextSearchDoc(lstKeywords, null, new FullTextSearchCondition { MatchAll = true }, ref lstDocs));
            Assert.Equal(new[] { "D004" }, DocIDs(lstDocs));
            // The same lstDocs is passed again, and a successful call replaces its contents.
            Assert.Equal(SUCCESS, m_Service.GetFullTextSearchDoc(lstKeywords, null, new FullTextSearchCondition { MatchAll = false }, ref lstDocs));
            Assert.Equal(new[] { "D001", "D004" }, DocIDs(lstDocs));
        }

        [Fact]
        public void OneConditionSearchNarrowedByExtrasAndLeavingTheListWhenNothingMatches()
        {
            List<MedDocInfo> lstDocs = null;
            Assert.Equal(SUCCESS, m_Service.GetBasicElementSearchDoc(PNEUMONIA, null, ref lstDocs));
            Assert.Equal(new[] { "D001", "D002" }, DocIDs(lstDocs));
            // The extras text is SQL over the documents columns, joined with AND. Here it narrows
            // D001 and D002 down to the one document of type DIS.
            Assert.Equal(SUCCESS, m_Service.GetBasicElementSearchDoc(PNEUMONIA, "DocTypeID = 'DIS'", ref lstDocs));
            Assert.Equal(new[] { "D002" }, DocIDs(lstDocs));

            List<MedDocInfo> lstBefore = lstDocs;
            Assert.Equal(NODATA, m_Service.GetBasicElementSearchDoc(new BasicSearchCondition { ElementName = "Diagnosis", ElementValue = "Asthma" }, null, ref lstDocs));
            // A search with no match returns NODATA and hands back the very same list object, not
            // null.
            Assert.Same(lstBefore, lstDocs);
        }

        [Fact]
        public void AllConditionsSearch()
        {
            List<MedDocInfo> lstDocs = null;
            // D001 is the only document with both a Pneumonia diagnosis and a Penicillin allergy.
            // D002 matches only the first condition.
            Assert.Equal(SUCCESS, m_Service.GetBasicElementSearchDoc(new List<BasicSearchCondition> { PNEUMONIA, PENICILLIN }, null, ref lstDocs));
            Assert.Equal(new[] { "D001" }, DocIDs(lstDocs));
        }

        [Fact]
        public void BooleanExpressionSearch()
        {
            List<MedDocInfo> lstDocs = null;
            // {1} is PENICILLIN and {0} is PNEUMONIA. D001 has both, so NOT removes it, leaving
            // D004.
            Assert.Equal(SUCCESS, m_Service.GetBasicElementSearchDoc("{1} AND NOT {0}", new List<BasicSearchCondition> { PNEUMONIA, PENICILLIN }, null, ref lstDocs));
            Assert.Equal(new[] { "D004" }, DocIDs(lstDocs));
        }

        [Fact]
        public void ExecuteBindQueryReturnsRowsAndNoDataAsSuccess()
        {
            string[] arrRows = null;
            Assert.Equal(SUCCESS, m_Service.ExecuteBindQuery("SELECT DocID, DocTitle FROM documents WHERE PatientID = 'P001' ORDER BY DocID", ref arrRows));
            // Each row is one string, with its columns joined by a tab.
            Assert.Equal(new[] { "D001\tAdmission note", "D002\tDischarge summary" }, arrRows);
            Assert.Equal(SUCCESS, m_Service.ExecuteBindQuery("SELECT DocID FROM documents WHERE PatientID = 'P009'", ref arrRows));
            // A query that returns no rows still gives SUCCESS through CXDBService, but arrRows is
            // set to null.
            Assert.Null(arrRows);
        }
    }
}
