/*
 * Turns "&lt;" and "&gt;" back into angle brackets; null returns null.
 */
namespace EldeTro
{
    public class SpecialXmlCharsReplacer : ISpecialXmlCharsReplacer
    {
        public string Replace(string xml)
        {
            return xml?.Replace("&lt;", "<").Replace("&gt;", ">");
        }
    }
}
