/*
 * Checks that Sifrele and SifreCoz are inverse on text with Turkish letters and digits, and that
 * the encrypted form differs from the input.
 */
using Raltevex.Tools;
using Xunit;

namespace Tests.Tools
{
    public class CryptoTests
    {
        [Fact]
        public void SifreleThenSifreCozGivesTheTextBack()
        {
            var crypto = new Crypto();
            const string metin = "Öğrenci Şükrü ıİçÇ 123";
            string sifreli = crypto.Sifrele(metin);
            Assert.NotEqual(metin, sifreli);
            Assert.Equal(metin, crypto.SifreCoz(sifreli));
        }
    }
}
