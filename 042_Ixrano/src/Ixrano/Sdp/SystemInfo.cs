/*
 * Gathers memory, OS, language, user, machine and power details once, when the object is
 * constructed, and writes them to the application log as info events. The constructor reads page
 * file and memory figures through WMI queries. It keeps the OS language code in a field and the
 * memory text in a property. It then calls the private writers in a fixed order: language, product
 * and service pack, memory, then environment and power. Power data comes from a nested class that
 * passes itself to the native GetSystemPowerStatus call. Failures are logged or swallowed, not
 * thrown to the caller.
 */
using System;
using System.Globalization;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using Ixrano.Sdp.LogHandler;

namespace Ixrano.Sdp
{
    /// <summary>
    /// Contains information about the system, its OS and software environment.
    /// </summary>
    class SystemInfo
    {
        #region Types

        /// <summary>
        /// Values of the AC line byte that the native power call writes; 255 means the state is not
        /// known.
        /// </summary>
        public enum AcLineStatus : byte
        {
            Offline = 0,
            Online = 1,
            Unknown = 255
        }

        /// <summary>
        /// Bit values of the battery byte from the native call; they can combine, and a combination
        /// such as Charging with High (9) has no named member, so it is logged as its number.
        /// </summary>
        public enum BatteryFlag : byte
        {
            High = 1,
            Low = 2,
            Critical = 4,
            Charging = 8,
            NoSystemBattery = 128,
            Unknown = 255
        }

        #endregion

        #region Members
        /// <summary>
        /// Language code read from the OS WMI row; it stays 0 if no row is read or the query fails
        /// first, and 0 makes the language lookup skip.
        /// </summary>
        private readonly int _osLanguage;
        #endregion

        #region Propreties
        /// <summary>
        /// Page file and memory summary built in the constructor; it stays empty if the queries
        /// throw before it is assigned.
        /// </summary>
        public string MemoryString { get; private set; }
        #endregion

        #region constructors

        public SystemInfo()
        {
            MemoryString = string.Empty; // System.String.Empty

            try
            {
                string memoryString = string.Empty; // System.String.Empty

                ObjectQuery classToQuery = new ObjectQuery("SELECT AllocatedBaseSize FROM Win32_PageFileUsage");
                ManagementObjectSearcher gettingObjectType = new ManagementObjectSearcher(classToQuery);
                // With several page files, each row overwrites the text, so only the last size
                // returned is kept.
                foreach (ManagementObject mo in gettingObjectType.Get())
                {
                    memoryString = $"Memory: Page File size: {mo["AllocatedBaseSize"]} (Mb) ";
                }
                classToQuery = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                gettingObjectType = new ManagementObjectSearcher(classToQuery);
                foreach (ManagementObject mo in gettingObjectType.Get())
                {
                    // Appends to the page file text, so both parts end up in one log line; units
                    // follow the WMI properties, megabytes for the page file and kilobytes here.
                    memoryString += $"Total physical memory: {mo["TotalVisibleMemorySize"]} (kb) Total virtual memory: {mo["TotalVirtualMemorySize"]} (kb) Available vritual memory: {mo["FreeVirtualMemory"]} (kb)";
                    var LanguageObj = mo["OSLanguage"];
                    // Assigning the readonly field is allowed here only because this is the
                    // constructor.
                    _osLanguage = int.Parse(LanguageObj.ToString());
                }
                MemoryString = memoryString;

                Log.WriteInfoLogEvent("Application Info", @"MIROTO:SystemInfo.cs", 0, "MIROTO");

                // This order fixes the log sequence; an exception in any writer jumps to the catch
                // and skips the writers after it.
                WriteToLogOSLanguage();
                WriteToLogOSProductSuite();
                WriteToLogMemory();
                WriteToLogOther();
            }
            catch (Exception)
            {
                // The exception itself is dropped; only this fixed text is logged.
                Log.WriteErrorLogEvent("System information could not be found");
            }
        }

        #endregion

        #region private methods
        private void WriteToLogOSLanguage()
        {
            try
            {
                // A positive value is treated as a Windows locale identifier; for example, 1033
                // gives the English (United States) culture.
                if (_osLanguage > 0)
                {
                    var osLanguage = new CultureInfo(_osLanguage);
                    Log.WriteInfoLogEvent("Locale installed: " + osLanguage.DisplayName);
                }
            }
            catch (Exception)
            {
                Log.WriteErrorLogEvent("Could not find installed OS language");
            }
            finally
            {
                // Runs even if the lookup failed, so the UI culture of the calling thread is
                // always logged.
                Log.WriteInfoLogEvent("Locale MIROTO: " + Thread.CurrentThread.CurrentUICulture.DisplayName);
            }
        }
        private static void WriteToLogOSProductSuite()
        {
            OperatingSystem os = Environment.OSVersion;
            Log.WriteInfoLogEvent("OS: " + os.VersionString + " Version: " + os.Version);

            string productName = string.Empty;               // System.String.Empty
            string servicepackStr = string.Empty;            // System.String.Empty
            string servicepackMajorStr = string.Empty;       // System.String.Empty
            string servicepackMinorStr = string.Empty;       // System.String.Empty

            // This query has no try of its own, so a WMI failure here reaches the constructor's
            // catch.
            ObjectQuery classToQuery = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
            ManagementObjectSearcher gettingObjectType = new ManagementObjectSearcher(classToQuery);
            foreach (ManagementObject mo in gettingObjectType.Get())
            {
                productName = mo["Caption"].ToString();
                servicepackMajorStr = mo["ServicePackMajorVersion"].ToString();
                servicepackMinorStr = mo["ServicePackMinorVersion"].ToString();
                servicepackStr = servicepackMajorStr + "." + servicepackMinorStr;
            }
            // Shows "-" when no row was read or the version is 0.0; for major 2 and minor 0 the
            // text is "2.0".
            if (string.IsNullOrEmpty(servicepackStr) || (servicepackMajorStr.Equals("0") && servicepackMinorStr.Equals("0")))
            {
                servicepackStr = "-";
            }
            Log.WriteInfoLogEvent($"Windows Version: {productName} Service Pack: {servicepackStr}");
        }
        private void WriteToLogMemory()
        {
            if (!string.IsNullOrEmpty(MemoryString))
            {
                Log.WriteInfoLogEvent(MemoryString);
            }
        }

        private static void WriteToLogOther()
        {
            Log.WriteInfoLogEvent("User name: " + Environment.UserName);
            Log.WriteInfoLogEvent("User domain name: " + Environment.UserDomainName);
            Log.WriteInfoLogEvent("Version of CLR: " + Environment.Version);
            Log.WriteInfoLogEvent("Working memory at current time: " + Environment.WorkingSet + " bytes");
            Log.WriteInfoLogEvent("Machine name: " + Environment.MachineName);
            Log.WriteInfoLogEvent("No of processor: " + Environment.ProcessorCount);
            Log.WriteInfoLogEvent("Current direcory: " + Environment.CurrentDirectory);
            // Power status is optional: a failed native call throws inside GetPowerState and is
            // ignored here, so only the power lines are missing.
            try
            {
                var ps = PowerState.GetPowerState();
                ps.Log();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Sequential layout keeps the field order and sizes of the native power status structure:
        /// four bytes followed by two 32-bit lifetimes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class PowerState
        {
            /// <summary>
            /// Private, so instances come only from GetPowerState, already filled by the native
            /// call.
            /// </summary>
            private PowerState()
            {
            }
            public AcLineStatus ACLineStatus;
            public BatteryFlag BatteryFlag;
            public byte BatteryLifePercent;
            public byte Reserved1;
            public int BatteryLifeTime;
            public int BatteryFullLifeTime;
            /// <summary>
            /// Passing the class instance hands the native function a pointer to its fields, which
            /// it fills in place.
            /// </summary>
            [DllImport("Kernel32", EntryPoint = "GetSystemPowerStatus")]
            private static extern bool GetSystemPowerStatusRef(PowerState sps);

            public static PowerState GetPowerState()
            {
                var ps = new PowerState();
                // A false return means the call failed, and the fields are not used.
                if (GetSystemPowerStatusRef(ps))
                    return ps;
                throw new ApplicationException("Unable to get power state");
            }

            public void Log()
            {
                Ixrano.Sdp.LogHandler.Log.WriteInfoLogEvent("AC Line: " + ACLineStatus);
                Ixrano.Sdp.LogHandler.Log.WriteInfoLogEvent("Battery: " + BatteryFlag);
                // Skips the percentage only when the flag is exactly NoSystemBattery.
                if (BatteryFlag != SystemInfo.BatteryFlag.NoSystemBattery)
                    Ixrano.Sdp.LogHandler.Log.WriteInfoLogEvent("Battery life %: " + BatteryLifePercent);
            }
        }
    }
}
