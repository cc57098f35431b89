namespace FenreVan.Runtime
{
    /// <summary>
    /// State of the connection with the CATI server or the CCA, as CatiConnection reports it.
    /// </summary>
    public enum ConnectionState
    {
        NotConnected,
        Connected
    }
}
