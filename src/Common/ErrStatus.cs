namespace MedDocSys.Common
{
    /// <summary>
    /// Status codes returned by the service calls, passed around as short.
    /// </summary>
    public enum ErrStatus : short
    {
        ES_SUCCESS = 0,
        ES_FAILED = 1,
        ES_INVALIDARG = 2,
        ES_NODATAAVAILABLE = 3
    }
}
