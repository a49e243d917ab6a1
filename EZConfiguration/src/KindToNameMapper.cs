/*
 * Translates each configuration kind into the XML element name of its section; unlisted values
 * raise a plain Exception instead of returning null.
 */
namespace EZConfiguration
{
    using System;

    internal class KindToNameMapper
    {
        internal static string GetName(ConfigurationKind kind)
        {
            switch (kind)
            {
                case ConfigurationKind.ML:
                    return "ezMessageLog";

                case ConfigurationKind.ML35:
                    return "ezMessageLog35";

                case ConfigurationKind.WS:
                    return "ezWebservice";

                case ConfigurationKind.VS:
                    return "ezVideoServer";

                case ConfigurationKind.EH:
                    return "ezEventHandler";

                case ConfigurationKind.SH:
                    return "ezScheduler";

                case ConfigurationKind.UPD:
                    return "ezUpdater";

                case ConfigurationKind.REG:
                    return "ezRegistration";

                case ConfigurationKind.SIS:
                    return "ezSis";

                // This is the only name without the "ez" prefix, so GetName(ConfigurationKind.CI)
                // returns "controllerInfo".
                case ConfigurationKind.CI:
                    return "controllerInfo";
            }
            // Every declared member returns earlier, so only out-of-range values reach this line,
            // such as (ConfigurationKind)42.
            throw new Exception("Unsupported configuration kind: " + kind);
        }
    }
}
