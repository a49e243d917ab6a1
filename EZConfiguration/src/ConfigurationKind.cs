/*
 * Enumerates configuration sections, each mapped to an XML element name.
 */
namespace EZConfiguration
{
    public enum ConfigurationKind
    {
        ML,
        ML35,
        CI,
        WS,
        VS,
        EH,
        SH,
        UPD,
        REG,
        SIS
    }
}
