/*
 * Loads a new GlobalConfiguration on every call and returns its Id.
 */
using EZConfiguration;

namespace EldeTro
{
    public class DefaultCidProvider : ICidProvider
    {
        public string Obtain()
        {
            var cfg = new GlobalConfiguration();
            cfg.Load();
            return cfg.Id;
        }
    }
}
