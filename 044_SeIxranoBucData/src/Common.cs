using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Se.Ixrano.Buc.Data
{
    /// <summary>
    /// Loads and saves the XML catalogues of this assembly (file name plus ".xml" in
    /// XmlFilesCatalog) and looks up texts in the current language.
    /// </summary>
    public static class Common
    {
        public static string XmlFilesCatalog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XmlFiles") + Path.DirectorySeparatorChar;

        /// <summary>
        /// Catalogue of the current language's texts; without it every text is the English one.
        /// </summary>
        public static string LanguageFilename = "Language";

        private static Dictionary<int, string> _languageTexts;

        public static T Load<T>(string path)
        {
            using (FileStream fs = new FileStream(path + ".xml", FileMode.Open, FileAccess.Read))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(fs);
            }
        }

        public static void SaveToXml(object obj, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path + ".xml"));
            using (FileStream fs = new FileStream(path + ".xml", FileMode.Create, FileAccess.Write))
            {
                new XmlSerializer(obj.GetType()).Serialize(fs, obj);
            }
        }

        public static string LanguageString(int langId, string defaultEng)
        {
            if (_languageTexts == null)
            {
                Dictionary<int, string> texts = new Dictionary<int, string>();
                if (File.Exists(XmlFilesCatalog + LanguageFilename + ".xml"))
                {
                    foreach (LanguageText lt in Load<List<LanguageText>>(XmlFilesCatalog + LanguageFilename))
                        texts[lt.LanguageId] = lt.Text;
                }
                _languageTexts = texts;
            }
            string text;
            return _languageTexts.TryGetValue(langId, out text) ? text : defaultEng;
        }
    }

    [Serializable]
    public class LanguageText
    {
        public int LanguageId;
        public string Text;
    }
}
