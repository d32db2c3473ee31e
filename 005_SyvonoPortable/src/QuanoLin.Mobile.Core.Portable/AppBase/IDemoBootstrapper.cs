/*
 * Contract with a single parameterless Run entry point.
 */
namespace QuanoLin.Mobile.Core
{
    public interface IDemoBootstrapper
    {
        void Run();
    }
}
