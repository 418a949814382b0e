/*
 * Plain data classes made only of auto-properties and, for some, a constructor that fills each
 * collection-typed reference property with an empty HashSet, so that a new object can take entries
 * at once without a null check. Related objects are held in pairs: a scalar id such as
 * FaturaHar.CariId sits beside a reference such as FaturaHar.Cari, and the class on the other end
 * keeps a collection of the referencing type, such as Cari.FaturaHar. No code here keeps those
 * pairs in step: assigning an id, a reference or a collection entry leaves every other side
 * unchanged, so whatever fills these objects must set each side it relies on. No member validates
 * ranges, formats or the order of dates and times; the types alone set the limits.
 */
namespace ModelsModule.Entity
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Holds collections of Ogrenci and KurumBilgisi, and KurumBilgisi in turn holds a collection
    /// of DonemYili, so the two classes refer to each other from both sides and adding an entry to
    /// one collection does not add it to the other.
    /// </summary>
    public class DonemYili
    {
        /// <summary>
        /// Both collections start empty rather than null. HashSet compares entries by reference
        /// here, because none of these classes overrides Equals or GetHashCode: adding one instance
        /// twice keeps a single entry, while two separate instances with the same ID are both kept.
        /// </summary>
        public DonemYili()
        {
            this.Ogrenci = new HashSet<Ogrenci>();
            this.KurumBilgisi = new HashSet<KurumBilgisi>();
        }

        public int ID { get; set; }
        public string DonemYil { get; set; }
        /// <summary>
        /// Nullable&lt;bool&gt; has three states, so a test needs IsActive == true or
        /// GetValueOrDefault(), and both treat null as false.
        /// </summary>
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsView { get; set; }
        public Nullable<System.DateTime> CreateDate { get; set; }
        /// <summary>
        /// A non-nullable System.Guid that the constructor does not assign, so a new instance keeps
        /// the type's default until a caller sets it.
        /// </summary>
        public System.Guid Guid { get; set; }
        public bool Aktarildi { get; set; }

        public virtual ICollection<Ogrenci> Ogrenci { get; set; }
        public virtual ICollection<KurumBilgisi> KurumBilgisi { get; set; }
    }

    /// <summary>
    /// Refers to Cari and Kasa by reference; Cari.FaturaHar and Kasa.FaturaHar hold the reverse
    /// direction of those references.
    /// </summary>
    public class FaturaHar
    {
        public int Id { get; set; }
        /// <summary>
        /// CariId and the Cari reference are separate members: setting one does not set the other,
        /// and CariId may be null whether or not a Cari is assigned.
        /// </summary>
        public Nullable<int> CariId { get; set; }
        public string FaturaNo { get; set; }
        public System.DateTime FaturaTarihi { get; set; }
        /// <summary>
        /// Toplam, Kdv, Iskonto and GenelToplam are stored independently. No member here computes
        /// GenelToplam from the other three, so a change to one leaves the others as they were. All
        /// four are non-nullable decimals that read 0 when unset.
        /// </summary>
        public decimal Toplam { get; set; }
        public decimal Kdv { get; set; }
        public decimal Iskonto { get; set; }
        public decimal GenelToplam { get; set; }
        public string Aciklama { get; set; }
        public string IslemTip { get; set; }
        /// <summary>
        /// OdendiMi is a plain bool, while OdemeTarihi and OdenenKasaId are nullable. Nothing ties
        /// them together, so a row can have OdendiMi true with both still null.
        /// </summary>
        public bool OdendiMi { get; set; }
        public Nullable<System.DateTime> OdemeTarihi { get; set; }
        public Nullable<int> OdenenKasaId { get; set; }
        public bool AktarildiMi { get; set; }
        public System.Guid Guid { get; set; }
        /// <summary>
        /// SaveDate and EditDate are non-nullable DateTime values, so an unset one equals
        /// DateTime.MinValue rather than being missing.
        /// </summary>
        public System.DateTime SaveDate { get; set; }
        public System.DateTime EditDate { get; set; }

        public virtual Cari Cari { get; set; }
        public virtual Kasa Kasa { get; set; }
    }

    public class Kasa
    {
        public Kasa()
        {
            // Starts FaturaHar empty so that FaturaHar.Add works on a freshly constructed Kasa.
            this.FaturaHar = new HashSet<FaturaHar>();
        }

        public int Id { get; set; }
        public string Tanim { get; set; }
        /// <summary>
        /// HesapNo, SubeNo and Iban are strings, so leading zeros and spaces are kept exactly as
        /// given and no format check happens here.
        /// </summary>
        public string HesapNo { get; set; }
        public string SubeNo { get; set; }
        public string SubeAdi { get; set; }
        public string BankaAdi { get; set; }
        public string Iban { get; set; }
        /// <summary>
        /// AcilisBakiye is a non-nullable decimal, so an unset value reads as 0 and cannot be told
        /// apart from a real zero.
        /// </summary>
        public decimal AcilisBakiye { get; set; }
        public bool AktarildiMi { get; set; }
        public System.Guid Guid { get; set; }
        public System.DateTime SaveDate { get; set; }
        public System.DateTime EditDate { get; set; }
        public string ApiKullaniciAdi { get; set; }
        public string ApiKullaniciSifre { get; set; }

        public virtual ICollection<FaturaHar> FaturaHar { get; set; }
    }

    /// <summary>
    /// ShiftTable.Kisi and TBLOgrenciHar.Kisi point back to this class, but each side of those
    /// links is set on its own.
    /// </summary>
    public class Kisi
    {
        public Kisi()
        {
            this.ShiftTable = new HashSet<ShiftTable>();
            this.TBLOgrenciHar = new HashSet<TBLOgrenciHar>();
        }

        public int ID { get; set; }
        public string KisiAdi { get; set; }
        public string KisiSoyadi { get; set; }
        public string KisiTcKimlikNo { get; set; }
        public Nullable<System.DateTime> KisiKayitTarihi { get; set; }
        public Nullable<bool> KisiAKtif { get; set; }
        public string KisiTelefon { get; set; }
        public string KisiAdres { get; set; }
        public string ParmakIziKod { get; set; }
        public string KisiEmail { get; set; }
        public string KisiFoto { get; set; }
        public bool Aktarildi { get; set; }
        public System.Guid Guid { get; set; }

        public virtual ICollection<ShiftTable> ShiftTable { get; set; }
        public virtual ICollection<TBLOgrenciHar> TBLOgrenciHar { get; set; }
    }

    /// <summary>
    /// Carries Kisi_ID, Ogrenci_ID and Yakinlik_ID as plain nullable ints with no reference
    /// properties to the matching classes, so loading the related objects falls to the caller.
    /// </summary>
    public class KisiOgrenciListesi
    {
        public KisiOgrenciListesi()
        {
            this.KisiOgrenciListesiGrup = new HashSet<KisiOgrenciListesiGrup>();
        }

        public int ID { get; set; }
        public Nullable<int> Kisi_ID { get; set; }
        public Nullable<int> Ogrenci_ID { get; set; }
        public Nullable<int> Yakinlik_ID { get; set; }
        public bool SmsGonder { get; set; }
        public bool Aktarildi { get; set; }
        public System.Guid Guid { get; set; }
        /// <summary>
        /// KartNo is a string with no length or format rule in this class.
        /// </summary>
        public string KartNo { get; set; }
        public bool KartKullaniyor { get; set; }
        public bool GeciciKartMi { get; set; }
        public Nullable<System.DateTime> IslemTarihi { get; set; }
        public Nullable<System.DateTime> GuncellemeTarihi { get; set; }
        public Nullable<System.DateTime> KartKayitTarihi { get; set; }
        /// <summary>
        /// Each bool flag stands beside its own nullable date: BaskiyaGonderildi with
        /// BaskiyaGonderimTarihi, and BaskidanGeldi with BaskidanGelimTarihi. Nothing here keeps a
        /// flag and its date in agreement, so true with a null date is possible.
        /// </summary>
        public bool BaskiyaGonderildi { get; set; }
        public Nullable<System.DateTime> BaskiyaGonderimTarihi { get; set; }
        public bool BaskidanGeldi { get; set; }
        public Nullable<System.DateTime> BaskidanGelimTarihi { get; set; }
        public Nullable<System.DateTime> KartinSonKullanimTarihi { get; set; }
        public string Sifre { get; set; }

        public virtual ICollection<KisiOgrenciListesiGrup> KisiOgrenciListesiGrup { get; set; }
    }

    /// <summary>
    /// Has no ID property. Besides GrupAdi, it carries KisiOgrenciListesiId, a non-nullable int
    /// that reads 0 when unset, next to a KisiOgrenciListesi reference whose reverse is
    /// KisiOgrenciListesi.KisiOgrenciListesiGrup.
    /// </summary>
    public class KisiOgrenciListesiGrup
    {
        public string GrupAdi { get; set; }
        public int KisiOgrenciListesiId { get; set; }

        public virtual KisiOgrenciListesi KisiOgrenciListesi { get; set; }
    }

    public class KisiOgrenciListesiLog
    {
        public int Id { get; set; }
        public int GelenID { get; set; }
        /// <summary>
        /// KartNoEski and KartNoYeni are independent strings, so either one may be null or empty
        /// while the other is set.
        /// </summary>
        public string KartNoEski { get; set; }
        public string KartNoYeni { get; set; }
        public System.DateTime IslemTarihi { get; set; }
    }

    public class Kullanici
    {
        public int ID { get; set; }
        /// <summary>
        /// SaveUser and EditUser are strings here, while Personel and LogTBLTaksitliOdeme type
        /// members of the same names as Nullable&lt;int&gt;, so values cannot move between them
        /// without a conversion.
        /// </summary>
        public string KullaniciAdi { get; set; }
        public string KullaniciSifre { get; set; }
        public string SaveUser { get; set; }
        public Nullable<System.DateTime> SaveDate { get; set; }
        public string EditUser { get; set; }
        public Nullable<System.DateTime> EditDate { get; set; }
        /// <summary>
        /// Sil and Aktif are nullable, so a filter written as Aktif == true skips null rows, while
        /// one written as Aktif != false keeps them.
        /// </summary>
        public Nullable<bool> Sil { get; set; }
        public Nullable<bool> Aktif { get; set; }
    }

    public class KurumBilgisi
    {
        /// <summary>
        /// Starts DonemYili empty; it is the reverse side of DonemYili.KurumBilgisi, and the two
        /// are not synchronised.
        /// </summary>
        public KurumBilgisi()
        {
            this.DonemYili = new HashSet<DonemYili>();
        }

        public int Id { get; set; }
        public string Ad { get; set; }
        public string Il { get; set; }
        public string Ilce { get; set; }
        public string OkulTip { get; set; }
        public string KurumKodu { get; set; }
        public string OkulTel { get; set; }
        public string OkulCepTel { get; set; }
        public string OkulMailAdresi { get; set; }
        public string MudurAd { get; set; }
        public string MudurCepTel { get; set; }
        public string MudurYrdm { get; set; }
        public string MudurYrdmCepTel { get; set; }
        public string MemurAd { get; set; }
        public string MemurCepTel { get; set; }
        public string IlgiliKisiAd { get; set; }
        public string IlgiliKisiCepTel { get; set; }
        /// <summary>
        /// Enlem, Boylam and UzaklikAyari are strings, so any numeric use needs parsing, and that
        /// depends on culture. For example, double.Parse("39.9") under a culture whose decimal
        /// separator is a comma does not yield 39.9, while parsing with
        /// CultureInfo.InvariantCulture does.
        /// </summary>
        public string Enlem { get; set; }
        public string Boylam { get; set; }
        public string UzaklikAyari { get; set; }
        public System.Guid Guid { get; set; }
        public bool Aktarildi { get; set; }
        public string KartTuru { get; set; }

        public virtual ICollection<DonemYili> DonemYili { get; set; }
    }

    /// <summary>
    /// Only plain nullable int ids and no references, so nothing in this class loads the related
    /// rows.
    /// </summary>
    public class LogAnonsEdilenler
    {
        public int ID { get; set; }
        public Nullable<int> Kisi_ID { get; set; }
        public Nullable<int> Ogrenci_ID { get; set; }
        public Nullable<int> Sinif_ID { get; set; }
        public Nullable<int> Yakinlik_ID { get; set; }
        public Nullable<System.DateTime> OkunmaTarihi { get; set; }
        /// <summary>
        /// A string, unlike the System.Guid-typed Guid members elsewhere here. Comparing it with
        /// one needs Guid.Parse or ToString, and plain string equality is case-sensitive, so the
        /// same value written in upper and lower case compares unequal as text.
        /// </summary>
        public string OkunanSinifGuidID { get; set; }
    }

    public class LogIslemDetay
    {
        public int Id { get; set; }
        public System.DateTime IslemTarihi { get; set; }
        public string Icerik { get; set; }
    }

    public class LogSmsGonderim
    {
        public int Id { get; set; }
        /// <summary>
        /// SmsBilgiID and UserID are non-nullable ints with no reference members, so an unset value
        /// reads 0.
        /// </summary>
        public int SmsBilgiID { get; set; }
        public string GonderimDetay { get; set; }
        public string GonderimID { get; set; }
        public int UserID { get; set; }
        public System.DateTime GonderimTarihi { get; set; }
        public string Icerik { get; set; }
    }

    public class LogTBLTaksitliOdeme
    {
        public int ID { get; set; }
        public Nullable<int> CariID { get; set; }
        public Nullable<int> OdemePlaniID { get; set; }
        public int SatirID { get; set; }
        /// <summary>
        /// TaksitSayisi is Nullable&lt;byte&gt;, limited to 0–255, while TBLOdemePlani.TaksitSayisi
        /// is Nullable&lt;int&gt;. An explicit cast of 300 gives 44 in unchecked code (300 − 256)
        /// and throws OverflowException in a checked context.
        /// </summary>
        public Nullable<byte> TaksitSayisi { get; set; }
        public Nullable<decimal> Borc { get; set; }
        public Nullable<decimal> Alacak { get; set; }
        public string MakbuzNo { get; set; }
        public Nullable<System.DateTime> VadeTarihi { get; set; }
        public Nullable<System.DateTime> OdemeTarihi { get; set; }
        public string Aciklama { get; set; }
        public Nullable<int> SaveUser { get; set; }
        public Nullable<System.DateTime> SaveDate { get; set; }
        public Nullable<int> EditUser { get; set; }
        public Nullable<System.DateTime> EditDate { get; set; }
        /// <summary>
        /// MuafTutar is non-nullable and reads 0 when unset, unlike the nullable Borc and Alacak
        /// next to it.
        /// </summary>
        public decimal MuafTutar { get; set; }
        public bool MuafSatir { get; set; }
        /// <summary>
        /// Nullable here, unlike the non-nullable Guid members of most other classes, so HasValue
        /// must be checked before reading Value.
        /// </summary>
        public Nullable<System.Guid> Guid { get; set; }
        public string Islem { get; set; }
    }

    public class Ogrenci
    {
        /// <summary>
        /// Starts TBLOgrenciHar empty; it is the reverse side of TBLOgrenciHar.Ogrenci.
        /// </summary>
        public Ogrenci()
        {
            this.TBLOgrenciHar = new HashSet<TBLOgrenciHar>();
        }

        public int ID { get; set; }
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public string OgrenciTcKimlikNo { get; set; }
        public string OgrenciFoto { get; set; }
        public string OgrenciSes { get; set; }
        public string OzelDurum { get; set; }
        public Nullable<bool> OgrenciCinsiyet { get; set; }
        public Nullable<System.DateTime> OgrenciDogumTarihi { get; set; }
        public Nullable<System.DateTime> OgrenciKayitTarihi { get; set; }
        /// <summary>
        /// Each of DonemYili, OgrenciDurum and Sinif has a matching nullable id
        /// (OgrenciDonemYili_ID, OgrenciDurum_ID, Sinif_ID). The reference and the id are separate
        /// members, and setting one leaves the other unchanged.
        /// </summary>
        public Nullable<int> OgrenciDonemYili_ID { get; set; }
        public Nullable<int> OgrenciDurum_ID { get; set; }
        public Nullable<int> Sinif_ID { get; set; }
        public Nullable<System.DateTime> UpdateDate { get; set; }
        public Nullable<bool> Arsiv { get; set; }
        /// <summary>
        /// OgrenciNo is Nullable&lt;short&gt;, limited to −32768..32767. An int such as 40000 needs
        /// an explicit cast, which wraps to −25536 in unchecked code and throws in a checked
        /// context.
        /// </summary>
        public Nullable<short> OgrenciNo { get; set; }
        public bool MuafOdeme { get; set; }
        public bool Aktarildi { get; set; }
        public System.Guid Guid { get; set; }
        /// <summary>
        /// A nullable enum that has no named members, so HasValue separates absent from set, and a
        /// set value is an unnamed byte-sized number whose ToString gives its digits.
        /// </summary>
        public Nullable<OgrenimSekli> OgrenimSekli { get; set; }
        public string Aciklama { get; set; }

        public virtual DonemYili DonemYili { get; set; }
        public virtual OgrenciDurum OgrenciDurum { get; set; }
        public virtual Sinif Sinif { get; set; }
        public virtual ICollection<TBLOgrenciHar> TBLOgrenciHar { get; set; }
    }

    /// <summary>
    /// Has a Sinif reference to go with SinifId but only a plain OgrenciId with no Ogrenci
    /// reference. Both times are nullable, and no check here keeps BaslangicSaati before
    /// BitisSaati.
    /// </summary>
    public class OgrenciAnonsSaati
    {
        public int Id { get; set; }
        public Nullable<System.TimeSpan> BaslangicSaati { get; set; }
        public Nullable<System.TimeSpan> BitisSaati { get; set; }
        public Nullable<int> SinifId { get; set; }
        public Nullable<int> OgrenciId { get; set; }

        public virtual Sinif Sinif { get; set; }
    }

    /// <summary>
    /// Repeats the first scalar members of Ogrenci with the same names and types, but has no
    /// references, Guid or later members, so copying between the two means copying each member.
    /// </summary>
    public class OgrenciArsiv
    {
        public int ID { get; set; }
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public string OgrenciTcKimlikNo { get; set; }
        public string OgrenciFoto { get; set; }
        public string OgrenciSes { get; set; }
        public string OzelDurum { get; set; }
        public Nullable<bool> OgrenciCinsiyet { get; set; }
        public Nullable<System.DateTime> OgrenciDogumTarihi { get; set; }
        public Nullable<System.DateTime> OgrenciKayitTarihi { get; set; }
        public Nullable<int> OgrenciDonemYili_ID { get; set; }
        public Nullable<int> OgrenciDurum_ID { get; set; }
        public Nullable<int> Sinif_ID { get; set; }
    }

    public class OgrenciDurum
    {
        /// <summary>
        /// Starts Ogrenci empty; it is the reverse side of Ogrenci.OgrenciDurum.
        /// </summary>
        public OgrenciDurum()
        {
            this.Ogrenci = new HashSet<Ogrenci>();
        }

        public int ID { get; set; }
        public string OgrenciDurumu { get; set; }
        public System.Guid Guid { get; set; }
        public bool Aktarildi { get; set; }

        public virtual ICollection<Ogrenci> Ogrenci { get; set; }
    }

    public class OkulAltGrupAdlari
    {
        public int ID { get; set; }
        public string AltGrupAdi { get; set; }
        /// <summary>
        /// UstGrupID is a plain nullable int; no reference property links it to another object.
        /// </summary>
        public Nullable<int> UstGrupID { get; set; }
    }

    public class OkulUstGrupAdlari
    {
        public int ID { get; set; }
        public string UstGrupAdi { get; set; }
    }

    public class OkuyucuCihaz
    {
        public int Id { get; set; }
        public string CihazTanimi { get; set; }
        public string KapiCalismaSekli { get; set; }
        public string CihazModel { get; set; }
        public string CihazId { get; set; }
        public string BaglantiSekli { get; set; }
        /// <summary>
        /// BaglantiPort, Baudrate, BaglantiIpPort and BaglantiTimeOut are strings, so any numeric
        /// use needs parsing. int.Parse throws FormatException on empty or non-digit text, while
        /// int.TryParse returns false instead.
        /// </summary>
        public string BaglantiPort { get; set; }
        public string Baudrate { get; set; }
        public string BaglantiIp { get; set; }
        public string BaglantiIpPort { get; set; }
        public string BaglantiTimeOut { get; set; }
        public System.DateTime KayitTarihi { get; set; }
        public System.DateTime GuncellemeTarihi { get; set; }
        /// <summary>
        /// Aktif and Silinmis are separate bools, so a row can be both, and a filter has to test
        /// each one.
        /// </summary>
        public bool Aktif { get; set; }
        public bool Silinmis { get; set; }
        public bool AnonsAktif { get; set; }
        public bool KapiAcmaAktif { get; set; }
        public bool ZamanKontrolAktif { get; set; }
        /// <summary>
        /// TetikCihazId is a plain nullable int with no reference member.
        /// </summary>
        public Nullable<int> TetikCihazId { get; set; }
        public string GecisYetkiTuru { get; set; }
        public string OkuyucuTipi { get; set; }
        public bool RoleVarMi { get; set; }
        public string BaglantiSifresi { get; set; }
    }

    public class OkuyucuCihazAktifSaatleri
    {
        public int Id { get; set; }
        /// <summary>
        /// HaftaninGunleri is a single string whose format this code does not define; CihazId is
        /// non-nullable and reads 0 when unset.
        /// </summary>
        public string HaftaninGunleri { get; set; }
        public Nullable<System.DateTime> BaslangicTarihSaat { get; set; }
        public Nullable<System.DateTime> BitisTarihSaat { get; set; }
        public int CihazId { get; set; }
    }

    public class Personel
    {
        public int ID { get; set; }
        public string Adi { get; set; }
        public string Soyadi { get; set; }
        public string TCKimlikNo { get; set; }
        public string Telefon { get; set; }
        public string ParmakIziNo { get; set; }
        public Nullable<int> SatajyerOkulAdiID { get; set; }
        public Nullable<int> SinifID { get; set; }
        /// <summary>
        /// IsDelete is nullable, with three states, while IsStaff, IsAdmin and SmsGonder are plain
        /// bools that read false when unset.
        /// </summary>
        public Nullable<bool> IsDelete { get; set; }
        public Nullable<int> SaveUser { get; set; }
        public Nullable<System.DateTime> SaveDate { get; set; }
        public Nullable<int> EditUser { get; set; }
        public Nullable<System.DateTime> EditDate { get; set; }
        public string PersonelTip { get; set; }
        public bool SmsGonder { get; set; }
        public bool Aktarildi { get; set; }
        public bool IsStaff { get; set; }
        public bool IsAdmin { get; set; }
    }

    public class PersonelHar
    {
        public int ID { get; set; }
        /// <summary>
        /// PersonelID is a plain nullable id with no Personel reference, and GirisCikis has three
        /// states, with null separate from false.
        /// </summary>
        public Nullable<int> PersonelID { get; set; }
        public Nullable<bool> GirisCikis { get; set; }
        public Nullable<System.DateTime> Tarih { get; set; }
        /// <summary>
        /// Holds a Nullable&lt;Guid&gt;, not image bytes.
        /// </summary>
        public Nullable<System.Guid> OkutanKisiResim { get; set; }
        public string GecisNo { get; set; }
        public bool Aktarildi { get; set; }
    }

    public class ShiftTable
    {
        public int ID { get; set; }
        /// <summary>
        /// Kisi_ID and Sinif_ID have matching Kisi and Sinif references below, but Ogrenci_ID and
        /// Yakinlik_ID have none.
        /// </summary>
        public Nullable<int> Kisi_ID { get; set; }
        public Nullable<int> Ogrenci_ID { get; set; }
        public Nullable<int> Sinif_ID { get; set; }
        public Nullable<int> Yakinlik_ID { get; set; }
        public Nullable<System.DateTime> Tarih { get; set; }
        public Nullable<bool> GirisCkis { get; set; }
        public Nullable<bool> GeldiGelmedi { get; set; }
        public string Donem { get; set; }
        public string GecisNo { get; set; }
        public string OkuyucuTip { get; set; }
        public Nullable<System.Guid> GelenKisiResimGuid { get; set; }

        public virtual Kisi Kisi { get; set; }
        public virtual Sinif Sinif { get; set; }
    }

    public class Sinif
    {
        /// <summary>
        /// All five collections start empty. Each is the reverse side of a reference in Ogrenci,
        /// ShiftTable, SubeAnonsZamani, TBLOgrenciHar or OgrenciAnonsSaati, and none of them is
        /// updated when that reference is set.
        /// </summary>
        public Sinif()
        {
            this.Ogrenci = new HashSet<Ogrenci>();
            this.ShiftTable = new HashSet<ShiftTable>();
            this.SubeAnonsZamani = new HashSet<SubeAnonsZamani>();
            this.TBLOgrenciHar = new HashSet<TBLOgrenciHar>();
            this.OgrenciAnonsSaati = new HashSet<OgrenciAnonsSaati>();
        }

        public int ID { get; set; }
        public string SinifAdi { get; set; }
        /// <summary>
        /// KontejyanSayisi is Nullable&lt;byte&gt;, so it can hold only 0–255.
        /// </summary>
        public Nullable<byte> KontejyanSayisi { get; set; }
        public System.Guid Guid { get; set; }
        public bool Aktarildi { get; set; }

        public virtual ICollection<Ogrenci> Ogrenci { get; set; }
        public virtual ICollection<ShiftTable> ShiftTable { get; set; }
        public virtual ICollection<SubeAnonsZamani> SubeAnonsZamani { get; set; }
        public virtual ICollection<TBLOgrenciHar> TBLOgrenciHar { get; set; }
        public virtual ICollection<OgrenciAnonsSaati> OgrenciAnonsSaati { get; set; }
    }

    /// <summary>
    /// Has the same scalar members as the start of SiniftaGoster2, but no byte-array members and no
    /// AnonsCevapTablosu collection.
    /// </summary>
    public class SiniftaGoster
    {
        public int ID { get; set; }
        public Nullable<int> Kisi_ID { get; set; }
        public Nullable<int> Ogrenci_ID { get; set; }
        public Nullable<int> Sinif_ID { get; set; }
        public Nullable<int> Yakinlik_ID { get; set; }
        public Nullable<bool> SinifGoster { get; set; }
        public Nullable<bool> LobiGoster { get; set; }
        public Nullable<System.DateTime> Tarih { get; set; }
        public Nullable<System.Guid> GelenKisiResimGuid { get; set; }
    }

    public class SiniftaGoster2
    {
        public SiniftaGoster2()
        {
            this.AnonsCevapTablosu = new HashSet<AnonsCevapTablosu>();
        }

        public int ID { get; set; }
        public Nullable<int> Kisi_ID { get; set; }
        public Nullable<int> Ogrenci_ID { get; set; }
        public Nullable<int> Sinif_ID { get; set; }
        public Nullable<int> Yakinlik_ID { get; set; }
        public Nullable<bool> SinifGoster { get; set; }
        public Nullable<bool> LobiGoster { get; set; }
        public Nullable<System.DateTime> Tarih { get; set; }
        public Nullable<System.Guid> GelenKisiResimGuid { get; set; }
        /// <summary>
        /// The four byte[] members are null until set. Arrays are reference types, so assigning one
        /// shares the array, and a later write through either reference shows in both.
        /// </summary>
        public byte[] OgrenciSes { get; set; }
        public byte[] OgrenciFoto { get; set; }
        public byte[] KisiFoto { get; set; }
        public byte[] GelenKisiFoto { get; set; }

        public virtual ICollection<AnonsCevapTablosu> AnonsCevapTablosu { get; set; }
    }

    public class SmsBilgi
    {
        public int Id { get; set; }
        public string KullaniciAdi { get; set; }
        public string KullaniciSifre { get; set; }
        public string Baslik { get; set; }
        public string Servis { get; set; }
        /// <summary>
        /// Silindi and Aktif are nullable, so == true and != false select different rows whenever a
        /// value is null.
        /// </summary>
        public Nullable<bool> Silindi { get; set; }
        public Nullable<bool> Aktif { get; set; }
        public string SaveUser { get; set; }
        public Nullable<System.DateTime> SaveDate { get; set; }
        public string EditUser { get; set; }
        public Nullable<System.DateTime> EditDate { get; set; }
    }

    public class sp_helpdiagramdefinition_Result
    {
        public Nullable<int> version { get; set; }
        public byte[] definition { get; set; }
    }

    public class sp_helpdiagrams_Result
    {
        public string Database { get; set; }
        public string Name { get; set; }
        public int ID { get; set; }
        public string Owner { get; set; }
        public int OwnerID { get; set; }
    }

    public class SubeAnonsZamani
    {
        public int Id { get; set; }
        public int SinifId { get; set; }
        /// <summary>
        /// Both bounds are non-nullable TimeSpan values, and nothing here checks their order. A
        /// range such as 23:00 to 01:00 is stored as given, with AralikBitis below AralikBaslangic.
        /// </summary>
        public System.TimeSpan AralikBaslangic { get; set; }
        public System.TimeSpan AralikBitis { get; set; }

        public virtual Sinif Sinif { get; set; }
    }

    public class sysdiagrams
    {
        public string name { get; set; }
        public int principal_id { get; set; }
        public int diagram_id { get; set; }
        public Nullable<int> version { get; set; }
        public byte[] definition { get; set; }
    }

    public class TBLAidatHareket
    {
        public int ID { get; set; }
        public Nullable<int> CariID { get; set; }
        public Nullable<int> TanimliAidatID { get; set; }
        public Nullable<decimal> Tutar { get; set; }
        public Nullable<byte> TaksitSayisi { get; set; }
        public Nullable<System.DateTime> VadeTarihi { get; set; }
        /// <summary>
        /// OdendiMi is nullable here, unlike the plain bool of the same name in FaturaHar, so
        /// copying from this class to that one needs GetValueOrDefault() or an explicit null rule.
        /// </summary>
        public Nullable<bool> OdendiMi { get; set; }
        public Nullable<System.DateTime> OdenmeTarihi { get; set; }
        public string MakbuzNo { get; set; }
        public string Aciklama { get; set; }
        public string SaveUser { get; set; }
        public Nullable<System.DateTime> SaveDate { get; set; }
        public string EditUser { get; set; }
        public Nullable<System.DateTime> EditDate { get; set; }
    }

    public class TBLCariHar
    {
        public int ID { get; set; }
        /// <summary>
        /// Borc and Alacak are Nullable&lt;decimal&gt;. With Borc 100 and Alacak null, Borc −
        /// Alacak is null rather than 100, because lifted arithmetic propagates null, while
        /// GetValueOrDefault() treats null as 0 and gives 100.
        /// </summary>
        public Nullable<decimal> Borc { get; set; }
        public Nullable<decimal> Alacak { get; set; }
        public Nullable<int> AidatHarID { get; set; }
        public Nullable<int> CariID { get; set; }
        public string Tip { get; set; }
        public string Aciklama { get; set; }
        public string SaveUser { get; set; }
        public Nullable<System.DateTime> SaveDate { get; set; }
        public string EditUser { get; set; }
        public Nullable<System.DateTime> EditDate { get; set; }
    }

    public class TBLCihazKayitlari
    {
        public int Id { get; set; }
        public string UserID { get; set; }
        public string Name { get; set; }
        public Nullable<int> FingerIndex { get; set; }
        public string tmpData { get; set; }
        public Nullable<int> Privilege { get; set; }
        public string Password { get; set; }
        public Nullable<bool> Ennabled { get; set; }
        public Nullable<int> Flag { get; set; }
        /// <summary>
        /// AktarimTarih is the only non-nullable member besides Id, so it reads DateTime.MinValue
        /// when unset.
        /// </summary>
        public System.DateTime AktarimTarih { get; set; }
    }

    public class TBLCihazlar
    {
        public int Id { get; set; }
        public string Adi { get; set; }
        /// <summary>
        /// CihazID, BaglantiTip and Donem are bytes limited to 0–255, while OkuyucuCihaz keeps its
        /// CihazId as a string, so matching the two needs a conversion.
        /// </summary>
        public byte CihazID { get; set; }
        public byte BaglantiTip { get; set; }
        public string BaglantiComPort { get; set; }
        public string BaglantiIp { get; set; }
        public string BaglantiIpPort { get; set; }
        public string BaglantiBoudRate { get; set; }
        public string BaglantiSifresi { get; set; }
        public bool AktifCihaz { get; set; }
        public bool SilinmisMi { get; set; }
        public bool AktifMi { get; set; }
        public byte Donem { get; set; }
    }

    public class TBLOdemePlani
    {
        public int ID { get; set; }
        public string BorcAdi { get; set; }
        public Nullable<System.DateTime> BaslangicTarihi { get; set; }
        /// <summary>
        /// TaksitTutari is non-nullable but TaksitSayisi is not, so TaksitTutari * TaksitSayisi is
        /// a decimal? that is null when TaksitSayisi is null; with 250 and 4 it is 1000.
        /// </summary>
        public decimal TaksitTutari { get; set; }
        public Nullable<int> TaksitSayisi { get; set; }
        public string SaveUser { get; set; }
        public Nullable<System.DateTime> SaveDate { get; set; }
        public string EditUser { get; set; }
        public Nullable<System.DateTime> EditDate { get; set; }
        public Nullable<int> KasaId { get; set; }
        public bool Aktarildi { get; set; }
    }

    public class TBLOgrenciHar
    {
        /// <summary>
        /// Id is a System.Guid, unlike the int IDs of most classes here, and nothing in this class
        /// assigns it, so a new instance keeps the default until a caller sets one, for example
        /// from Guid.NewGuid().
        /// </summary>
        public System.Guid Id { get; set; }
        public Nullable<int> KisiID { get; set; }
        public Nullable<int> OgrenciID { get; set; }
        public Nullable<int> SinifID { get; set; }
        public Nullable<int> YakinlikID { get; set; }
        public Nullable<System.DateTime> Tarih { get; set; }
        public Nullable<bool> GirisCkis { get; set; }
        public string Donem { get; set; }
        public string GecisNo { get; set; }
        public string OkuyucuTip { get; set; }
        public Nullable<System.Guid> ResimGuidId { get; set; }
        public bool Aktarildi { get; set; }

        /// <summary>
        /// Four references match the nullable ids KisiID, OgrenciID, SinifID and YakinlikID. Each
        /// class on the other end keeps a TBLOgrenciHar collection, but an assignment on one side
        /// does not update the others.
        /// </summary>
        public virtual Kisi Kisi { get; set; }
        public virtual Ogrenci Ogrenci { get; set; }
        public virtual Sinif Sinif { get; set; }
        public virtual Yakinlik Yakinlik { get; set; }
    }

    public class AccessPanelData
    {
        public int ID { get; set; }
    }

    /// <summary>
    /// Answer rows of an announcement shown in class; VwSiniftaGoster_V2 reads the ID as Expr1.
    /// </summary>
    public class AnonsCevapTablosu
    {
        public System.Guid ID { get; set; }
        /// <summary>
        /// SiniftaGosterTabloId is non-nullable, so an unset value is 0 rather than missing.
        /// </summary>
        public int SiniftaGosterTabloId { get; set; }
        public bool MesajIletildiMi { get; set; }
        public bool AnonsEdildiMi { get; set; }
        public System.DateTime IslemZamani { get; set; }
        /// <summary>
        /// ClientId is a byte, so it holds only 0–255.
        /// </summary>
        public byte ClientId { get; set; }

        /// <summary>
        /// Inverse of SiniftaGoster2.AnonsCevapTablosu, keyed by SiniftaGosterTabloId.
        /// </summary>
        public virtual SiniftaGoster2 SiniftaGoster2 { get; set; }
    }

    public class BankaHareketleri
    {
        public int ID { get; set; }
    }

    public class Cari
    {
        public Cari()
        {
            // Starts FaturaHar empty so that a new Cari can take entries without a null check.
            this.FaturaHar = new HashSet<FaturaHar>();
        }

        public int Id { get; set; }

        /// <summary>
        /// Inverse of FaturaHar.Cari, which is keyed by FaturaHar.CariId.
        /// </summary>
        public virtual ICollection<FaturaHar> FaturaHar { get; set; }
    }

    public class Client
    {
        public int ID { get; set; }
    }

    public class ClientDuyuruMesaji
    {
        public int ID { get; set; }
    }

    public class ClientDuyurulari
    {
        public int ID { get; set; }
    }

    public class ClientLog
    {
        public int ID { get; set; }
    }

    public class VW_VeliListesi
    {
        public int ID { get; set; }
    }

    public class VW_VeliListesi2
    {
        public int ID { get; set; }
    }

    public class WVParmakIziOlanKisiler
    {
        public int ID { get; set; }
    }

    public class Yakinlik
    {
        public Yakinlik()
        {
            // Starts TBLOgrenciHar empty; DurumAd is the only scalar besides ID.
            this.TBLOgrenciHar = new HashSet<TBLOgrenciHar>();
        }

        public int ID { get; set; }
        public string DurumAd { get; set; }

        /// <summary>
        /// Inverse of TBLOgrenciHar.Yakinlik, keyed by TBLOgrenciHar.YakinlikID.
        /// </summary>
        public virtual ICollection<TBLOgrenciHar> TBLOgrenciHar { get; set; }
    }

    public class YemekListesi
    {
        public int ID { get; set; }
    }

    /// <summary>
    /// Stored as a byte; the views read the same column as byte?.
    /// </summary>
    public enum OgrenimSekli : byte
    {
    }
}
