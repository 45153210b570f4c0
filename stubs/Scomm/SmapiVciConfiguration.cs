// Stand-in for the native SCOMM library (the configuration a VCI keeps as KVASER XML, and the WEP/WPA key generation of its driver), not the product's code.
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace ScommNative
{
    public static class VciConfiguration
    {
        public const int WrongPassword = -536870726;
        public const int NotLocallyConnected = -536870720;
        public const int WritingInvalid = -536870723;

        private class Stored { public string Xml; }
        /// <summary>
        /// The configurations live only in this process's memory, tied weakly to each Vci object.
        /// Nothing reaches a device, and a stored XML is gone once its Vci is collected or the
        /// process ends.
        /// </summary>
        private static readonly ConditionalWeakTable<Vci, Stored> _stored = new ConditionalWeakTable<Vci, Stored>();

        /// <summary>A VCI of the maker with current firmware carries a configuration.</summary>
        public static bool IsAvailable(Hardware hardware)
        {
            Vci vci = hardware.Current;
            return vci != null && vci.IsIxranoVci && vci.FirmwareUpdated;
        }

        /// <summary>Answers the stored XML; Result.Missing when the VCI holds none.</summary>
        public static int Read(Hardware hardware, string password, out string xml)
        {
            xml = null;
            Vci vci;
            int result = Open(hardware, password, out vci);
            if (result != Result.Ok)
                return result;
            xml = _stored.GetOrCreateValue(vci).Xml;
            if (xml == null)
                return Fail(hardware, Result.Missing, "The VCI holds no configuration", ErrorGroup.Vci2);
            return Ok(hardware);
        }

        public static int Write(Hardware hardware, string password, string xml)
        {
            Vci vci;
            int result = Open(hardware, password, out vci);
            if (result != Result.Ok)
                return result;
            string name;
            try
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(xml);
                name = Attribute(document, "KVASER/NETWORK", "device_name");
            }
            catch (XmlException e)
            {
                return Fail(hardware, WritingInvalid, e.Message, ErrorGroup.Vci2);
            }
            _stored.GetOrCreateValue(vci).Xml = xml;
            if (!string.IsNullOrEmpty(name))
                vci.ConfiguredName = name;
            return Ok(hardware);
        }

        public static int Erase(Hardware hardware)
        {
            Vci vci;
            int result = Open(hardware, null, out vci);
            if (result != Result.Ok)
                return result;
            _stored.GetOrCreateValue(vci).Xml = null;
            return Ok(hardware);
        }

        /// <summary>Configuration goes over USB only; a protected configuration asks for its password.</summary>
        private static int Open(Hardware hardware, string password, out Vci vci)
        {
            vci = hardware.Current;
            if (vci == null)
                return Fail(hardware, Result.NoDeviceConnected, "No VCI connected", ErrorGroup.Vci2);
            if (!hardware.UsbVcis.Contains(vci))
                return Fail(hardware, NotLocallyConnected, "The VCI is not connected by USB", ErrorGroup.Vci2);
            string xml = _stored.GetOrCreateValue(vci).Xml;
            if (password == null || xml == null)
                return Ok(hardware);
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            if (Attribute(document, "KVASER/CONFIG_PROTECTION", "protected") == "YES"
                && Attribute(document, "KVASER/CONFIG_PROTECTION", "password") != password)
                return Fail(hardware, WrongPassword, "Wrong configuration password", ErrorGroup.Vci2);
            return Ok(hardware);
        }

        private static string Attribute(XmlDocument document, string path, string name)
        {
            XmlElement element = document.SelectSingleNode(path) as XmlElement;
            return element == null || !element.HasAttribute(name) ? null : element.GetAttribute(name);
        }

        /// <summary>Four 40-bit keys from the passphrase by the common generator (a 32-bit seed run
        /// through the linear congruential generator), and a 104-bit key from MD5 over the
        /// passphrase repeated to 64 bytes.</summary>
        public static void GenerateWepKeys(string passphrase, out string[] keys64, out string key128)
        {
            byte[] text = Encoding.ASCII.GetBytes(passphrase ?? string.Empty);
            byte[] seed = new byte[4];
            for (int i = 0; i < text.Length; i++)
                seed[i % 4] ^= text[i];
            uint x = (uint)(seed[0] | seed[1] << 8 | seed[2] << 16 | seed[3] << 24);
            keys64 = new string[4];
            for (int k = 0; k < 4; k++)
            {
                StringBuilder key = new StringBuilder();
                for (int j = 0; j < 5; j++)
                {
                    x = x * 0x343fd + 0x269ec3;
                    key.Append(((x >> 16) & 0xff).ToString("X2"));
                }
                keys64[k] = key.ToString();
            }
            byte[] repeated = new byte[64];
            for (int i = 0; text.Length > 0 && i < 64; i++)
                repeated[i] = text[i % text.Length];
            using (MD5 md5 = MD5.Create())
                key128 = Hex(md5.ComputeHash(repeated), 13);
        }

        /// <summary>The WPA pre-shared key: PBKDF2-SHA1 over passphrase and SSID, 4096 rounds, 256 bits.</summary>
        public static string GenerateWpaKey(string passphrase, string ssid)
        {
            byte[] salt = Encoding.ASCII.GetBytes(ssid ?? string.Empty);
            byte[] key = new byte[40];
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.ASCII.GetBytes(passphrase ?? string.Empty)))
                for (int block = 1; block <= 2; block++)
                {
                    byte[] u = new byte[salt.Length + 4];
                    Buffer.BlockCopy(salt, 0, u, 0, salt.Length);
                    u[u.Length - 1] = (byte)block;
                    for (int round = 0; round < 4096; round++)
                    {
                        u = hmac.ComputeHash(u);
                        for (int i = 0; i < 20; i++)
                            key[(block - 1) * 20 + i] ^= u[i];
                    }
                }
            return Hex(key, 32);
        }

        private static string Hex(byte[] data, int count)
        {
            StringBuilder hex = new StringBuilder();
            for (int i = 0; i < count; i++)
                hex.Append(data[i].ToString("X2"));
            return hex.ToString();
        }

        private static int Ok(Hardware hardware)
        {
            hardware.LastError = ErrorInfo.None;
            return Result.Ok;
        }

        private static int Fail(Hardware hardware, int code, string what, ErrorGroup group)
        {
            hardware.LastError = new ErrorInfo(code, what, group, ErrorAction.NoAction);
            return code;
        }
    }
}
