/*
 * Sets the static name and root path that Factory.CreatePlcBuilderFromConfiguration prefers; a
 * value left null falls back to the configuration setting.
 */
namespace ResourceFrameworkWrapper
{
    /// <summary>
    /// Start-up settings of the resource framework (042 App.ConfigureDataSource).
    /// </summary>
    public static class FactoryWrapper
    {
        public static void SetDataSource(string dataSource)
        {
            Ixrano.Sdp.ResourceFramework.Factory.DataSource = dataSource;
        }

        public static void SetDataSourceRootPath(string dataSourceRootPath)
        {
            Ixrano.Sdp.ResourceFramework.Factory.DataSourceRootPath = dataSourceRootPath;
        }
    }
}
