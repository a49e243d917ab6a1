/*
 * Takes XML text and returns it with special characters replaced.
 */
namespace EldeTro
{
    public interface ISpecialXmlCharsReplacer
    {
        string Replace(string xml);
    }
}
