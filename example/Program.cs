/*
 * Makes one call to each CXDBService operation and prints what came back: a single element lookup,
 * a full-text search, the one-condition, all-conditions and boolean-expression element searches,
 * and a raw SQL query. For each call it prints the returned ErrStatus code as a number, followed
 * by the value, the documents or the rows.
 */
using System;
using System.Collections.Generic;
using MDSDBLib;
using MDWSAccess;

namespace MDWSAccess.Example
{
    /// <summary>
    /// Calls every method of CXDBService against the service at the default RootUrl and prints what came back.
    /// </summary>
    class Program
    {
        static void Main()
        {
            CXDBService service = new CXDBService();
            Console.WriteLine("RootUrl: " + service.RootUrl);

            string szValue = null;
            // The patient, visit, visit time and document type together select one document.
            // szValue is still null if the call does not fill it, and a null argument prints as
            // empty text.
            short iRet = service.GetElementValue("P001", "V1", "IP", new DateTime(2026, 3, 2, 9, 30, 0), "ADM", "Diagnosis", ref szValue);
            Console.WriteLine("GetElementValue: {0} Diagnosis={1}", iRet, szValue);

            MedDocList lstDocs = null;
            iRet = service.GetFullTextSearchDoc(new List<string> { "Penicillin", "fever" }, null,
                new FullTextSearchCondition { MatchAll = true }, ref lstDocs);
            Print("GetFullTextSearchDoc", iRet, lstDocs);

            BasicSearchCondition pneumonia = new BasicSearchCondition { ElementName = "Diagnosis", ElementValue = "Pneumonia" };
            BasicSearchCondition penicillin = new BasicSearchCondition { ElementName = "Allergy", ElementValue = "Penicillin" };
            List<MedDocInfo> lstFound = null;
            iRet = service.GetBasicElementSearchDoc(pneumonia, null, ref lstFound);
            Print("GetBasicElementSearchDoc (one condition)", iRet, lstFound);

            List<BasicSearchCondition> lstConditions = new List<BasicSearchCondition> { pneumonia, penicillin };
            // A search that finds nothing leaves the ref list as it was, so resetting the list
            // here stops the previous call's results from printing again.
            lstFound = null;
            iRet = service.GetBasicElementSearchDoc(lstConditions, null, ref lstFound);
            Print("GetBasicElementSearchDoc (all conditions)", iRet, lstFound);

            lstFound = null;
            // {0} and {1} index into lstConditions. This call asks for documents with a Penicillin
            // allergy whose diagnosis is not Pneumonia.
            iRet = service.GetBasicElementSearchDoc("{1} AND NOT {0}", lstConditions, null, ref lstFound);
            Print("GetBasicElementSearchDoc (\"{1} AND NOT {0}\")", iRet, lstFound);

            string[] arrRows = null;
            iRet = service.ExecuteBindQuery("SELECT PatientID, COUNT(*) FROM documents GROUP BY PatientID", ref arrRows);
            Console.WriteLine("ExecuteBindQuery: {0}", iRet);
            // arrRows is null when the query returned no rows or failed. The ?? guard lets the
            // loop run zero times instead of throwing.
            foreach (string szRow in arrRows ?? new string[0])
            {
                Console.WriteLine("  " + szRow);
            }
        }

        /// <summary>
        /// A null list, as left by a failed or empty search, prints only the status line.
        /// </summary>
        static void Print(string szJob, short iRet, List<MedDocInfo> lstDocs)
        {
            Console.WriteLine("{0}: {1}", szJob, iRet);
            foreach (MedDocInfo doc in lstDocs ?? new List<MedDocInfo>())
            {
                Console.WriteLine("  {0} {1}", doc.DocID, doc.DocTitle);
            }
        }
    }
}
