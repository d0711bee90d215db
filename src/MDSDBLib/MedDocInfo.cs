using System;
using System.Collections.Generic;

namespace MDSDBLib
{
    /// <summary>
    /// One document found by a search; its patient, visit and type fields name it for GetElementValue.
    /// </summary>
    public class MedDocInfo : DbTypeBase
    {
        public string DocID { get; set; }
        public string DocTitle { get; set; }
        public string PatientID { get; set; }
        public string VisitID { get; set; }
        public string VisitType { get; set; }
        public DateTime VisitTime { get; set; }
        public string DocTypeID { get; set; }
    }

    public class MedDocList : List<MedDocInfo>
    {
    }
}
