namespace MDSDBLib
{
    /// <summary>
    /// Base of the MDSDBLib types that travel in service requests and responses.
    /// </summary>
    public class DbTypeBase
    {
    }
}
