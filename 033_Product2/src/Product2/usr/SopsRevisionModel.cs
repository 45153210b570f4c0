namespace Product2.usr
{
    /// <summary>
    /// The SOPS revision model
    /// </summary>
    partial class SopsRevisionModel : UserFramework2.PPI.ModelBase
    {
        /// <summary>
        /// Only stores the path; a null or empty value is kept as given.
        /// </summary>
        public void SetSopsNavigationPath(string navPath)
        {
            this.navPath = navPath;
        }
    }
}
