/*
 * Holds process-wide GUI settings as public static fields. These are file paths built from the
 * roaming application-data folder and the application startup folder, web addresses, password
 * strings and two key names. Every field is mutable, so any code can reassign it. The path fields
 * are computed once, when the class is first used.
 */
#region Kopia
namespace Ixrano.Scop.CommonPar
{
    #region

    using System;

    #endregion

    public class GUI_Parameters
	{
    
        public GUI_Parameters()
            
        {
            
        }


		/// <summary>
		/// The folder and the file name are joined with literal backslashes, so the result is a
		/// Windows-style path.
		/// </summary>
		public static string configPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\scop\config.xml";
		public static string defaultValuePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\scop\DefaultVehicle.xml";
		public static string SCOPHomepageOnSail = "https://portal.example/wps/myportal/SCOP/";
		public static string ELearningBus = "http://webapp101.example/c/combat/SCOP/bus/index.html";
		public static string ELearningTruck = "http://webapp101.example/c/combat/SCOP/truck/index.html";
		public static string PIHRecommendations = "http://webtest02.example/p/pih/default.aspx?appid=SECTION&id=12958&SectionCallTruck=yes";
        /// <summary>
        /// StartupPath comes from Windows Forms, so reading any field of this class loads that
        /// assembly.
        /// </summary>
        public static string ManualEnglish = System.Windows.Forms.Application.StartupPath + @"\manual\scopmanu_eng.pdf";
		public static string PasswordShowExtraFunctions = "EXTRA_FUNCTIONS_PASSWORD_PLACEHOLDER";
		public static string PasswordForDeveloper = "DEVELOPER_PASSWORD_PLACEHOLDER";
		public static string passwordForStars = "STARS_PASSWORD_PLACEHOLDER";
		/// <summary>
		/// The stored value matches the field's own name.
		/// </summary>
		public static string VehicleFromLastShutDownSTARS = "VehicleFromLastShutDownSTARS";
		public static string VehicleFromLastShutDownSCOP = "VehicleFromLastShutDownSCOP";
	}
}


#endregion
