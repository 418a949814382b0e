/*
 * Declares plain data classes made only of public auto-implemented properties, with no
 * constructors, methods or validation. Each instance starts with every property at its default:
 * null for strings, arrays and nullable types, and zero or false otherwise. Nothing is shared
 * between instances, and no call order is needed. Several classes repeat the same property names
 * with a different type or nullability, or add and drop a few members, so copying values between
 * them can need a conversion or a null check, as noted on the classes below.
 */
using System;

namespace ModelsModule.Entity
{
    /// <summary>
    /// Every member except Id accepts null, so a new instance has only Id set, to 0. OgrCinsiyet is
    /// a bool? here, while VWOgrenciListesi.OgrenciCinsiyet is a string, so moving a value between
    /// them needs an explicit mapping.
    /// </summary>
    public class TBLOgrenciOnKayit
    {
        public int Id { get; set; }
        public string OgrAd { get; set; }
        public string OgrSoyad { get; set; }
        public string OgrTc { get; set; }
        public bool? OgrCinsiyet { get; set; }
        public DateTime? OgrDogumTarih { get; set; }
        public string OgrOzelDurum { get; set; }
        public string AnneAdSoyad { get; set; }
        public string AnneTel { get; set; }
        public string BabaAdSoyad { get; set; }
        public string Babatel { get; set; }
        /// <summary>
        /// KayitYil is a string rather than a number or date, so this class enforces no range or
        /// format on it.
        /// </summary>
        public string KayitYil { get; set; }
        public DateTime? CreateDate { get; set; }
    }

    public class TBLProgramAyarlari
    {
        public int Id { get; set; }
        /// <summary>
        /// byte limits Tip to 0 through 255. Assigning an int needs an explicit cast, which wraps
        /// in an unchecked context (256 becomes 0) and throws OverflowException in a checked one.
        /// </summary>
        public byte Tip { get; set; }
        public string IslemAdi { get; set; }
        public string IslemDegeri { get; set; }
        public string IslemIcerigi { get; set; }
        public string Modul { get; set; }
        public string Yetki { get; set; }
        public string Aciklama { get; set; }
        /// <summary>
        /// Parent is nullable, so an instance may have no value; nothing here checks that a
        /// non-null value matches another instance's Id.
        /// </summary>
        public int? Parent { get; set; }
    }

    /// <summary>
    /// The money and date members are nullable, but the last three are not: MuafTutar defaults to
    /// 0, and MuafSatir and Aktarildi default to false, so an unset instance reads as 0 and false
    /// rather than unknown.
    /// </summary>
    public class TBLTaksitliOdeme
    {
        public int ID { get; set; }
        public int? CariID { get; set; }
        public int? OdemePlaniID { get; set; }
        /// <summary>
        /// TaksitSayisi is byte?, holding 0 to 255 or null. VWOdemePlaniListesi declares the same
        /// name as int?, so copying from there needs an explicit cast.
        /// </summary>
        public byte? TaksitSayisi { get; set; }
        /// <summary>
        /// Borc and Alacak are decimal?, so arithmetic on them is lifted: Borc - Alacak with 150
        /// and 50 gives 100, but if either is null the result is null. Use ?? 0 or
        /// GetValueOrDefault() where a null should count as zero.
        /// </summary>
        public decimal? Borc { get; set; }
        public decimal? Alacak { get; set; }
        public string MakbuzNo { get; set; }
        public DateTime? VadeTarihi { get; set; }
        public DateTime? OdemeTarihi { get; set; }
        public string Aciklama { get; set; }
        /// <summary>
        /// SaveUser and EditUser are int? here, while VWCariHar declares them as strings, so the
        /// same name does not imply the same type across classes.
        /// </summary>
        public int? SaveUser { get; set; }
        public DateTime? SaveDate { get; set; }
        public int? EditUser { get; set; }
        public DateTime? EditDate { get; set; }
        public decimal MuafTutar { get; set; }
        public bool MuafSatir { get; set; }
        public bool Aktarildi { get; set; }
    }

    /// <summary>
    /// SinifGuidID is held as a string rather than a Guid, so no format is checked when it is set,
    /// and comparing it with a Guid needs a conversion by the caller.
    /// </summary>
    public class TempAnonsEdilenler
    {
        public int Id { get; set; }
        public int? SatirID { get; set; }
        public string SinifGuidID { get; set; }
        public DateTime? Tarih { get; set; }
    }

    public class VWAidatHareketleri
    {
        public string AyIsim { get; set; }
        public int ID { get; set; }
        public int? CariID { get; set; }
        public int? TanimliAidatID { get; set; }
        public string BorcAdi { get; set; }
        public decimal? Tutar { get; set; }
        public byte? TaksitSayisi { get; set; }
        public DateTime? VadeTarihi { get; set; }
        /// <summary>
        /// OdendiMi is bool?, so it has three states; a test written as OdendiMi == true treats
        /// null the same as false.
        /// </summary>
        public bool? OdendiMi { get; set; }
        public string MakbuzNo { get; set; }
        public string Aciklama { get; set; }
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public string OdemeDurumu { get; set; }
        public DateTime? OdenmeTarihi { get; set; }
    }

    public class VWAtamaYapilmamisOgrenciler
    {
        public int ID { get; set; }
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public string OgrenciTcKimlikNo { get; set; }
        /// <summary>
        /// OgrenciCinsiyet is a string here but a bool? in VWKioskGiris, so the two cannot be
        /// assigned to each other directly.
        /// </summary>
        public string OgrenciCinsiyet { get; set; }
        public string OgrenciDurumu { get; set; }
        public string DonemYil { get; set; }
        public string SinifAdi { get; set; }
        public DateTime? OgrenciDogumTarihi { get; set; }
    }

    /// <summary>
    /// This class pairs Borc with a member named Alacak2, not Alacak, so code that matches members
    /// by name must use that exact spelling.
    /// </summary>
    public class VWCariHar
    {
        public int ID { get; set; }
        public decimal? Borc { get; set; }
        public decimal? Alacak2 { get; set; }
        public string Tip { get; set; }
        public string Aciklama { get; set; }
        /// <summary>
        /// SaveUser and EditUser are strings here, unlike the int? members of the same names in
        /// TBLTaksitliOdeme.
        /// </summary>
        public string SaveUser { get; set; }
        public DateTime? SaveDate { get; set; }
        public string EditUser { get; set; }
        public DateTime? EditDate { get; set; }
        public int? CariID { get; set; }
        public int? AidatHarID { get; set; }
    }

    /// <summary>
    /// The key members ID, KisiID, OgrID and DonemYili_Id are non-nullable and read as 0 when
    /// unset. Sinif_ID, Yakinlik_ID, OgrenciDurum_ID and OgrenciDonemYili_ID are nullable and read
    /// as null.
    /// </summary>
    public class VWKioskGiris
    {
        public int ID { get; set; }
        public int KisiID { get; set; }
        public string KisiAdi { get; set; }
        public string KisiSoyadi { get; set; }
        public int OgrID { get; set; }
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public int? Sinif_ID { get; set; }
        public string SinifAdi { get; set; }
        public int? Yakinlik_ID { get; set; }
        public string DurumAd { get; set; }
        public string ParmakIziKod { get; set; }
        /// <summary>
        /// KisiAKtif is bool? here but a string in VWKisiListesi; keep the declared spelling when
        /// matching by name.
        /// </summary>
        public bool? KisiAKtif { get; set; }
        public string OgrenciFoto { get; set; }
        public string KisiFoto { get; set; }
        public string OgrenciTcKimlikNo { get; set; }
        public string OgrenciSes { get; set; }
        public string OzelDurum { get; set; }
        public bool? OgrenciCinsiyet { get; set; }
        public DateTime? OgrenciDogumTarihi { get; set; }
        public DateTime? OgrenciKayitTarihi { get; set; }
        public string OgrenciDurumu { get; set; }
        public int? OgrenciDurum_ID { get; set; }
        public string DonemYil { get; set; }
        public bool? IsActive { get; set; }
        public int? OgrenciDonemYili_ID { get; set; }
        public int DonemYili_Id { get; set; }
        public string KisiTelefon { get; set; }
        public bool SmsGonder { get; set; }
        public string KartNo { get; set; }
        public bool Aktarildi { get; set; }
        /// <summary>
        /// OgrenimSekli is byte?, so it holds 0 to 255 or null; VWOgrenciListesi declares it with
        /// the same type.
        /// </summary>
        public byte? OgrenimSekli { get; set; }
        public string GrupAdi { get; set; }
        public bool KartKullaniyor { get; set; }
        /// <summary>
        /// Nothing here ties KartinSonKullanimTarihi to KartKullaniyor, so a true flag with a null
        /// date, or a date with a false flag, is representable.
        /// </summary>
        public DateTime? KartinSonKullanimTarihi { get; set; }
        public string Sifre { get; set; }
    }

    /// <summary>
    /// KisiAKtif is a string in this class, unlike the bool? in VWKioskGiris and both VW_SmsVeli
    /// classes, so reading it as a flag requires parsing.
    /// </summary>
    public class VWKisiListesi
    {
        public int ID { get; set; }
        public string KisiAdi { get; set; }
        public string KisiSoyadi { get; set; }
        public string KisiTcKimlikNo { get; set; }
        public DateTime? KisiKayitTarihi { get; set; }
        public string KisiTelefon { get; set; }
        public string KisiAdres { get; set; }
        public string ParmakIziKod { get; set; }
        public string KisiEmail { get; set; }
        public string KisiFoto { get; set; }
        public string KisiAKtif { get; set; }
    }

    /// <summary>
    /// KisiAdi, KisiSoyadi, Yakinlik_ID and DurumAd have the same names and types as in
    /// VWKioskGiris, so they can be copied member by member without conversion.
    /// </summary>
    public class VWKisiV2
    {
        public int ID { get; set; }
        public string KisiAdi { get; set; }
        public string KisiSoyadi { get; set; }
        public int? Yakinlik_ID { get; set; }
        public string DurumAd { get; set; }
    }

    public class VWOdemePlaniListesi
    {
        public int ID { get; set; }
        public string BorcAdi { get; set; }
        /// <summary>
        /// TaksitTutari is a non-nullable decimal, while ToplamTutar is decimal?. TaksitTutari *
        /// TaksitSayisi is lifted to decimal?: 250 * 4 gives 1000, but a null TaksitSayisi gives
        /// null. Nothing here keeps ToplamTutar equal to that product.
        /// </summary>
        public decimal TaksitTutari { get; set; }
        public int? TaksitSayisi { get; set; }
        public decimal? ToplamTutar { get; set; }
        public DateTime? BaslangicTarihi { get; set; }
    }

    public class VWOgrenciAktarimListesi
    {
        public int ID { get; set; }
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public string DonemYil { get; set; }
        public string OgrenciDurumu { get; set; }
        public string SinifAdi { get; set; }
    }

    /// <summary>
    /// The first sixteen members, ID through Sinif_ID, match VWOgrenciListesiArsiv exactly in name
    /// and type. The members from AktifDonemYili onward exist only in this class.
    /// </summary>
    public class VWOgrenciListesi
    {
        public int ID { get; set; }
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public string OgrenciCinsiyet { get; set; }
        public string SinifAdi { get; set; }
        public string OgrenciDurumu { get; set; }
        public string DonemYil { get; set; }
        public DateTime? OgrenciDogumTarihi { get; set; }
        public string OzelDurum { get; set; }
        public string OgrenciTcKimlikNo { get; set; }
        public string OgrenciFoto { get; set; }
        public string OgrenciSes { get; set; }
        public DateTime? OgrenciKayitTarihi { get; set; }
        public int? OgrenciDonemYili_ID { get; set; }
        public int? OgrenciDurum_ID { get; set; }
        public int? Sinif_ID { get; set; }
        public bool? AktifDonemYili { get; set; }
        public bool? Arsiv { get; set; }
        public DateTime? UpdateDate { get; set; }
        /// <summary>
        /// short? holds -32768 to 32767 or null, so assigning an int needs an explicit cast.
        /// </summary>
        public short? OgrenciNo { get; set; }
        /// <summary>
        /// MuafOdeme is a non-nullable bool, so an unset instance reads as false rather than
        /// unknown, unlike the bool? members AktifDonemYili and Arsiv above it.
        /// </summary>
        public bool MuafOdeme { get; set; }
        public byte? OgrenimSekli { get; set; }
        public string Aciklama { get; set; }
    }

    /// <summary>
    /// Has the same sixteen members as the start of VWOgrenciListesi, so either class can fill the
    /// other's shared members directly. The later members of VWOgrenciListesi have no counterpart
    /// here.
    /// </summary>
    public class VWOgrenciListesiArsiv
    {
        public int ID { get; set; }
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public string OgrenciCinsiyet { get; set; }
        public string SinifAdi { get; set; }
        public string OgrenciDurumu { get; set; }
        public string DonemYil { get; set; }
        public DateTime? OgrenciDogumTarihi { get; set; }
        public string OzelDurum { get; set; }
        public string OgrenciTcKimlikNo { get; set; }
        public string OgrenciFoto { get; set; }
        public string OgrenciSes { get; set; }
        public DateTime? OgrenciKayitTarihi { get; set; }
        public int? OgrenciDonemYili_ID { get; set; }
        public int? OgrenciDurum_ID { get; set; }
        public int? Sinif_ID { get; set; }
    }

    /// <summary>
    /// UstID is non-nullable and AltID is int?, so an instance always has an UstID (0 if unset) but
    /// may lack an AltID.
    /// </summary>
    public class VWOkulGrupListesi
    {
        public string UstGrupAdi { get; set; }
        public string AltGrupAdi { get; set; }
        public int UstID { get; set; }
        public int? AltID { get; set; }
    }

    public class VWPersonelHar
    {
        public int ID { get; set; }
        public int? PersonelID { get; set; }
        public string Adi { get; set; }
        public string Soyadi { get; set; }
        public string GirisCikis { get; set; }
        public DateTime? Tarih { get; set; }
        public string TCKimlikNo { get; set; }
        public string Telefon { get; set; }
        public string ParmakIziNo { get; set; }
        /// <summary>
        /// IsDelete is bool?, so a filter written as IsDelete == false skips instances where it is
        /// null, and one written as != true keeps them.
        /// </summary>
        public bool? IsDelete { get; set; }
        public string AltGrupAdi { get; set; }
        public string UstGrupAdi { get; set; }
        public string SinifAdi { get; set; }
    }

    /// <summary>
    /// Adi, Soyadi, TCKimlikNo, Telefon, ParmakIziNo, AltGrupAdi, UstGrupAdi, SinifAdi and IsDelete
    /// have the same names and types as in VWPersonelHar. This class adds AltOkulID and SinifID.
    /// </summary>
    public class VWPersonelListesi
    {
        public int ID { get; set; }
        public string Adi { get; set; }
        public string Soyadi { get; set; }
        public string TCKimlikNo { get; set; }
        public string Telefon { get; set; }
        public string ParmakIziNo { get; set; }
        public int? AltOkulID { get; set; }
        public int? SinifID { get; set; }
        public string AltGrupAdi { get; set; }
        public string SinifAdi { get; set; }
        public string UstGrupAdi { get; set; }
        public bool? IsDelete { get; set; }
    }

    /// <summary>
    /// The lower-case prefix in vwSiniflar is part of the type name, so any lookup by name must
    /// match it exactly.
    /// </summary>
    public class vwSiniflar
    {
        public int ID { get; set; }
        public string SinifAdi { get; set; }
    }

    /// <summary>
    /// KisiFoto, OgrenciFoto and OgrenciSes are strings here; the two classes below carry
    /// comparable data in byte arrays instead.
    /// </summary>
    public class VWSiniftaGoster
    {
        public int ID { get; set; }
        public string KisiAdi { get; set; }
        public string KisiSoyadi { get; set; }
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public string SinifAdi { get; set; }
        public string DurumAd { get; set; }
        public bool? SinifGoster { get; set; }
        public bool? LobiGoster { get; set; }
        public DateTime? Tarih { get; set; }
        public string KisiFoto { get; set; }
        public string OgrenciFoto { get; set; }
        public string OgrenciSes { get; set; }
        public int? Kisi_ID { get; set; }
        public int? Ogrenci_ID { get; set; }
        public int? Sinif_ID { get; set; }
        public int? Yakinlik_ID { get; set; }
        public Guid? GelenKisiResimGuid { get; set; }
    }

    /// <summary>
    /// Has the same members as VWSiniftaGoster, except that the strings KisiFoto, OgrenciFoto and
    /// OgrenciSes are dropped. Four byte[] members are added, and one of them, GelenKisiFotoByte,
    /// has no string counterpart there.
    /// </summary>
    public class VWSiniftaGoster2
    {
        public int ID { get; set; }
        public string KisiAdi { get; set; }
        public string KisiSoyadi { get; set; }
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public string SinifAdi { get; set; }
        public string DurumAd { get; set; }
        public bool? SinifGoster { get; set; }
        public bool? LobiGoster { get; set; }
        public DateTime? Tarih { get; set; }
        public int? Kisi_ID { get; set; }
        public int? Ogrenci_ID { get; set; }
        public int? Sinif_ID { get; set; }
        public int? Yakinlik_ID { get; set; }
        public Guid? GelenKisiResimGuid { get; set; }
        /// <summary>
        /// Each byte[] property stores the array reference it is given, so later changes to that
        /// array's contents show through the property. The default is null, not an empty array.
        /// </summary>
        public byte[] OgrenciFotoByte { get; set; }
        public byte[] KisiFotoByte { get; set; }
        public byte[] GelenKisiFotoByte { get; set; }
        public byte[] OgrenciSesByte { get; set; }
    }

    /// <summary>
    /// Adds five non-nullable members ahead of the VWSiniftaGoster2 member set and a byte ClientId
    /// after it. ID is int? here but int in VWSiniftaGoster2, so copying it across needs a null
    /// check or .Value.
    /// </summary>
    public class VwSiniftaGoster_V2
    {
        /// <summary>
        /// Expr1, SiniftaGosterTabloId, MesajIletildiMi, AnonsEdildiMi and IslemZamani are
        /// non-nullable, so an unset instance reports type defaults for them rather than null.
        /// </summary>
        public Guid Expr1 { get; set; }
        public int SiniftaGosterTabloId { get; set; }
        public bool MesajIletildiMi { get; set; }
        public bool AnonsEdildiMi { get; set; }
        public DateTime IslemZamani { get; set; }

        public int? ID { get; set; }
        public string KisiAdi { get; set; }
        public string KisiSoyadi { get; set; }
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public string SinifAdi { get; set; }
        public string DurumAd { get; set; }
        public bool? SinifGoster { get; set; }
        public bool? LobiGoster { get; set; }
        public DateTime? Tarih { get; set; }
        public int? Kisi_ID { get; set; }
        public int? Ogrenci_ID { get; set; }
        public int? Sinif_ID { get; set; }
        public int? Yakinlik_ID { get; set; }
        public Guid? GelenKisiResimGuid { get; set; }
        public byte[] OgrenciFotoByte { get; set; }
        public byte[] KisiFotoByte { get; set; }
        public byte[] GelenKisiFotoByte { get; set; }
        public byte[] OgrenciSesByte { get; set; }
        /// <summary>
        /// ClientId is a byte, so it only holds 0 to 255, and larger int values need an explicit
        /// cast.
        /// </summary>
        public byte ClientId { get; set; }
    }

    public class VWTaksitBorcDetaySMS
    {
        public int ID { get; set; }
        public int? CariID { get; set; }
        public string BorcAdi { get; set; }
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public int? OdemePlaniID { get; set; }
        public byte? TaksitSayisi { get; set; }
        public decimal? Borc { get; set; }
        public decimal? Alacak { get; set; }
        /// <summary>
        /// Bakiye is a separate settable property; nothing here computes it from Borc and Alacak or
        /// keeps the three consistent.
        /// </summary>
        public decimal? Bakiye { get; set; }
        public string MakbuzNo { get; set; }
        public DateTime? VadeTarihi { get; set; }
        public DateTime? OdemeTarihi { get; set; }
        public string Aciklama { get; set; }
        /// <summary>
        /// Expr2, Expr4 and Expr5 are a string, an int and an int? respectively, so the similar
        /// names say nothing about a shared type.
        /// </summary>
        public string Expr2 { get; set; }
        public string Aylar { get; set; }
        public string SinifAdi { get; set; }
        public int Expr4 { get; set; }
        public int? Expr5 { get; set; }
        public string KisiAdi { get; set; }
        public string KisiSoyadi { get; set; }
        public string KisiTelefon { get; set; }
        /// <summary>
        /// MuafTutar and MuafOdeme are non-nullable, defaulting to 0 and false, while the other
        /// money members in this class are nullable.
        /// </summary>
        public decimal MuafTutar { get; set; }
        public bool MuafOdeme { get; set; }
    }

    /// <summary>
    /// VwTaksitOdemesiGecenler has the same members and types as this class, except that it lacks
    /// TaksitSaveDate.
    /// </summary>
    public class VWTaksitListesi
    {
        public int ID { get; set; }
        public int? CariID { get; set; }
        public string BorcAdi { get; set; }
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public int? OdemePlaniID { get; set; }
        public byte? TaksitSayisi { get; set; }
        public decimal? Borc { get; set; }
        public decimal? Alacak { get; set; }
        public decimal? Bakiye { get; set; }
        public string MakbuzNo { get; set; }
        public DateTime? VadeTarihi { get; set; }
        public DateTime? OdemeTarihi { get; set; }
        public string Aciklama { get; set; }
        public string OdemeDurumu { get; set; }
        public string AyIsim { get; set; }
        public string SinifAdi { get; set; }
        public int? OgrenciDurum_ID { get; set; }
        public DateTime? EditDate { get; set; }
        public decimal MuafTutar { get; set; }
        public bool MuafOdeme { get; set; }
        public bool MuafSatir { get; set; }
        public DateTime? TaksitSaveDate { get; set; }
        public string OgrenciTcKimlikNo { get; set; }
        public string OgrenciAciklama { get; set; }
    }

    /// <summary>
    /// Matches VWTaksitListesi except that TaksitSaveDate is missing and some members are declared
    /// in a different order. The order matters only to code that relies on declaration order.
    /// </summary>
    public class VwTaksitOdemesiGecenler
    {
        public int ID { get; set; }
        public int? CariID { get; set; }
        public string BorcAdi { get; set; }
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public int? OdemePlaniID { get; set; }
        public byte? TaksitSayisi { get; set; }
        public decimal? Borc { get; set; }
        public decimal? Alacak { get; set; }
        public decimal? Bakiye { get; set; }
        public string MakbuzNo { get; set; }
        public DateTime? VadeTarihi { get; set; }
        public DateTime? OdemeTarihi { get; set; }
        public string Aciklama { get; set; }
        public string AyIsim { get; set; }
        public string OdemeDurumu { get; set; }
        public string SinifAdi { get; set; }
        public int? OgrenciDurum_ID { get; set; }
        public decimal MuafTutar { get; set; }
        public DateTime? EditDate { get; set; }
        public bool MuafOdeme { get; set; }
        public bool MuafSatir { get; set; }
        public string OgrenciTcKimlikNo { get; set; }
        public string OgrenciAciklama { get; set; }
    }

    /// <summary>
    /// GonderimTarihi and the four int members are non-nullable, so an unset instance reads 0 and
    /// the DateTime default for them, never null.
    /// </summary>
    public class VW_LogGonderilenSMS
    {
        public string SmsKullaniciAdi { get; set; }
        public string Servis { get; set; }
        public string Baslik { get; set; }
        public string PrgKullaniciAdi { get; set; }
        public DateTime GonderimTarihi { get; set; }
        public string GonderimDetay { get; set; }
        public string GonderimID { get; set; }
        public int LogsmsGonderimID { get; set; }
        public int SmsBilgiID { get; set; }
        public int UserID { get; set; }
        public string Icerik { get; set; }
    }

    /// <summary>
    /// TBLTaksitliOdemeId is an int, like TBLTaksitliOdeme.ID. TaksitSayisi, Borc, Alacak,
    /// VadeTarihi, OdemeTarihi, MuafTutar and MuafSatir match that class's types exactly, so they
    /// copy across without casts.
    /// </summary>
    public class VW_MobilTaksitHareket
    {
        public int? Kisi_ID { get; set; }
        public int? Ogrenci_ID { get; set; }
        /// <summary>
        /// SmsGonder is bool? here but a non-nullable bool in VWKioskGiris and
        /// VW_SmsDogumGunuOlanOgrenciler, so moving a value there needs a null fallback.
        /// </summary>
        public bool? SmsGonder { get; set; }
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public int? OgrenciDurum_ID { get; set; }
        public string BorcAdi { get; set; }
        public byte? TaksitSayisi { get; set; }
        public decimal? Borc { get; set; }
        public decimal? Alacak { get; set; }
        public DateTime? VadeTarihi { get; set; }
        public DateTime? OdemeTarihi { get; set; }
        public decimal MuafTutar { get; set; }
        public bool MuafSatir { get; set; }
        public int TBLTaksitliOdemeId { get; set; }
    }

    public class VW_RPCariHar
    {
        public decimal? Borc { get; set; }
        public decimal? Alacak { get; set; }
        /// <summary>
        /// ToplamTutar is stored independently of Borc and Alacak; nothing in this class derives it
        /// from them.
        /// </summary>
        public decimal? ToplamTutar { get; set; }
        public int ID { get; set; }
    }

    public class VW_RPOgrenciGirisHar
    {
        public int ID { get; set; }
        public int? Kisi_ID { get; set; }
        public string ParmakIziKod { get; set; }
        public int? Ogrenci_ID { get; set; }
        public int? Sinif_ID { get; set; }
        public int? Yakinlik_ID { get; set; }
        public string KisiAdi { get; set; }
        public string KisiSoyadi { get; set; }
        public string DurumAd { get; set; }
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public string SinifAdi { get; set; }
        public DateTime? Tarih { get; set; }
        /// <summary>
        /// GirisCikis, a string, and GirisCkis, a bool?, are distinct members with different types,
        /// so one cannot stand in for the other.
        /// </summary>
        public string GirisCikis { get; set; }
        public string GeldiGelmedi { get; set; }
        public int? OgrenciDurum_ID { get; set; }
        public string GecisNo { get; set; }
        public bool? GirisCkis { get; set; }
        public bool? Expr1 { get; set; }
        public string Donem { get; set; }
        public Guid? GelenKisiResimGuid { get; set; }
        public string OkuyucuTip { get; set; }
    }

    public class VW_SinifDoluluk
    {
        /// <summary>
        /// OgrSayisi is a string while KontejyanSayisi is byte?, so comparing them needs parsing:
        /// "12" parsed to 12 against 20 gives a difference of 8, and a non-numeric string makes
        /// int.Parse throw.
        /// </summary>
        public string OgrSayisi { get; set; }
        public byte? KontejyanSayisi { get; set; }
        public string SinifAdi { get; set; }
        public int? Sinif_ID { get; set; }
        public int ID { get; set; }
    }

    /// <summary>
    /// Repeats the VWOgrenciListesi members from OgrenciAdi to AktifDonemYili with the same types
    /// but has no ID member; the student key here is the non-nullable OgrenciID.
    /// </summary>
    public class VW_SmsDogumGunuOlanOgrenciler
    {
        public string OgrenciAdi { get; set; }
        public string OgrenciSoyad { get; set; }
        public string OgrenciCinsiyet { get; set; }
        public string SinifAdi { get; set; }
        public string OgrenciDurumu { get; set; }
        public string DonemYil { get; set; }
        public DateTime? OgrenciDogumTarihi { get; set; }
        public string OzelDurum { get; set; }
        public string OgrenciTcKimlikNo { get; set; }
        public string OgrenciFoto { get; set; }
        public string OgrenciSes { get; set; }
        public DateTime? OgrenciKayitTarihi { get; set; }
        public int? OgrenciDonemYili_ID { get; set; }
        public int? OgrenciDurum_ID { get; set; }
        public int? Sinif_ID { get; set; }
        public bool? AktifDonemYili { get; set; }
        public int KisiID { get; set; }
        public int YakinlikID { get; set; }
        public string KisiAdi { get; set; }
        public string KisiSoyadi { get; set; }
        public string KisiTelefon { get; set; }
        /// <summary>
        /// KisiAktif is a string, and its spelling differs from the KisiAKtif members elsewhere, so
        /// name-based mapping must treat the two as different.
        /// </summary>
        public string KisiAktif { get; set; }
        public string DurumAd { get; set; }
        public int OgrenciID { get; set; }
        public bool SmsGonder { get; set; }
    }

    /// <summary>
    /// Shares KisiID, KisiAdi, KisiSoyadi, KisiTelefon, VeliDurum and KisiAKtif, with identical
    /// types, with VW_SmsVeliListesiTum.
    /// </summary>
    public class VW_SmsVeliList
    {
        public string KisiAdi { get; set; }
        public string KisiSoyadi { get; set; }
        public string Yakinlik { get; set; }
        public string VeliDurum { get; set; }
        public string KisiTelefon { get; set; }
        public string DonemYil { get; set; }
        public string AktifYil { get; set; }
        public int KisiID { get; set; }
        public bool? KisiAKtif { get; set; }
    }

    public class VW_SmsVeliListesiTum
    {
        public int KisiID { get; set; }
        public string KisiAdi { get; set; }
        public string KisiSoyadi { get; set; }
        public string KisiTelefon { get; set; }
        public string VeliDurum { get; set; }
        /// <summary>
        /// KisiAKtif is bool? here, as in VW_SmsVeliList, so null is a third state that a == true
        /// test treats as false.
        /// </summary>
        public bool? KisiAKtif { get; set; }
        public string KisiTcKimlikNo { get; set; }
        public string KisiAdres { get; set; }
        public string ParmakIziKod { get; set; }
        public DateTime? KisiKayitTarihi { get; set; }
    }
}
