/*
 * Maps IP header protocol numbers to names, with -1 for any other value.
 */
namespace EZEventHandler.Watchers.Headers
{
    public enum Protocol
    {
        TCP = 6,

        UDP = 17,

        Unknown = -1
    }
}
