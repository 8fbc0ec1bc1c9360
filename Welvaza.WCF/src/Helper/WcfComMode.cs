/*
 * The three modes of WcfComHandler, which starts at Offline.
 */
namespace Welvaza.WCF.Helper
{
    /// <summary>
    ///   Kommunikationsmodus
    /// </summary>
    public enum WcfComMode
    {
        Offline,
        Service,
        Client
    }
}
