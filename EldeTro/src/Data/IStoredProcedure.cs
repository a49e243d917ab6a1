namespace EldeTro.Data
{
    /// <summary>
    /// A stored procedure whose @Result output tells success.
    /// </summary>
    public interface IStoredProcedure
    {
        IDataContext DataContext { get; set; }
        bool Execute();
    }
}
