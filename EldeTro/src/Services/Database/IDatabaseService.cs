namespace EldeTro.Services.Database
{
    /// <summary>
    /// ConnectionString is a template holding @@DATABASENAME@@; Initalize fills in the name.
    /// </summary>
    public interface IDatabaseService
    {
        string ConnectionString { get; set; }
        string SqlCommandText { get; set; }
        void Initalize(string name);
    }
}
