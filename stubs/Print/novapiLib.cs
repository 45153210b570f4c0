// Stand-in for the novaPDF SDK v7 COM API (Interop.novapiLib: NovaPdfOptions), a commercial PDF printer
// driver that exists only on Windows. It keeps named profiles with their options and the active profile.
// Application licensing always refuses.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Interop.novapiLib
{
    public interface INovaPdfOptions
    {
        void Initialize(string pPrinterName, string pRegisteredName, string pRegistrationKey, string pApplicationName);
        void StartUpdateProfiles();
        void EndUpdateProfiles();
        void GetActiveProfile(out string pProfileName, out int pbPublicProfile);
        void SetActiveProfile(string pProfileName, int bPublicProfile);
        void SetActiveProfile2(string pProfileName, int bPublicProfile);
        void CopyProfile(string pOldProfileName, string pNewProfileName, int bPublicProfile);
        void DeleteProfile(string pProfileName, int bPublicProfile);
        void SetOptionLong2(string pOptionName, int nValue, string pProfileName, int bPublicProfile);
        void SetOptionString2(string pOptionName, string pValue, string pProfileName, int bPublicProfile);
        void SetOptionEncString2(string pOptionName, string pValue, string pProfileName, int bPublicProfile);
        void LicenseApplication(string pApplicationName);
    }

    public class NovaPdfOptionsClass : NovaPdfOptions
    {
        private const int NV_PROFILE_NOT_FOUND = unchecked((int)0xD5DA0005);
        private const int E_ACCESSDENIED = unchecked((int)0x80070005);
        private const string DefaultProfile = "Default Profile";

        /// <summary>
        /// Profiles are kept by name alone, and bPublicProfile never picks the entry that a call
        /// reads, writes, copies or deletes. A public and a private profile with the same name are
        /// therefore one entry in this stub, whereas novaPDF keeps public and private profiles
        /// apart.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, object>> _profiles = new Dictionary<string, Dictionary<string, object>>();
        private string _printerName;
        private string _activeProfile;
        private int _activeIsPublic;

        public void Initialize(string pPrinterName, string pRegisteredName, string pRegistrationKey, string pApplicationName)
        {
            _printerName = pPrinterName;
            if (!_profiles.ContainsKey(DefaultProfile))
            {
                _profiles[DefaultProfile] = new Dictionary<string, object>();
            }
            _activeProfile = DefaultProfile;
        }

        public void StartUpdateProfiles()
        {
            CheckInitialized();
        }

        public void EndUpdateProfiles()
        {
            CheckInitialized();
        }

        public void GetActiveProfile(out string pProfileName, out int pbPublicProfile)
        {
            CheckInitialized();
            pProfileName = _activeProfile;
            pbPublicProfile = _activeIsPublic;
        }

        public void SetActiveProfile(string pProfileName, int bPublicProfile)
        {
            Profile(pProfileName);
            _activeProfile = pProfileName;
            _activeIsPublic = bPublicProfile;
        }

        public void SetActiveProfile2(string pProfileName, int bPublicProfile)
        {
            SetActiveProfile(pProfileName, bPublicProfile);
        }

        public void CopyProfile(string pOldProfileName, string pNewProfileName, int bPublicProfile)
        {
            if (_profiles.ContainsKey(pNewProfileName))
            {
                throw new COMException("Profile exists: " + pNewProfileName, E_ACCESSDENIED);
            }
            _profiles[pNewProfileName] = new Dictionary<string, object>(Profile(pOldProfileName));
        }

        public void DeleteProfile(string pProfileName, int bPublicProfile)
        {
            Profile(pProfileName);
            _profiles.Remove(pProfileName);
        }

        public void SetOptionLong2(string pOptionName, int nValue, string pProfileName, int bPublicProfile)
        {
            Profile(pProfileName)[pOptionName] = nValue;
        }

        public void SetOptionString2(string pOptionName, string pValue, string pProfileName, int bPublicProfile)
        {
            Profile(pProfileName)[pOptionName] = pValue;
        }

        public void SetOptionEncString2(string pOptionName, string pValue, string pProfileName, int bPublicProfile)
        {
            Profile(pProfileName)[pOptionName] = pValue;
        }

        public void LicenseApplication(string pApplicationName)
        {
            throw new COMException("Application not licensed: " + pApplicationName, E_ACCESSDENIED);
        }

        private Dictionary<string, object> Profile(string name)
        {
            CheckInitialized();
            Dictionary<string, object> profile;
            if (name == null || !_profiles.TryGetValue(name, out profile))
            {
                throw new COMException("Profile not found: " + name, NV_PROFILE_NOT_FOUND);
            }
            return profile;
        }

        private void CheckInitialized()
        {
            if (_printerName == null)
            {
                throw new COMException("Printer not initialized", E_ACCESSDENIED);
            }
        }
    }

    [CoClass(typeof(NovaPdfOptionsClass))]
    [ComImport]
    [Guid("0A5D3C8F-7B2E-4A39-9F4B-3C1E2D5A6B70")]
    public interface NovaPdfOptions : INovaPdfOptions
    {
    }
}
