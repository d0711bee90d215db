namespace MDSDBLib
{
    /// <summary>
    /// Holds for a document that has an element named ElementName whose value is ElementValue.
    /// </summary>
    public class BasicSearchCondition : DbTypeBase
    {
        public string ElementName { get; set; }
        public string ElementValue { get; set; }
    }

    /// <summary>
    /// Settings of a full-text search: MatchAll, a document must contain every keyword; else any one.
    /// </summary>
    public class FullTextSearchCondition : DbTypeBase
    {
        public bool MatchAll { get; set; }
    }
}
