namespace Product2.usr
{
    /// <summary>
    /// The EL Related FPC model
    /// </summary>
    partial class ElRelatedFpcModel : UserFramework2.PPI.ModelBase
    {
        /// <summary>
        /// Only stores the path; a null or empty value is kept as given.
        /// </summary>
        public void SetElRelatedNavigationPath(string navPath)
        {
            this.navPath = navPath;
        }
    }
}
