/*
 * Constant folder names for system files and plugins.
 */
namespace Mac
{
    public static class DefineNames
    {
        public const string SystemFolderName = "Sys";
        public const string PluginFolderName = "plugins";
    }
}
