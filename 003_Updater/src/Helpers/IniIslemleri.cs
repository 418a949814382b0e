using System;
using System.IO;

namespace Updater.Helpers
{
    /// <summary>
    /// Reads values from an ini file: [section] headers and key=value lines.
    /// </summary>
    public class IniIslemleri
    {
        private readonly string _dosyaYolu;

        public IniIslemleri(string dosyaYolu)
        {
            _dosyaYolu = dosyaYolu;
        }

        /// <summary>
        /// Returns the value of key in section, or an empty string when the file, section or key is missing.
        /// </summary>
        public string oku(string bolum, string anahtar)
        {
            if (!File.Exists(_dosyaYolu))
                return string.Empty;

            bool bolumde = false;
            foreach (string satir in File.ReadAllLines(_dosyaYolu))
            {
                string s = satir.Trim();
                if (s.StartsWith("[") && s.EndsWith("]"))
                {
                    bolumde = string.Equals(s.Substring(1, s.Length - 2).Trim(), bolum, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                int esittir = s.IndexOf('=');
                if (bolumde && esittir > 0 && string.Equals(s.Substring(0, esittir).Trim(), anahtar, StringComparison.OrdinalIgnoreCase))
                    return s.Substring(esittir + 1).Trim();
            }
            return string.Empty;
        }
    }
}
