/*
 * Contracts for named modules and for resolvers that turn any arguments into a string.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Modules
{
    public interface ICCSModule
    {
        string Name { get; }
    }

    public interface IResolver
    {
        string Name { get; }
        string Resolve(params object[] args);
    }
}
