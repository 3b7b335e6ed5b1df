/*
 * Holds the application title as a compile-time constant.
 */
namespace AbmTransactionProcessor.Config
{
    public static class AppInfo
    {
        public const string Title = "ASP-ABM Remote Transaction Processor";
    }
}
