using System.IO;
using Ixrano.Sdp.ApplicationFramework;

namespace Ixrano.Sdp.ResourceFramework
{
    public static class Factory
    {
        internal static string DataSource;
        internal static string DataSourceRootPath;

        /// <summary>
        /// Opens the data source that the "&lt;prefix&gt;Datasource" setting names, else the one set
        /// at start-up (or the "Datasource" setting), below the data source root path. Returns null
        /// when that file does not exist.
        /// </summary>
        public static IPlcBuilder CreatePlcBuilderFromConfiguration(string prefix)
        {
            Properties config = PropertiesHandler.CurrentSdp3ApplicationConfig;
            string dataSource = config.Setting(prefix + "Datasource");
            if (dataSource.Length == 0)
            {
                dataSource = DataSource ?? config.Setting("Datasource");
            }
            string path = Path.Combine(DataSourceRootPath ?? config.Setting("DataSourceRootPath"), dataSource);
            if (dataSource.Length == 0 || !File.Exists(path))
            {
                return null;
            }
            return new PlcBuilder(path);
        }
    }
}
