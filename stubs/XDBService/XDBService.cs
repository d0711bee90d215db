// Stand-in for the real XDBService web service (not the service itself): the six operations of
// the MDWSAccess proxy, answered from an in-memory SQLite database filled from XDBService.sql.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.Services;
using Mono.Data.Sqlite;
using MDSDBLib;
using MedDocSys.Common;
using MedDocSys.Common.GlobalMethods;

namespace MDService
{
    [WebService(Namespace = "http://www.healthcare.valdania.com/wsmeddoc/")]
    public class XDBService : WebService
    {
        private const string TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
        private const string ELEMENT_EXISTS = "EXISTS (SELECT 1 FROM elements e WHERE e.DocID = documents.DocID AND {0})";

        /// <summary>
        /// Opened and filled from XDBService.sql on first use; every use locks it.
        /// </summary>
        private static readonly SqliteConnection m_Connection = OpenDatabase();

        private static SqliteConnection OpenDatabase()
        {
            SqliteConnection connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            string szFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XDBService.sql");
            new SqliteCommand(File.ReadAllText(szFile), connection).ExecuteNonQuery();
            return connection;
        }

        [WebMethod]
        public short GetElementValue(string szPatientID, string szVisitID, string szVisitType, DateTime dtVisitTime,
            string szDocTypeID, string szElementName, ref string szElementValue)
        {
            SqliteCommand cmd = new SqliteCommand("SELECT e.ElementValue FROM elements e JOIN documents d ON d.DocID = e.DocID"
                + " WHERE d.PatientID = @p AND d.VisitID = @vi AND d.VisitType = @vt AND d.VisitTime = @t"
                + " AND d.DocTypeID = @d AND e.ElementName = @n", m_Connection);
            cmd.Parameters.AddWithValue("@p", szPatientID);
            cmd.Parameters.AddWithValue("@vi", szVisitID);
            cmd.Parameters.AddWithValue("@vt", szVisitType);
            cmd.Parameters.AddWithValue("@t", dtVisitTime.ToString(TIME_FORMAT, CultureInfo.InvariantCulture));
            cmd.Parameters.AddWithValue("@d", szDocTypeID);
            cmd.Parameters.AddWithValue("@n", szElementName);
            object oValue;
            lock (m_Connection)
            {
                oValue = cmd.ExecuteScalar();
            }
            if (null == oValue)
            {
                return (short)ErrStatus.ES_NODATAAVAILABLE;
            }
            szElementValue = oValue.ToString();
            return (short)ErrStatus.ES_SUCCESS;
        }

        /// <summary>
        /// A keyword matches a document when one of its element values contains it.
        /// </summary>
        [WebMethod]
        public short FullTextSearchDoc(string[] lstKeywords, string szExtrasCondition, FullTextSearchCondition searchSetting,
            ref MedDocInfo[] lstDocInfo)
        {
            SqliteCommand cmd = new SqliteCommand(m_Connection);
            string[] arrTests = new string[lstKeywords.Length];
            for (int i = 0; i < lstKeywords.Length; i++)
            {
                cmd.Parameters.AddWithValue("@k" + i, lstKeywords[i]);
                arrTests[i] = string.Format(ELEMENT_EXISTS, "instr(e.ElementValue, @k" + i + ") > 0");
            }
            return FindDocs(cmd, Combine(arrTests, searchSetting.MatchAll), szExtrasCondition, out lstDocInfo);
        }

        [WebMethod]
        public short BasicElementSearchORDoc(BasicSearchCondition searchConditon, string szExtrasCondition,
            ref MedDocInfo[] lstDocInfo)
        {
            SqliteCommand cmd = new SqliteCommand(m_Connection);
            string[] arrTests = ConditionTests(cmd, new BasicSearchCondition[] { searchConditon });
            return FindDocs(cmd, arrTests[0], szExtrasCondition, out lstDocInfo);
        }

        [WebMethod]
        public short BasicElementSearchANDDoc(BasicSearchCondition[] lstSearchConditon, string szExtrasCondition,
            ref MedDocInfo[] lstDocInfo)
        {
            SqliteCommand cmd = new SqliteCommand(m_Connection);
            return FindDocs(cmd, Combine(ConditionTests(cmd, lstSearchConditon), true), szExtrasCondition, out lstDocInfo);
        }

        /// <summary>
        /// szSearchConditon is an expression such as "{0} AND ({1} OR NOT {2})", {i} standing for
        /// lstSearchCondition[i]; SQLite evaluates it.
        /// </summary>
        [WebMethod]
        public short BasicElementSearchBOOLDoc(string szSearchConditon, BasicSearchCondition[] lstSearchCondition,
            string szExtrasCondition, ref MedDocInfo[] lstDocInfo)
        {
            SqliteCommand cmd = new SqliteCommand(m_Connection);
            string szCondition = string.Format(szSearchConditon, ConditionTests(cmd, lstSearchCondition));
            return FindDocs(cmd, szCondition, szExtrasCondition, out lstDocInfo);
        }

        /// <summary>
        /// One string per row, its columns joined with a tab; an SQL error gives ES_FAILED.
        /// </summary>
        [WebMethod]
        public short ExecuteBindQuery(string szQuerySQL, ref string[] arrBindData)
        {
            List<string> lstRows = new List<string>();
            try
            {
                lock (m_Connection)
                {
                    using (SqliteDataReader reader = new SqliteCommand(szQuerySQL, m_Connection).ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            object[] arrValues = new object[reader.FieldCount];
                            reader.GetValues(arrValues);
                            lstRows.Add(string.Join("\t", arrValues));
                        }
                    }
                }
            }
            catch (SqliteException)
            {
                return (short)ErrStatus.ES_FAILED;
            }
            return Found(lstRows, out arrBindData);
        }

        /// <summary>
        /// One test a condition: the document has an element ElementName whose value is ElementValue.
        /// </summary>
        private static string[] ConditionTests(SqliteCommand cmd, BasicSearchCondition[] arrConditions)
        {
            string[] arrTests = new string[arrConditions.Length];
            for (int i = 0; i < arrConditions.Length; i++)
            {
                cmd.Parameters.AddWithValue("@n" + i, arrConditions[i].ElementName);
                cmd.Parameters.AddWithValue("@v" + i, arrConditions[i].ElementValue);
                arrTests[i] = string.Format(ELEMENT_EXISTS, "e.ElementName = @n" + i + " AND e.ElementValue = @v" + i);
            }
            return arrTests;
        }

        /// <summary>
        /// Joins the tests with AND (bAll) or OR; with no tests, AND holds for every document, OR for none.
        /// </summary>
        private static string Combine(string[] arrTests, bool bAll)
        {
            return string.Join(bAll ? " AND " : " OR ", arrTests.Concat(new string[] { bAll ? "1" : "0" }));
        }

        /// <summary>
        /// The documents for which szCondition holds, narrowed by a non-empty szExtrasCondition.
        /// </summary>
        private static short FindDocs(SqliteCommand cmd, string szCondition, string szExtrasCondition, out MedDocInfo[] lstDocInfo)
        {
            cmd.CommandText = "SELECT DocID, DocTitle, PatientID, VisitID, VisitType, VisitTime, DocTypeID FROM documents"
                + " WHERE (" + szCondition + ")";
            if (!AppMisc.IsEmptyString(szExtrasCondition))
            {
                cmd.CommandText += " AND (" + szExtrasCondition + ")";
            }
            List<MedDocInfo> lstFound = new List<MedDocInfo>();
            lock (m_Connection)
            {
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        lstFound.Add(new MedDocInfo
                        {
                            DocID = reader.GetString(0),
                            DocTitle = reader.GetString(1),
                            PatientID = reader.GetString(2),
                            VisitID = reader.GetString(3),
                            VisitType = reader.GetString(4),
                            VisitTime = DateTime.ParseExact(reader.GetString(5), TIME_FORMAT, CultureInfo.InvariantCulture),
                            DocTypeID = reader.GetString(6)
                        });
                    }
                }
            }
            return Found(lstFound, out lstDocInfo);
        }

        /// <summary>
        /// ES_SUCCESS with the array, or ES_NODATAAVAILABLE and no array when nothing was found.
        /// </summary>
        private static short Found<T>(List<T> lstFound, out T[] arrFound)
        {
            arrFound = lstFound.Count > 0 ? lstFound.ToArray() : null;
            return (short)(lstFound.Count > 0 ? ErrStatus.ES_SUCCESS : ErrStatus.ES_NODATAAVAILABLE);
        }
    }
}
