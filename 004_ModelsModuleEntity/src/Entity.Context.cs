/*
 * Maps a database-first Entity Framework model onto one DbContext. The context exposes each mapped
 * set as a DbSet property and wraps stored procedure imports as typed C# methods. The model comes
 * from metadata named by the configured connection string, not from code, so the class declares
 * only entry points. Reads and tracked changes go through the DbSet properties and SaveChanges.
 * Every procedure wrapper builds one ObjectParameter per argument and runs the import at once
 * through the underlying ObjectContext. The members share no state beyond the context instance and
 * its connection, and the class imposes no call order of its own.
 */
namespace ModelsModule.Entity
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;
    
    /// <summary>
    /// Each instance owns its own connection and change tracker. DbContext is IDisposable and not
    /// thread-safe, so create one per unit of work, dispose it afterwards, and don't share one
    /// instance across threads.
    /// </summary>
    public class KindergardenDBEntities : DbContext
    {
        /// <summary>
        /// The "name=" form makes Entity Framework look up a connection string with exactly this
        /// name in the application configuration and throw if it is missing, instead of treating
        /// the text as a database name. Renaming the configuration entry means changing this string
        /// as well.
        /// </summary>
        public KindergardenDBEntities()
            : base("name=KindergardenDBEntities")
        {
        }
    
        /// <summary>
        /// Entity Framework calls this only when it has to build the model from code, which happens
        /// when the connection string carries no model metadata. With a proper entity connection
        /// string the model is loaded from that metadata and this method never runs.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here turns a misconfigured connection string into an immediate, named error
            // on first use. Without it, Code First would quietly infer a model from the classes,
            // and that model could differ from the database.
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// DbContext finds these public settable DbSet properties during construction and assigns
        /// them, so they are not null on a live context. They are virtual so a test double can
        /// override them. Each element type must be an entity type present in the mapping metadata,
        /// otherwise using the set throws.
        /// </summary>
        public virtual DbSet<AccessPanelData> AccessPanelData { get; set; }
        public virtual DbSet<AnonsCevapTablosu> AnonsCevapTablosu { get; set; }
        public virtual DbSet<Cari> Cari { get; set; }
        public virtual DbSet<Client> Client { get; set; }
        public virtual DbSet<ClientDuyurulari> ClientDuyurulari { get; set; }
        public virtual DbSet<ClientDuyuruMesaji> ClientDuyuruMesaji { get; set; }
        public virtual DbSet<ClientLog> ClientLog { get; set; }
        public virtual DbSet<DonemYili> DonemYili { get; set; }
        public virtual DbSet<FaturaHar> FaturaHar { get; set; }
        public virtual DbSet<Kasa> Kasa { get; set; }
        public virtual DbSet<Kisi> Kisi { get; set; }
        public virtual DbSet<KisiOgrenciListesi> KisiOgrenciListesi { get; set; }
        public virtual DbSet<KisiOgrenciListesiGrup> KisiOgrenciListesiGrup { get; set; }
        public virtual DbSet<KisiOgrenciListesiLog> KisiOgrenciListesiLog { get; set; }
        public virtual DbSet<Kullanici> Kullanici { get; set; }
        public virtual DbSet<KurumBilgisi> KurumBilgisi { get; set; }
        public virtual DbSet<LogAnonsEdilenler> LogAnonsEdilenler { get; set; }
        public virtual DbSet<LogIslemDetay> LogIslemDetay { get; set; }
        public virtual DbSet<LogSmsGonderim> LogSmsGonderim { get; set; }
        public virtual DbSet<LogTBLTaksitliOdeme> LogTBLTaksitliOdeme { get; set; }
        public virtual DbSet<Ogrenci> Ogrenci { get; set; }
        public virtual DbSet<OgrenciArsiv> OgrenciArsiv { get; set; }
        public virtual DbSet<OgrenciDurum> OgrenciDurum { get; set; }
        public virtual DbSet<OkulAltGrupAdlari> OkulAltGrupAdlari { get; set; }
        public virtual DbSet<OkulUstGrupAdlari> OkulUstGrupAdlari { get; set; }
        public virtual DbSet<Personel> Personel { get; set; }
        public virtual DbSet<PersonelHar> PersonelHar { get; set; }
        public virtual DbSet<ShiftTable> ShiftTable { get; set; }
        public virtual DbSet<Sinif> Sinif { get; set; }
        public virtual DbSet<SiniftaGoster> SiniftaGoster { get; set; }
        public virtual DbSet<SiniftaGoster2> SiniftaGoster2 { get; set; }
        public virtual DbSet<SmsBilgi> SmsBilgi { get; set; }
        public virtual DbSet<SubeAnonsZamani> SubeAnonsZamani { get; set; }
        /// <summary>
        /// sysdiagrams is the table SQL Server uses to store database diagrams. The sp_*diagram
        /// wrappers further down are SQL Server's standard procedures over that same data.
        /// </summary>
        public virtual DbSet<sysdiagrams> sysdiagrams { get; set; }
        public virtual DbSet<TBLAidatHareket> TBLAidatHareket { get; set; }
        public virtual DbSet<TBLCariHar> TBLCariHar { get; set; }
        public virtual DbSet<TBLCihazKayitlari> TBLCihazKayitlari { get; set; }
        public virtual DbSet<TBLCihazlar> TBLCihazlar { get; set; }
        public virtual DbSet<TBLOdemePlani> TBLOdemePlani { get; set; }
        public virtual DbSet<TBLOgrenciHar> TBLOgrenciHar { get; set; }
        public virtual DbSet<TBLOgrenciOnKayit> TBLOgrenciOnKayit { get; set; }
        public virtual DbSet<TBLProgramAyarlari> TBLProgramAyarlari { get; set; }
        public virtual DbSet<TempAnonsEdilenler> TempAnonsEdilenler { get; set; }
        public virtual DbSet<Yakinlik> Yakinlik { get; set; }
        /// <summary>
        /// The sets from here on are declared exactly like the ones above. A DbSet property alone
        /// says nothing about whether SaveChanges can insert or update its rows; the mapping
        /// decides that.
        /// </summary>
        public virtual DbSet<VW_LogGonderilenSMS> VW_LogGonderilenSMS { get; set; }
        public virtual DbSet<VW_RPCariHar> VW_RPCariHar { get; set; }
        public virtual DbSet<VW_RPOgrenciGirisHar> VW_RPOgrenciGirisHar { get; set; }
        public virtual DbSet<VW_SinifDoluluk> VW_SinifDoluluk { get; set; }
        public virtual DbSet<VW_SmsDogumGunuOlanOgrenciler> VW_SmsDogumGunuOlanOgrenciler { get; set; }
        public virtual DbSet<VW_SmsVeliList> VW_SmsVeliList { get; set; }
        public virtual DbSet<VW_SmsVeliListesiTum> VW_SmsVeliListesiTum { get; set; }
        public virtual DbSet<VW_VeliListesi2> VW_VeliListesi2 { get; set; }
        public virtual DbSet<VWAidatHareketleri> VWAidatHareketleri { get; set; }
        public virtual DbSet<VWAtamaYapilmamisOgrenciler> VWAtamaYapilmamisOgrenciler { get; set; }
        public virtual DbSet<VWCariHar> VWCariHar { get; set; }
        public virtual DbSet<VWKisiListesi> VWKisiListesi { get; set; }
        public virtual DbSet<VWKisiV2> VWKisiV2 { get; set; }
        public virtual DbSet<VWOdemePlaniListesi> VWOdemePlaniListesi { get; set; }
        public virtual DbSet<VWOgrenciAktarimListesi> VWOgrenciAktarimListesi { get; set; }
        public virtual DbSet<VWOgrenciListesi> VWOgrenciListesi { get; set; }
        public virtual DbSet<VWOgrenciListesiArsiv> VWOgrenciListesiArsiv { get; set; }
        public virtual DbSet<VWOkulGrupListesi> VWOkulGrupListesi { get; set; }
        public virtual DbSet<VWPersonelHar> VWPersonelHar { get; set; }
        public virtual DbSet<VWPersonelListesi> VWPersonelListesi { get; set; }
        public virtual DbSet<vwSiniflar> vwSiniflar { get; set; }
        public virtual DbSet<VWSiniftaGoster> VWSiniftaGoster { get; set; }
        public virtual DbSet<VwSiniftaGoster_V2> VwSiniftaGoster_V2 { get; set; }
        public virtual DbSet<VWSiniftaGoster2> VWSiniftaGoster2 { get; set; }
        public virtual DbSet<VWTaksitBorcDetaySMS> VWTaksitBorcDetaySMS { get; set; }
        public virtual DbSet<VWTaksitListesi> VWTaksitListesi { get; set; }
        public virtual DbSet<WVParmakIziOlanKisiler> WVParmakIziOlanKisiler { get; set; }
        public virtual DbSet<BankaHareketleri> BankaHareketleri { get; set; }
        public virtual DbSet<VWKioskGiris> VWKioskGiris { get; set; }
        public virtual DbSet<TBLTaksitliOdeme> TBLTaksitliOdeme { get; set; }
        public virtual DbSet<OgrenciAnonsSaati> OgrenciAnonsSaati { get; set; }
        public virtual DbSet<VW_VeliListesi> VW_VeliListesi { get; set; }
        public virtual DbSet<YemekListesi> YemekListesi { get; set; }
        public virtual DbSet<VwTaksitOdemesiGecenler> VwTaksitOdemesiGecenler { get; set; }
        public virtual DbSet<VW_MobilTaksitHareket> VW_MobilTaksitHareket { get; set; }
        public virtual DbSet<OkuyucuCihaz> OkuyucuCihaz { get; set; }
        public virtual DbSet<OkuyucuCihazAktifSaatleri> OkuyucuCihazAktifSaatleri { get; set; }
    
        /// <summary>
        /// Procedures without parameters are run by name alone. The non-generic ExecuteFunction
        /// returns the row count the provider reports, which can be -1 when the procedure
        /// suppresses counts, so the value is not a reliable success flag.
        /// </summary>
        public virtual int resimBaytTemizle()
        {
            // The cast reaches the ObjectContext wrapped by DbContext, which provides
            // ExecuteFunction. The string must match a function import name in the model exactly,
            // or the call throws. The procedure runs at once, outside SaveChanges, and does not
            // refresh entities this context has already loaded.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("resimBaytTemizle");
        }
    
        /// <summary>
        /// Each argument becomes a named parameter. The names CariID, TanimliAidatID and SaveUser
        /// must match the function import's parameter names, not the C# argument names.
        /// </summary>
        public virtual int SP_AidatHareketEkle(Nullable<int> cariID, Nullable<int> tanimliAidatID, string saveUser)
        {
            // A present value is passed as is. For null, the type-only constructor is used because
            // the value constructor rejects null; the resulting parameter has a null value typed
            // as int, so the procedure receives NULL. Example: cariID = 5 sends CariID = 5, while
            // cariID = null sends CariID = NULL.
            var cariIDParameter = cariID.HasValue ?
                new ObjectParameter("CariID", cariID) :
                new ObjectParameter("CariID", typeof(int));
    
            var tanimliAidatIDParameter = tanimliAidatID.HasValue ?
                new ObjectParameter("TanimliAidatID", tanimliAidatID) :
                new ObjectParameter("TanimliAidatID", typeof(int));
    
            // Strings use a reference null test instead of HasValue. An empty string is not null,
            // so it is passed through as an empty value rather than NULL.
            var saveUserParameter = saveUser != null ?
                new ObjectParameter("SaveUser", saveUser) :
                new ObjectParameter("SaveUser", typeof(string));
    
            // Parameters are matched to the import by name, so their order here need not follow
            // the procedure's declaration. The returned int is the reported affected-row count,
            // not a generated key.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SP_AidatHareketEkle", cariIDParameter, tanimliAidatIDParameter, saveUserParameter);
        }
    
        /// <summary>
        /// Wraps SQL Server's standard diagram-alter procedure. The four arguments are forwarded
        /// unchanged, and each null becomes a NULL parameter typed to match its argument.
        /// </summary>
        public virtual int sp_alterdiagram(string diagramname, Nullable<int> owner_id, Nullable<int> version, byte[] definition)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            var versionParameter = version.HasValue ?
                new ObjectParameter("version", version) :
                new ObjectParameter("version", typeof(int));
    
            // A zero-length byte array is not null, so it is sent as an empty binary value. Only a
            // null reference produces a NULL parameter typed as byte[].
            var definitionParameter = definition != null ?
                new ObjectParameter("definition", definition) :
                new ObjectParameter("definition", typeof(byte[]));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sp_alterdiagram", diagramnameParameter, owner_idParameter, versionParameter, definitionParameter);
        }
    
        /// <summary>
        /// Amounts travel as decimal, so they are not rounded in this method. A null Borc or Alacak
        /// is sent as NULL, not as zero, which lets the procedure tell a missing amount apart from
        /// 0.
        /// </summary>
        public virtual int SP_CariHarEkle(Nullable<decimal> borc, Nullable<decimal> alacak, Nullable<int> aidatHarID, string tip, string aciklama, string saveUser)
        {
            // Example: borc = 100.50m with alacak = null sends Borc = 100.50 and Alacak = NULL.
            var borcParameter = borc.HasValue ?
                new ObjectParameter("Borc", borc) :
                new ObjectParameter("Borc", typeof(decimal));
    
            var alacakParameter = alacak.HasValue ?
                new ObjectParameter("Alacak", alacak) :
                new ObjectParameter("Alacak", typeof(decimal));
    
            var aidatHarIDParameter = aidatHarID.HasValue ?
                new ObjectParameter("AidatHarID", aidatHarID) :
                new ObjectParameter("AidatHarID", typeof(int));
    
            var tipParameter = tip != null ?
                new ObjectParameter("Tip", tip) :
                new ObjectParameter("Tip", typeof(string));
    
            var aciklamaParameter = aciklama != null ?
                new ObjectParameter("Aciklama", aciklama) :
                new ObjectParameter("Aciklama", typeof(string));
    
            var saveUserParameter = saveUser != null ?
                new ObjectParameter("SaveUser", saveUser) :
                new ObjectParameter("SaveUser", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SP_CariHarEkle", borcParameter, alacakParameter, aidatHarIDParameter, tipParameter, aciklamaParameter, saveUserParameter);
        }
    
        /// <summary>
        /// Takes the same six values as SP_CariHarEkle, with EditUser in place of SaveUser. No
        /// record ID is passed, so which row the procedure changes is decided inside the procedure
        /// from these arguments.
        /// </summary>
        public virtual int SP_CariHarGuncelle(Nullable<decimal> borc, Nullable<decimal> alacak, Nullable<int> aidatHarID, string tip, string aciklama, string editUser)
        {
            var borcParameter = borc.HasValue ?
                new ObjectParameter("Borc", borc) :
                new ObjectParameter("Borc", typeof(decimal));
    
            var alacakParameter = alacak.HasValue ?
                new ObjectParameter("Alacak", alacak) :
                new ObjectParameter("Alacak", typeof(decimal));
    
            var aidatHarIDParameter = aidatHarID.HasValue ?
                new ObjectParameter("AidatHarID", aidatHarID) :
                new ObjectParameter("AidatHarID", typeof(int));
    
            var tipParameter = tip != null ?
                new ObjectParameter("Tip", tip) :
                new ObjectParameter("Tip", typeof(string));
    
            var aciklamaParameter = aciklama != null ?
                new ObjectParameter("Aciklama", aciklama) :
                new ObjectParameter("Aciklama", typeof(string));
    
            var editUserParameter = editUser != null ?
                new ObjectParameter("EditUser", editUser) :
                new ObjectParameter("EditUser", typeof(string));
    
            // As with the other non-generic wrappers, 0 means the provider reported no affected
            // rows, unless the procedure suppresses counts. Callers that expect a matching row can
            // check for it.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SP_CariHarGuncelle", borcParameter, alacakParameter, aidatHarIDParameter, tipParameter, aciklamaParameter, editUserParameter);
        }
    
        /// <summary>
        /// Has the same parameter set as sp_alterdiagram. The two differ only in the procedure name
        /// executed, so swapping the string changes the operation without any compile-time error.
        /// </summary>
        public virtual int sp_creatediagram(string diagramname, Nullable<int> owner_id, Nullable<int> version, byte[] definition)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            var versionParameter = version.HasValue ?
                new ObjectParameter("version", version) :
                new ObjectParameter("version", typeof(int));
    
            var definitionParameter = definition != null ?
                new ObjectParameter("definition", definition) :
                new ObjectParameter("definition", typeof(byte[]));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sp_creatediagram", diagramnameParameter, owner_idParameter, versionParameter, definitionParameter);
        }
    
        /// <summary>
        /// Both arguments may be null. Each null is then sent as a typed NULL, and the procedure
        /// decides how to treat it.
        /// </summary>
        public virtual int sp_dropdiagram(string diagramname, Nullable<int> owner_id)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sp_dropdiagram", diagramnameParameter, owner_idParameter);
        }
    
        /// <summary>
        /// The generic ExecuteFunction runs the procedure at once and returns an ObjectResult that
        /// streams rows as they are enumerated. It can be enumerated only once, and its data reader
        /// stays open until enumeration ends or the result is disposed. Materialize it, for example
        /// with ToList, before running another command on the same connection.
        /// </summary>
        public virtual ObjectResult<sp_helpdiagramdefinition_Result> sp_helpdiagramdefinition(string diagramname, Nullable<int> owner_id)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            // The type argument makes Entity Framework build one sp_helpdiagramdefinition_Result
            // per returned row, matching columns to properties.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<sp_helpdiagramdefinition_Result>("sp_helpdiagramdefinition", diagramnameParameter, owner_idParameter);
        }
    
        /// <summary>
        /// Handles parameters the same way as sp_helpdiagramdefinition but reads rows into a
        /// different result type. Nulls for both arguments are passed through as typed NULLs.
        /// </summary>
        public virtual ObjectResult<sp_helpdiagrams_Result> sp_helpdiagrams(string diagramname, Nullable<int> owner_id)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<sp_helpdiagrams_Result>("sp_helpdiagrams", diagramnameParameter, owner_idParameter);
        }
    
        /// <summary>
        /// The caller supplies SaveDate, and this method adds no timestamp of its own, so a null
        /// saveDate sends NULL. Both string arguments are forwarded exactly as given.
        /// </summary>
        public virtual int SP_KULLANICI_EKLE(string kullaniciAdi, string kullaniciSifre, string saveUser, Nullable<System.DateTime> saveDate)
        {
            var kullaniciAdiParameter = kullaniciAdi != null ?
                new ObjectParameter("KullaniciAdi", kullaniciAdi) :
                new ObjectParameter("KullaniciAdi", typeof(string));
    
            var kullaniciSifreParameter = kullaniciSifre != null ?
                new ObjectParameter("KullaniciSifre", kullaniciSifre) :
                new ObjectParameter("KullaniciSifre", typeof(string));
    
            var saveUserParameter = saveUser != null ?
                new ObjectParameter("SaveUser", saveUser) :
                new ObjectParameter("SaveUser", typeof(string));
    
            // A nullable DateTime follows the same pattern: when it is null, the type-only
            // constructor keeps the parameter typed as DateTime.
            var saveDateParameter = saveDate.HasValue ?
                new ObjectParameter("SaveDate", saveDate) :
                new ObjectParameter("SaveDate", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SP_KULLANICI_EKLE", kullaniciAdiParameter, kullaniciSifreParameter, saveUserParameter, saveDateParameter);
        }
    
        /// <summary>
        /// This method does not check that iD has a value. A null is sent as ID = NULL, and the
        /// procedure decides what that means.
        /// </summary>
        public virtual int SP_KULLANICI_GUNCELLE(Nullable<int> iD, string kullaniciAdi, string kullaniciSifre, string editUser, Nullable<System.DateTime> editDate)
        {
            var iDParameter = iD.HasValue ?
                new ObjectParameter("ID", iD) :
                new ObjectParameter("ID", typeof(int));
    
            var kullaniciAdiParameter = kullaniciAdi != null ?
                new ObjectParameter("KullaniciAdi", kullaniciAdi) :
                new ObjectParameter("KullaniciAdi", typeof(string));
    
            var kullaniciSifreParameter = kullaniciSifre != null ?
                new ObjectParameter("KullaniciSifre", kullaniciSifre) :
                new ObjectParameter("KullaniciSifre", typeof(string));
    
            var editUserParameter = editUser != null ?
                new ObjectParameter("EditUser", editUser) :
                new ObjectParameter("EditUser", typeof(string));
    
            var editDateParameter = editDate.HasValue ?
                new ObjectParameter("EditDate", editDate) :
                new ObjectParameter("EditDate", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SP_KULLANICI_GUNCELLE", iDParameter, kullaniciAdiParameter, kullaniciSifreParameter, editUserParameter, editDateParameter);
        }
    
        /// <summary>
        /// Only the ID is sent. Because the result is the affected-row count, 0 can mean no row
        /// matched, provided the procedure reports counts.
        /// </summary>
        public virtual int SP_KULLANICI_SIL(Nullable<int> iD)
        {
            var iDParameter = iD.HasValue ?
                new ObjectParameter("ID", iD) :
                new ObjectParameter("ID", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SP_KULLANICI_SIL", iDParameter);
        }
    
        /// <summary>
        /// Amount and count are sent separately and as given. For example, TaksitTutari 250.00 with
        /// TaksitSayisi 4 sends exactly those two values; any total or schedule is computed by the
        /// procedure, not here.
        /// </summary>
        public virtual int Sp_OdemePlaniEkle(string borcAdi, Nullable<System.DateTime> baslangicTarihi, Nullable<decimal> taksitTutari, Nullable<int> taksitSayisi, Nullable<System.DateTime> saveDate, string saveUser)
        {
            var borcAdiParameter = borcAdi != null ?
                new ObjectParameter("BorcAdi", borcAdi) :
                new ObjectParameter("BorcAdi", typeof(string));
    
            var baslangicTarihiParameter = baslangicTarihi.HasValue ?
                new ObjectParameter("BaslangicTarihi", baslangicTarihi) :
                new ObjectParameter("BaslangicTarihi", typeof(System.DateTime));
    
            var taksitTutariParameter = taksitTutari.HasValue ?
                new ObjectParameter("TaksitTutari", taksitTutari) :
                new ObjectParameter("TaksitTutari", typeof(decimal));
    
            var taksitSayisiParameter = taksitSayisi.HasValue ?
                new ObjectParameter("TaksitSayisi", taksitSayisi) :
                new ObjectParameter("TaksitSayisi", typeof(int));
    
            var saveDateParameter = saveDate.HasValue ?
                new ObjectParameter("SaveDate", saveDate) :
                new ObjectParameter("SaveDate", typeof(System.DateTime));
    
            var saveUserParameter = saveUser != null ?
                new ObjectParameter("SaveUser", saveUser) :
                new ObjectParameter("SaveUser", typeof(string));
    
            // The argument list follows the C# signature order, but matching to the import is by
            // parameter name, so the wrapper stays correct if the order here is rearranged.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("Sp_OdemePlaniEkle", borcAdiParameter, baslangicTarihiParameter, taksitTutariParameter, taksitSayisiParameter, saveDateParameter, saveUserParameter);
        }
    
        /// <summary>
        /// Mirrors Sp_OdemePlaniEkle, with ID added first and EditDate and EditUser in place of
        /// SaveDate and SaveUser. Null values become typed NULL parameters in the same way.
        /// </summary>
        public virtual int Sp_OdemePlaniGuncelle(Nullable<int> iD, string borcAdi, Nullable<System.DateTime> baslangicTarihi, Nullable<decimal> taksitTutari, Nullable<int> taksitSayisi, Nullable<System.DateTime> editDate, string editUser)
        {
            var iDParameter = iD.HasValue ?
                new ObjectParameter("ID", iD) :
                new ObjectParameter("ID", typeof(int));
    
            var borcAdiParameter = borcAdi != null ?
                new ObjectParameter("BorcAdi", borcAdi) :
                new ObjectParameter("BorcAdi", typeof(string));
    
            var baslangicTarihiParameter = baslangicTarihi.HasValue ?
                new ObjectParameter("BaslangicTarihi", baslangicTarihi) :
                new ObjectParameter("BaslangicTarihi", typeof(System.DateTime));
    
            var taksitTutariParameter = taksitTutari.HasValue ?
                new ObjectParameter("TaksitTutari", taksitTutari) :
                new ObjectParameter("TaksitTutari", typeof(decimal));
    
            var taksitSayisiParameter = taksitSayisi.HasValue ?
                new ObjectParameter("TaksitSayisi", taksitSayisi) :
                new ObjectParameter("TaksitSayisi", typeof(int));
    
            var editDateParameter = editDate.HasValue ?
                new ObjectParameter("EditDate", editDate) :
                new ObjectParameter("EditDate", typeof(System.DateTime));
    
            var editUserParameter = editUser != null ?
                new ObjectParameter("EditUser", editUser) :
                new ObjectParameter("EditUser", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("Sp_OdemePlaniGuncelle", iDParameter, borcAdiParameter, baslangicTarihiParameter, taksitTutariParameter, taksitSayisiParameter, editDateParameter, editUserParameter);
        }
    
        /// <summary>
        /// Runs the procedure with only the ID. Rows it changes are not reflected in entities this
        /// context has already loaded, so a set read earlier on the same instance can still hold
        /// the old data.
        /// </summary>
        public virtual int Sp_OdemePlaniSil(Nullable<int> iD)
        {
            var iDParameter = iD.HasValue ?
                new ObjectParameter("ID", iD) :
                new ObjectParameter("ID", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("Sp_OdemePlaniSil", iDParameter);
        }
    
        /// <summary>
        /// Unlike the other writers, this import returns a result set of nullable decimals. The
        /// procedure runs during this call, but its values are read only when the ObjectResult is
        /// enumerated, for example with FirstOrDefault.
        /// </summary>
        public virtual ObjectResult<Nullable<decimal>> SP_PersonelEkle(string adi, string soyadi, string tCKimlikNo, string telefon, string parmakIziNo, Nullable<int> satajyerOkulAdiID, Nullable<int> sinifID, Nullable<int> saveUser)
        {
            var adiParameter = adi != null ?
                new ObjectParameter("Adi", adi) :
                new ObjectParameter("Adi", typeof(string));
    
            var soyadiParameter = soyadi != null ?
                new ObjectParameter("Soyadi", soyadi) :
                new ObjectParameter("Soyadi", typeof(string));
    
            var tCKimlikNoParameter = tCKimlikNo != null ?
                new ObjectParameter("TCKimlikNo", tCKimlikNo) :
                new ObjectParameter("TCKimlikNo", typeof(string));
    
            var telefonParameter = telefon != null ?
                new ObjectParameter("Telefon", telefon) :
                new ObjectParameter("Telefon", typeof(string));
    
            var parmakIziNoParameter = parmakIziNo != null ?
                new ObjectParameter("ParmakIziNo", parmakIziNo) :
                new ObjectParameter("ParmakIziNo", typeof(string));
    
            var satajyerOkulAdiIDParameter = satajyerOkulAdiID.HasValue ?
                new ObjectParameter("SatajyerOkulAdiID", satajyerOkulAdiID) :
                new ObjectParameter("SatajyerOkulAdiID", typeof(int));
    
            var sinifIDParameter = sinifID.HasValue ?
                new ObjectParameter("SinifID", sinifID) :
                new ObjectParameter("SinifID", typeof(int));
    
            // SaveUser is an int here, while wrappers such as SP_AidatHareketEkle take a string.
            // Callers must therefore pass a number to this method, and also to SP_PersonelGuncelle
            // and SP_PersonelSil, whose EditUser is an int too.
            var saveUserParameter = saveUser.HasValue ?
                new ObjectParameter("SaveUser", saveUser) :
                new ObjectParameter("SaveUser", typeof(int));
    
            // The element type is Nullable<decimal>, so a returned row can hold null. Callers
            // should handle both an empty result and a null first value.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<decimal>>("SP_PersonelEkle", adiParameter, soyadiParameter, tCKimlikNoParameter, telefonParameter, parmakIziNoParameter, satajyerOkulAdiIDParameter, sinifIDParameter, saveUserParameter);
        }
    
        /// <summary>
        /// Takes every field of SP_PersonelEkle plus ID, with EditUser as int. Unlike the insert
        /// wrapper, it returns only the affected-row count.
        /// </summary>
        public virtual int SP_PersonelGuncelle(Nullable<int> iD, string adi, string soyadi, string tCKimlikNo, string telefon, string parmakIziNo, Nullable<int> satajyerOkulAdiID, Nullable<int> sinifID, Nullable<int> editUser)
        {
            var iDParameter = iD.HasValue ?
                new ObjectParameter("ID", iD) :
                new ObjectParameter("ID", typeof(int));
    
            var adiParameter = adi != null ?
                new ObjectParameter("Adi", adi) :
                new ObjectParameter("Adi", typeof(string));
    
            var soyadiParameter = soyadi != null ?
                new ObjectParameter("Soyadi", soyadi) :
                new ObjectParameter("Soyadi", typeof(string));
    
            var tCKimlikNoParameter = tCKimlikNo != null ?
                new ObjectParameter("TCKimlikNo", tCKimlikNo) :
                new ObjectParameter("TCKimlikNo", typeof(string));
    
            var telefonParameter = telefon != null ?
                new ObjectParameter("Telefon", telefon) :
                new ObjectParameter("Telefon", typeof(string));
    
            var parmakIziNoParameter = parmakIziNo != null ?
                new ObjectParameter("ParmakIziNo", parmakIziNo) :
                new ObjectParameter("ParmakIziNo", typeof(string));
    
            var satajyerOkulAdiIDParameter = satajyerOkulAdiID.HasValue ?
                new ObjectParameter("SatajyerOkulAdiID", satajyerOkulAdiID) :
                new ObjectParameter("SatajyerOkulAdiID", typeof(int));
    
            var sinifIDParameter = sinifID.HasValue ?
                new ObjectParameter("SinifID", sinifID) :
                new ObjectParameter("SinifID", typeof(int));
    
            var editUserParameter = editUser.HasValue ?
                new ObjectParameter("EditUser", editUser) :
                new ObjectParameter("EditUser", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SP_PersonelGuncelle", iDParameter, adiParameter, soyadiParameter, tCKimlikNoParameter, telefonParameter, parmakIziNoParameter, satajyerOkulAdiIDParameter, sinifIDParameter, editUserParameter);
        }
    
        /// <summary>
        /// Sends EditUser alongside ID, both as nullable ints. Each null becomes a typed NULL
        /// rather than being left out.
        /// </summary>
        public virtual int SP_PersonelSil(Nullable<int> iD, Nullable<int> editUser)
        {
            var iDParameter = iD.HasValue ?
                new ObjectParameter("ID", iD) :
                new ObjectParameter("ID", typeof(int));
    
            var editUserParameter = editUser.HasValue ?
                new ObjectParameter("EditUser", editUser) :
                new ObjectParameter("EditUser", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SP_PersonelSil", iDParameter, editUserParameter);
        }
    
        /// <summary>
        /// new_diagramname is sent as a separate parameter. A null there becomes a typed NULL, just
        /// like the other strings.
        /// </summary>
        public virtual int sp_renamediagram(string diagramname, Nullable<int> owner_id, string new_diagramname)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            var new_diagramnameParameter = new_diagramname != null ?
                new ObjectParameter("new_diagramname", new_diagramname) :
                new ObjectParameter("new_diagramname", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sp_renamediagram", diagramnameParameter, owner_idParameter, new_diagramnameParameter);
        }
    
        /// <summary>
        /// Has the same parameters as SP_AidatHareketEkle: CariID, TanimliAidatID and SaveUser. The
        /// two differ only in the procedure name executed, so calling the wrong wrapper runs the
        /// other procedure without any error from this code.
        /// </summary>
        public virtual int SP_TaksitHarEkle(Nullable<int> cariID, Nullable<int> tanimliAidatID, string saveUser)
        {
            var cariIDParameter = cariID.HasValue ?
                new ObjectParameter("CariID", cariID) :
                new ObjectParameter("CariID", typeof(int));
    
            var tanimliAidatIDParameter = tanimliAidatID.HasValue ?
                new ObjectParameter("TanimliAidatID", tanimliAidatID) :
                new ObjectParameter("TanimliAidatID", typeof(int));
    
            var saveUserParameter = saveUser != null ?
                new ObjectParameter("SaveUser", saveUser) :
                new ObjectParameter("SaveUser", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SP_TaksitHarEkle", cariIDParameter, tanimliAidatIDParameter, saveUserParameter);
        }
    
        /// <summary>
        /// Runs SQL Server's diagram-upgrade procedure with no arguments. Like resimBaytTemizle, it
        /// returns only the provider's reported row count.
        /// </summary>
        public virtual int sp_upgraddiagrams()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sp_upgraddiagrams");
        }
    }
}
