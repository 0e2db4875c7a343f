/*
 * Lists the five environments the app can run under, including data import.
 */
namespace SyriRex.Enums
{
    public enum AppEnvironment
    {
        Debug,

        Qa,

        Uat,

        Production,

        DataImport
    }
}
