/*
 * Hides a string behind three layers of Base64: Sifrele encodes the text, appends the encoded
 * fixed key and encodes the result again, and SifreCoz reverses this. Both methods build the same
 * encoded key, so text can only be read back by code using the same key string.
 */
using System;
using System.Text;

namespace Raltevex.Tools
{
    public class Crypto
    {
        public string Sifrele(string sifrelenecekMetin)
        {
            // The first layer only makes the text Base64, so the key marker added next cannot be
            // confused with raw input characters.
            string sifrelenmisMetin = Base64Encode(sifrelenecekMetin); //1.sifreleme

            string anahtar = Base64Encode("CRYPTO_KEY_PLACEHOLDER"); //2.sifreleme
            string anahtarliSifreMetni = Base64Encode(sifrelenmisMetin + anahtar);
            return anahtarliSifreMetni;
        }

        /// <summary>
        /// Reverses Sifrele: decodes the outer layer, removes the encoded key, then decodes what is
        /// left. Input that is not valid Base64 makes Convert.FromBase64String throw a
        /// FormatException.
        /// </summary>
        public string SifreCoz(string sifreliMetin)
        {
            string sifreliMetinIcindenAnahtarlaCikar = Base64Decode(sifreliMetin);
            string anahtarliMetniCoz = Base64Encode("CRYPTO_KEY_PLACEHOLDER");
            // Replace removes every occurrence of the encoded key, not just the trailing one that
            // Sifrele appended.
            string sifresizMetin = Base64Decode(sifreliMetinIcindenAnahtarlaCikar.Replace(anahtarliMetniCoz, ""));
            return sifresizMetin;
        }

        private string Base64Encode(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }
        private string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }
    }
}
