/*
 * Declares a way to read the running app's version string.
 */
namespace SyriRex.Interfaces
{
    public interface IVersionHelper
    {
        string GetAppVersion();
    }
}
