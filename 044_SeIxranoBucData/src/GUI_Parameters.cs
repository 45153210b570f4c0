using System;
#if !EXPORT && !N_21
#endif

namespace Se.Ixrano.Buc.Data
{
    public class GUI_Parameters
    {
        #region Paths and URL
        public static string configPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\scop\\config.xml";
        public static string defaultValuePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\scop\\DefaultVehicle.xml";

        public static string SCOPHomepageOnSail = "https://portal.example/scop/";
        public static string ELearningBus = "http://elearning.example/scop/bus/index.html";
        public static string ELearningTruck = "http://elearning.example/scop/truck/index.html";
        public static string PIHRecommendations = "http://recommendations.example/pih/default.aspx?appid=SECTION&id=12958&SectionCallTruck=yes";

        public static string PasswordShowExtraFunctions = "<password-extra-functions>";
        public static string PasswordForDeveloper = "<password-developer>";
        public static string passwordForStars = "<password-stars>";
        public static string VehicleFromLastShutDownSTARS = "VehicleFromLastShutDownSTARS";
        public static string VehicleFromLastShutDownSCOP = "VehicleFromLastShutDownSCOP";

        #endregion
    }
}
