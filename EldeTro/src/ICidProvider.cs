namespace EldeTro
{
    /// <summary>
    /// Gives the configuration ID (CID).
    /// </summary>
    public interface ICidProvider
    {
        string Obtain();
    }
}
