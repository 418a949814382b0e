-- SQLite stand-in of the school database (tables, then views) behind KindergardenDB.ssdl; run it on a new database file.
CREATE TABLE AccessPanelData (
 ID integer PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE AnonsCevapTablosu (
 ID uniqueidentifier NOT NULL,
 SiniftaGosterTabloId int NOT NULL REFERENCES SiniftaGoster2(ID),
 MesajIletildiMi bit NOT NULL,
 AnonsEdildiMi bit NOT NULL,
 IslemZamani datetime NOT NULL,
 ClientId tinyint NOT NULL,
 PRIMARY KEY (ID)
);
CREATE TABLE Cari (
 Id integer PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE Client (
 ID integer PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE ClientDuyurulari (
 ID integer PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE ClientDuyuruMesaji (
 ID integer PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE ClientLog (
 ID integer PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE DonemYili (
 ID integer PRIMARY KEY AUTOINCREMENT,
 DonemYil nvarchar,
 IsActive bit,
 IsView bit,
 CreateDate datetime,
 Guid uniqueidentifier NOT NULL,
 Aktarildi bit NOT NULL
);
CREATE TABLE FaturaHar (
 Id integer PRIMARY KEY AUTOINCREMENT,
 CariId int REFERENCES Cari(Id),
 FaturaNo nvarchar,
 FaturaTarihi datetime NOT NULL,
 Toplam decimal NOT NULL,
 Kdv decimal NOT NULL,
 Iskonto decimal NOT NULL,
 GenelToplam decimal NOT NULL,
 Aciklama nvarchar,
 IslemTip nvarchar,
 OdendiMi bit NOT NULL,
 OdemeTarihi datetime,
 OdenenKasaId int REFERENCES Kasa(Id),
 AktarildiMi bit NOT NULL,
 Guid uniqueidentifier NOT NULL,
 SaveDate datetime NOT NULL,
 EditDate datetime NOT NULL
);
CREATE TABLE Kasa (
 Id integer PRIMARY KEY AUTOINCREMENT,
 Tanim nvarchar,
 HesapNo nvarchar,
 SubeNo nvarchar,
 SubeAdi nvarchar,
 BankaAdi nvarchar,
 Iban nvarchar,
 AcilisBakiye decimal NOT NULL,
 AktarildiMi bit NOT NULL,
 Guid uniqueidentifier NOT NULL,
 SaveDate datetime NOT NULL,
 EditDate datetime NOT NULL,
 ApiKullaniciAdi nvarchar,
 ApiKullaniciSifre nvarchar
);
CREATE TABLE Kisi (
 ID integer PRIMARY KEY AUTOINCREMENT,
 KisiAdi nvarchar,
 KisiSoyadi nvarchar,
 KisiTcKimlikNo nvarchar,
 KisiKayitTarihi datetime,
 KisiAKtif bit,
 KisiTelefon nvarchar,
 KisiAdres nvarchar,
 ParmakIziKod nvarchar,
 KisiEmail nvarchar,
 KisiFoto nvarchar,
 Aktarildi bit NOT NULL,
 Guid uniqueidentifier NOT NULL
);
CREATE TABLE KisiOgrenciListesi (
 ID integer PRIMARY KEY AUTOINCREMENT,
 Kisi_ID int,
 Ogrenci_ID int,
 Yakinlik_ID int,
 SmsGonder bit NOT NULL,
 Aktarildi bit NOT NULL,
 Guid uniqueidentifier NOT NULL,
 KartNo nvarchar,
 KartKullaniyor bit NOT NULL,
 GeciciKartMi bit NOT NULL,
 IslemTarihi datetime,
 GuncellemeTarihi datetime,
 KartKayitTarihi datetime,
 BaskiyaGonderildi bit NOT NULL,
 BaskiyaGonderimTarihi datetime,
 BaskidanGeldi bit NOT NULL,
 BaskidanGelimTarihi datetime,
 KartinSonKullanimTarihi datetime,
 Sifre nvarchar
);
CREATE TABLE KisiOgrenciListesiGrup (
 GrupAdi nvarchar NOT NULL,
 KisiOgrenciListesiId int NOT NULL REFERENCES KisiOgrenciListesi(ID),
 PRIMARY KEY (GrupAdi, KisiOgrenciListesiId)
);
CREATE TABLE KisiOgrenciListesiLog (
 Id integer PRIMARY KEY AUTOINCREMENT,
 GelenID int NOT NULL,
 KartNoEski nvarchar,
 KartNoYeni nvarchar,
 IslemTarihi datetime NOT NULL
);
CREATE TABLE Kullanici (
 ID integer PRIMARY KEY AUTOINCREMENT,
 KullaniciAdi nvarchar,
 KullaniciSifre nvarchar,
 SaveUser nvarchar,
 SaveDate datetime,
 EditUser nvarchar,
 EditDate datetime,
 Sil bit,
 Aktif bit
);
CREATE TABLE KurumBilgisi (
 Id integer PRIMARY KEY AUTOINCREMENT,
 Ad nvarchar,
 Il nvarchar,
 Ilce nvarchar,
 OkulTip nvarchar,
 KurumKodu nvarchar,
 OkulTel nvarchar,
 OkulCepTel nvarchar,
 OkulMailAdresi nvarchar,
 MudurAd nvarchar,
 MudurCepTel nvarchar,
 MudurYrdm nvarchar,
 MudurYrdmCepTel nvarchar,
 MemurAd nvarchar,
 MemurCepTel nvarchar,
 IlgiliKisiAd nvarchar,
 IlgiliKisiCepTel nvarchar,
 Enlem nvarchar,
 Boylam nvarchar,
 UzaklikAyari nvarchar,
 Guid uniqueidentifier NOT NULL,
 Aktarildi bit NOT NULL,
 KartTuru nvarchar
);
CREATE TABLE LogAnonsEdilenler (
 ID integer PRIMARY KEY AUTOINCREMENT,
 Kisi_ID int,
 Ogrenci_ID int,
 Sinif_ID int,
 Yakinlik_ID int,
 OkunmaTarihi datetime,
 OkunanSinifGuidID nvarchar
);
CREATE TABLE LogIslemDetay (
 Id integer PRIMARY KEY AUTOINCREMENT,
 IslemTarihi datetime NOT NULL,
 Icerik nvarchar
);
CREATE TABLE LogSmsGonderim (
 Id integer PRIMARY KEY AUTOINCREMENT,
 SmsBilgiID int NOT NULL,
 GonderimDetay nvarchar,
 GonderimID nvarchar,
 UserID int NOT NULL,
 GonderimTarihi datetime NOT NULL,
 Icerik nvarchar
);
CREATE TABLE LogTBLTaksitliOdeme (
 ID integer PRIMARY KEY AUTOINCREMENT,
 CariID int,
 OdemePlaniID int,
 SatirID int NOT NULL,
 TaksitSayisi tinyint,
 Borc decimal,
 Alacak decimal,
 MakbuzNo nvarchar,
 VadeTarihi datetime,
 OdemeTarihi datetime,
 Aciklama nvarchar,
 SaveUser int,
 SaveDate datetime,
 EditUser int,
 EditDate datetime,
 MuafTutar decimal NOT NULL,
 MuafSatir bit NOT NULL,
 Guid uniqueidentifier,
 Islem nvarchar
);
CREATE TABLE Ogrenci (
 ID integer PRIMARY KEY AUTOINCREMENT,
 OgrenciAdi nvarchar,
 OgrenciSoyad nvarchar,
 OgrenciTcKimlikNo nvarchar,
 OgrenciFoto nvarchar,
 OgrenciSes nvarchar,
 OzelDurum nvarchar,
 OgrenciCinsiyet bit,
 OgrenciDogumTarihi datetime,
 OgrenciKayitTarihi datetime,
 OgrenciDonemYili_ID int REFERENCES DonemYili(ID),
 OgrenciDurum_ID int REFERENCES OgrenciDurum(ID),
 Sinif_ID int REFERENCES Sinif(ID),
 UpdateDate datetime,
 Arsiv bit,
 OgrenciNo smallint,
 MuafOdeme bit NOT NULL,
 Aktarildi bit NOT NULL,
 Guid uniqueidentifier NOT NULL,
 OgrenimSekli tinyint,
 Aciklama nvarchar
);
CREATE TABLE OgrenciArsiv (
 ID integer PRIMARY KEY AUTOINCREMENT,
 OgrenciAdi nvarchar,
 OgrenciSoyad nvarchar,
 OgrenciTcKimlikNo nvarchar,
 OgrenciFoto nvarchar,
 OgrenciSes nvarchar,
 OzelDurum nvarchar,
 OgrenciCinsiyet bit,
 OgrenciDogumTarihi datetime,
 OgrenciKayitTarihi datetime,
 OgrenciDonemYili_ID int,
 OgrenciDurum_ID int,
 Sinif_ID int
);
CREATE TABLE OgrenciDurum (
 ID integer PRIMARY KEY AUTOINCREMENT,
 OgrenciDurumu nvarchar,
 Guid uniqueidentifier NOT NULL,
 Aktarildi bit NOT NULL
);
CREATE TABLE OkulAltGrupAdlari (
 ID integer PRIMARY KEY AUTOINCREMENT,
 AltGrupAdi nvarchar,
 UstGrupID int
);
CREATE TABLE OkulUstGrupAdlari (
 ID integer PRIMARY KEY AUTOINCREMENT,
 UstGrupAdi nvarchar
);
CREATE TABLE Personel (
 ID integer PRIMARY KEY AUTOINCREMENT,
 Adi nvarchar,
 Soyadi nvarchar,
 TCKimlikNo nvarchar,
 Telefon nvarchar,
 ParmakIziNo nvarchar,
 SatajyerOkulAdiID int,
 SinifID int,
 IsDelete bit,
 SaveUser int,
 SaveDate datetime,
 EditUser int,
 EditDate datetime,
 PersonelTip nvarchar,
 SmsGonder bit NOT NULL,
 Aktarildi bit NOT NULL,
 IsStaff bit NOT NULL,
 IsAdmin bit NOT NULL
);
CREATE TABLE PersonelHar (
 ID integer PRIMARY KEY AUTOINCREMENT,
 PersonelID int,
 GirisCikis bit,
 Tarih datetime,
 OkutanKisiResim uniqueidentifier,
 GecisNo nvarchar,
 Aktarildi bit NOT NULL
);
CREATE TABLE ShiftTable (
 ID integer PRIMARY KEY AUTOINCREMENT,
 Kisi_ID int REFERENCES Kisi(ID),
 Ogrenci_ID int,
 Sinif_ID int REFERENCES Sinif(ID),
 Yakinlik_ID int,
 Tarih datetime,
 GirisCkis bit,
 GeldiGelmedi bit,
 Donem nvarchar,
 GecisNo nvarchar,
 OkuyucuTip nvarchar,
 GelenKisiResimGuid uniqueidentifier
);
CREATE TABLE Sinif (
 ID integer PRIMARY KEY AUTOINCREMENT,
 SinifAdi nvarchar,
 KontejyanSayisi tinyint,
 Guid uniqueidentifier NOT NULL,
 Aktarildi bit NOT NULL
);
CREATE TABLE SiniftaGoster (
 ID integer PRIMARY KEY AUTOINCREMENT,
 Kisi_ID int,
 Ogrenci_ID int,
 Sinif_ID int,
 Yakinlik_ID int,
 SinifGoster bit,
 LobiGoster bit,
 Tarih datetime,
 GelenKisiResimGuid uniqueidentifier
);
CREATE TABLE SiniftaGoster2 (
 ID integer PRIMARY KEY AUTOINCREMENT,
 Kisi_ID int,
 Ogrenci_ID int,
 Sinif_ID int,
 Yakinlik_ID int,
 SinifGoster bit,
 LobiGoster bit,
 Tarih datetime,
 GelenKisiResimGuid uniqueidentifier,
 OgrenciSes blob,
 OgrenciFoto blob,
 KisiFoto blob,
 GelenKisiFoto blob
);
CREATE TABLE SmsBilgi (
 Id integer PRIMARY KEY AUTOINCREMENT,
 KullaniciAdi nvarchar,
 KullaniciSifre nvarchar,
 Baslik nvarchar,
 Servis nvarchar,
 Silindi bit,
 Aktif bit,
 SaveUser nvarchar,
 SaveDate datetime,
 EditUser nvarchar,
 EditDate datetime
);
CREATE TABLE sysdiagrams (
 name nvarchar NOT NULL,
 principal_id int NOT NULL,
 diagram_id integer PRIMARY KEY AUTOINCREMENT,
 version int,
 definition blob,
 UNIQUE (principal_id, name)
);
CREATE TABLE TBLAidatHareket (
 ID integer PRIMARY KEY AUTOINCREMENT,
 CariID int,
 TanimliAidatID int,
 Tutar decimal,
 TaksitSayisi tinyint,
 VadeTarihi datetime,
 OdendiMi bit,
 OdenmeTarihi datetime,
 MakbuzNo nvarchar,
 Aciklama nvarchar,
 SaveUser nvarchar,
 SaveDate datetime,
 EditUser nvarchar,
 EditDate datetime
);
CREATE TABLE TBLCariHar (
 ID integer PRIMARY KEY AUTOINCREMENT,
 Borc decimal,
 Alacak decimal,
 AidatHarID int,
 CariID int,
 Tip nvarchar,
 Aciklama nvarchar,
 SaveUser nvarchar,
 SaveDate datetime,
 EditUser nvarchar,
 EditDate datetime
);
CREATE TABLE TBLCihazKayitlari (
 Id integer PRIMARY KEY AUTOINCREMENT,
 UserID nvarchar,
 Name nvarchar,
 FingerIndex int,
 tmpData nvarchar,
 Privilege int,
 Password nvarchar,
 Ennabled bit,
 Flag int,
 AktarimTarih datetime NOT NULL
);
CREATE TABLE TBLCihazlar (
 Id integer PRIMARY KEY AUTOINCREMENT,
 Adi nvarchar,
 CihazID tinyint NOT NULL,
 BaglantiTip tinyint NOT NULL,
 BaglantiComPort nvarchar,
 BaglantiIp nvarchar,
 BaglantiIpPort nvarchar,
 BaglantiBoudRate nvarchar,
 BaglantiSifresi nvarchar,
 AktifCihaz bit NOT NULL,
 SilinmisMi bit NOT NULL,
 AktifMi bit NOT NULL,
 Donem tinyint NOT NULL
);
CREATE TABLE TBLOdemePlani (
 ID integer PRIMARY KEY AUTOINCREMENT,
 BorcAdi nvarchar,
 BaslangicTarihi datetime,
 TaksitTutari decimal NOT NULL,
 TaksitSayisi int,
 SaveUser nvarchar,
 SaveDate datetime,
 EditUser nvarchar,
 EditDate datetime,
 KasaId int,
 Aktarildi bit NOT NULL
);
CREATE TABLE TBLOgrenciHar (
 Id uniqueidentifier NOT NULL,
 KisiID int REFERENCES Kisi(ID),
 OgrenciID int REFERENCES Ogrenci(ID),
 SinifID int REFERENCES Sinif(ID),
 YakinlikID int REFERENCES Yakinlik(ID),
 Tarih datetime,
 GirisCkis bit,
 Donem nvarchar,
 GecisNo nvarchar,
 OkuyucuTip nvarchar,
 ResimGuidId uniqueidentifier,
 Aktarildi bit NOT NULL,
 PRIMARY KEY (Id)
);
CREATE TABLE TBLOgrenciOnKayit (
 Id integer PRIMARY KEY AUTOINCREMENT,
 OgrAd nvarchar,
 OgrSoyad nvarchar,
 OgrTc nvarchar,
 OgrCinsiyet bit,
 OgrDogumTarih datetime,
 OgrOzelDurum nvarchar,
 AnneAdSoyad nvarchar,
 AnneTel nvarchar,
 BabaAdSoyad nvarchar,
 Babatel nvarchar,
 KayitYil nvarchar,
 CreateDate datetime
);
CREATE TABLE TBLProgramAyarlari (
 Id integer PRIMARY KEY AUTOINCREMENT,
 Tip tinyint NOT NULL,
 IslemAdi nvarchar,
 IslemDegeri nvarchar,
 IslemIcerigi nvarchar,
 Modul nvarchar,
 Yetki nvarchar,
 Aciklama nvarchar,
 Parent int
);
CREATE TABLE TempAnonsEdilenler (
 Id integer PRIMARY KEY AUTOINCREMENT,
 SatirID int,
 SinifGuidID nvarchar,
 Tarih datetime
);
CREATE TABLE Yakinlik (
 ID integer PRIMARY KEY AUTOINCREMENT,
 DurumAd nvarchar
);
CREATE TABLE BankaHareketleri (
 ID integer PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE TBLTaksitliOdeme (
 ID integer PRIMARY KEY AUTOINCREMENT,
 CariID int,
 OdemePlaniID int,
 TaksitSayisi tinyint,
 Borc decimal,
 Alacak decimal,
 MakbuzNo nvarchar,
 VadeTarihi datetime,
 OdemeTarihi datetime,
 Aciklama nvarchar,
 SaveUser int,
 SaveDate datetime,
 EditUser int,
 EditDate datetime,
 MuafTutar decimal NOT NULL,
 MuafSatir bit NOT NULL,
 Aktarildi bit NOT NULL
);
CREATE TABLE YemekListesi (
 ID integer PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE OkuyucuCihaz (
 Id integer PRIMARY KEY AUTOINCREMENT,
 CihazTanimi nvarchar,
 KapiCalismaSekli nvarchar,
 CihazModel nvarchar,
 CihazId nvarchar,
 BaglantiSekli nvarchar,
 BaglantiPort nvarchar,
 Baudrate nvarchar,
 BaglantiIp nvarchar,
 BaglantiIpPort nvarchar,
 BaglantiTimeOut nvarchar,
 KayitTarihi datetime NOT NULL,
 GuncellemeTarihi datetime NOT NULL,
 Aktif bit NOT NULL,
 Silinmis bit NOT NULL,
 AnonsAktif bit NOT NULL,
 KapiAcmaAktif bit NOT NULL,
 ZamanKontrolAktif bit NOT NULL,
 TetikCihazId int,
 GecisYetkiTuru nvarchar,
 OkuyucuTipi nvarchar,
 RoleVarMi bit NOT NULL,
 BaglantiSifresi nvarchar
);
CREATE TABLE OkuyucuCihazAktifSaatleri (
 Id integer PRIMARY KEY AUTOINCREMENT,
 HaftaninGunleri nvarchar,
 BaslangicTarihSaat datetime,
 BitisTarihSaat datetime,
 CihazId int NOT NULL
);
CREATE TABLE DonemYiliKurumBilgisi (
 DonemYili_ID int NOT NULL REFERENCES DonemYili(ID),
 KurumBilgisi_Id int NOT NULL REFERENCES KurumBilgisi(Id),
 PRIMARY KEY (DonemYili_ID, KurumBilgisi_Id)
);
CREATE VIEW VW_LogGonderilenSMS AS SELECT b.KullaniciAdi AS SmsKullaniciAdi, b.Servis, b.Baslik, u.KullaniciAdi AS PrgKullaniciAdi, l.GonderimTarihi, l.GonderimDetay, l.GonderimID, l.Id AS LogsmsGonderimID, l.SmsBilgiID, l.UserID, l.Icerik
FROM LogSmsGonderim l JOIN SmsBilgi b ON b.Id = l.SmsBilgiID JOIN Kullanici u ON u.ID = l.UserID;
CREATE VIEW VW_RPCariHar AS SELECT t.Borc, t.Alacak, IFNULL(t.Borc, 0) - IFNULL(t.Alacak, 0) AS ToplamTutar, t.ID FROM TBLCariHar t;
CREATE VIEW VW_RPOgrenciGirisHar AS SELECT h.ID, h.Kisi_ID, k.ParmakIziKod, h.Ogrenci_ID, h.Sinif_ID, h.Yakinlik_ID, k.KisiAdi, k.KisiSoyadi, y.DurumAd, o.OgrenciAdi, o.OgrenciSoyad, s.SinifAdi, h.Tarih,
 CASE h.GirisCkis WHEN 1 THEN 'Giriş' WHEN 0 THEN 'Çıkış' END AS GirisCikis, CASE h.GeldiGelmedi WHEN 1 THEN 'Geldi' WHEN 0 THEN 'Gelmedi' END AS GeldiGelmedi,
 o.OgrenciDurum_ID, h.GecisNo, h.GirisCkis, h.GeldiGelmedi AS Expr1, h.Donem, h.GelenKisiResimGuid, h.OkuyucuTip
FROM ShiftTable h LEFT JOIN Kisi k ON k.ID = h.Kisi_ID LEFT JOIN Ogrenci o ON o.ID = h.Ogrenci_ID LEFT JOIN Sinif s ON s.ID = h.Sinif_ID LEFT JOIN Yakinlik y ON y.ID = h.Yakinlik_ID;
CREATE VIEW VW_SinifDoluluk AS SELECT CAST(COUNT(o.ID) AS nvarchar) AS OgrSayisi, s.KontejyanSayisi, s.SinifAdi, o.Sinif_ID, s.ID FROM Sinif s LEFT JOIN Ogrenci o ON o.Sinif_ID = s.ID GROUP BY s.ID;
CREATE VIEW VW_SmsDogumGunuOlanOgrenciler AS SELECT o.OgrenciAdi, o.OgrenciSoyad, CASE o.OgrenciCinsiyet WHEN 1 THEN 'Erkek' WHEN 0 THEN 'Kız' END AS OgrenciCinsiyet, s.SinifAdi, od.OgrenciDurumu, d.DonemYil, o.OgrenciDogumTarihi, o.OzelDurum, o.OgrenciTcKimlikNo, o.OgrenciFoto, o.OgrenciSes, o.OgrenciKayitTarihi, o.OgrenciDonemYili_ID, o.OgrenciDurum_ID, o.Sinif_ID, d.IsActive AS AktifDonemYili,
 k.ID AS KisiID, y.ID AS YakinlikID, k.KisiAdi, k.KisiSoyadi, k.KisiTelefon, CASE k.KisiAKtif WHEN 1 THEN 'Aktif' ELSE 'Pasif' END AS KisiAktif, y.DurumAd, o.ID AS OgrenciID, l.SmsGonder
FROM KisiOgrenciListesi l JOIN Kisi k ON k.ID = l.Kisi_ID JOIN Yakinlik y ON y.ID = l.Yakinlik_ID JOIN Ogrenci o ON o.ID = l.Ogrenci_ID LEFT JOIN Sinif s ON s.ID = o.Sinif_ID LEFT JOIN OgrenciDurum od ON od.ID = o.OgrenciDurum_ID LEFT JOIN DonemYili d ON d.ID = o.OgrenciDonemYili_ID
WHERE strftime('%m-%d', o.OgrenciDogumTarihi) = strftime('%m-%d', 'now', 'localtime');
CREATE VIEW VW_SmsVeliList AS SELECT k.KisiAdi, k.KisiSoyadi, y.DurumAd AS Yakinlik, CASE k.KisiAKtif WHEN 1 THEN 'Aktif' ELSE 'Pasif' END AS VeliDurum, k.KisiTelefon, d.DonemYil, CASE d.IsActive WHEN 1 THEN 'Evet' ELSE 'Hayır' END AS AktifYil, k.ID AS KisiID, k.KisiAKtif
FROM KisiOgrenciListesi l JOIN Kisi k ON k.ID = l.Kisi_ID LEFT JOIN Yakinlik y ON y.ID = l.Yakinlik_ID LEFT JOIN Ogrenci o ON o.ID = l.Ogrenci_ID LEFT JOIN DonemYili d ON d.ID = o.OgrenciDonemYili_ID;
CREATE VIEW VW_SmsVeliListesiTum AS SELECT k.ID AS KisiID, k.KisiAdi, k.KisiSoyadi, k.KisiTelefon, CASE k.KisiAKtif WHEN 1 THEN 'Aktif' ELSE 'Pasif' END AS VeliDurum, k.KisiAKtif, k.KisiTcKimlikNo, k.KisiAdres, k.ParmakIziKod, k.KisiKayitTarihi FROM Kisi k;
CREATE VIEW VW_VeliListesi2 AS SELECT ID FROM Kisi;
CREATE VIEW VWAidatHareketleri AS SELECT CASE strftime('%m', a.VadeTarihi) WHEN '01' THEN 'Ocak' WHEN '02' THEN 'Şubat' WHEN '03' THEN 'Mart' WHEN '04' THEN 'Nisan' WHEN '05' THEN 'Mayıs' WHEN '06' THEN 'Haziran' WHEN '07' THEN 'Temmuz' WHEN '08' THEN 'Ağustos' WHEN '09' THEN 'Eylül' WHEN '10' THEN 'Ekim' WHEN '11' THEN 'Kasım' WHEN '12' THEN 'Aralık' END AS AyIsim,
 a.ID, a.CariID, a.TanimliAidatID, p.BorcAdi, a.Tutar, a.TaksitSayisi, a.VadeTarihi, a.OdendiMi, a.MakbuzNo, a.Aciklama, o.OgrenciAdi, o.OgrenciSoyad,
 CASE a.OdendiMi WHEN 1 THEN 'Ödendi' ELSE 'Ödenmedi' END AS OdemeDurumu, a.OdenmeTarihi
FROM TBLAidatHareket a LEFT JOIN TBLOdemePlani p ON p.ID = a.TanimliAidatID LEFT JOIN Ogrenci o ON o.ID = a.CariID;
CREATE VIEW VWAtamaYapilmamisOgrenciler AS SELECT o.ID, o.OgrenciAdi, o.OgrenciSoyad, o.OgrenciTcKimlikNo, CASE o.OgrenciCinsiyet WHEN 1 THEN 'Erkek' WHEN 0 THEN 'Kız' END AS OgrenciCinsiyet, od.OgrenciDurumu, d.DonemYil, s.SinifAdi, o.OgrenciDogumTarihi
FROM Ogrenci o LEFT JOIN Sinif s ON s.ID = o.Sinif_ID LEFT JOIN OgrenciDurum od ON od.ID = o.OgrenciDurum_ID LEFT JOIN DonemYili d ON d.ID = o.OgrenciDonemYili_ID
WHERE o.ID NOT IN (SELECT Ogrenci_ID FROM KisiOgrenciListesi WHERE Ogrenci_ID IS NOT NULL);
CREATE VIEW VWCariHar AS SELECT ID, Borc, Alacak AS Alacak2, Tip, Aciklama, SaveUser, SaveDate, EditUser, EditDate, CariID, AidatHarID FROM TBLCariHar;
CREATE VIEW VWKisiListesi AS SELECT k.ID, k.KisiAdi, k.KisiSoyadi, k.KisiTcKimlikNo, k.KisiKayitTarihi, k.KisiTelefon, k.KisiAdres, k.ParmakIziKod, k.KisiEmail, k.KisiFoto, CASE k.KisiAKtif WHEN 1 THEN 'Aktif' ELSE 'Pasif' END AS KisiAKtif FROM Kisi k;
CREATE VIEW VWKisiV2 AS SELECT k.ID, k.KisiAdi, k.KisiSoyadi, l.Yakinlik_ID, y.DurumAd FROM Kisi k LEFT JOIN KisiOgrenciListesi l ON l.Kisi_ID = k.ID LEFT JOIN Yakinlik y ON y.ID = l.Yakinlik_ID;
CREATE VIEW VWOdemePlaniListesi AS SELECT ID, BorcAdi, TaksitTutari, TaksitSayisi, TaksitTutari * TaksitSayisi AS ToplamTutar, BaslangicTarihi FROM TBLOdemePlani;
CREATE VIEW VWOgrenciAktarimListesi AS SELECT o.ID, o.OgrenciAdi, o.OgrenciSoyad, d.DonemYil, od.OgrenciDurumu, s.SinifAdi FROM Ogrenci o LEFT JOIN Sinif s ON s.ID = o.Sinif_ID LEFT JOIN OgrenciDurum od ON od.ID = o.OgrenciDurum_ID LEFT JOIN DonemYili d ON d.ID = o.OgrenciDonemYili_ID;
CREATE VIEW VWOgrenciListesi AS SELECT o.ID, o.OgrenciAdi, o.OgrenciSoyad, CASE o.OgrenciCinsiyet WHEN 1 THEN 'Erkek' WHEN 0 THEN 'Kız' END AS OgrenciCinsiyet, s.SinifAdi, od.OgrenciDurumu, d.DonemYil, o.OgrenciDogumTarihi, o.OzelDurum, o.OgrenciTcKimlikNo, o.OgrenciFoto, o.OgrenciSes, o.OgrenciKayitTarihi, o.OgrenciDonemYili_ID, o.OgrenciDurum_ID, o.Sinif_ID,
 d.IsActive AS AktifDonemYili, o.Arsiv, o.UpdateDate, o.OgrenciNo, o.MuafOdeme, o.OgrenimSekli, o.Aciklama
FROM Ogrenci o LEFT JOIN Sinif s ON s.ID = o.Sinif_ID LEFT JOIN OgrenciDurum od ON od.ID = o.OgrenciDurum_ID LEFT JOIN DonemYili d ON d.ID = o.OgrenciDonemYili_ID;
CREATE VIEW VWOgrenciListesiArsiv AS SELECT o.ID, o.OgrenciAdi, o.OgrenciSoyad, CASE o.OgrenciCinsiyet WHEN 1 THEN 'Erkek' WHEN 0 THEN 'Kız' END AS OgrenciCinsiyet, s.SinifAdi, od.OgrenciDurumu, d.DonemYil, o.OgrenciDogumTarihi, o.OzelDurum, o.OgrenciTcKimlikNo, o.OgrenciFoto, o.OgrenciSes, o.OgrenciKayitTarihi, o.OgrenciDonemYili_ID, o.OgrenciDurum_ID, o.Sinif_ID
FROM OgrenciArsiv o LEFT JOIN Sinif s ON s.ID = o.Sinif_ID LEFT JOIN OgrenciDurum od ON od.ID = o.OgrenciDurum_ID LEFT JOIN DonemYili d ON d.ID = o.OgrenciDonemYili_ID;
CREATE VIEW VWOkulGrupListesi AS SELECT u.UstGrupAdi, a.AltGrupAdi, u.ID AS UstID, a.ID AS AltID FROM OkulUstGrupAdlari u LEFT JOIN OkulAltGrupAdlari a ON a.UstGrupID = u.ID;
CREATE VIEW VWPersonelHar AS SELECT h.ID, h.PersonelID, p.Adi, p.Soyadi, CASE h.GirisCikis WHEN 1 THEN 'Giriş' WHEN 0 THEN 'Çıkış' END AS GirisCikis, h.Tarih, p.TCKimlikNo, p.Telefon, p.ParmakIziNo, p.IsDelete, a.AltGrupAdi, u.UstGrupAdi, s.SinifAdi
FROM PersonelHar h LEFT JOIN Personel p ON p.ID = h.PersonelID LEFT JOIN OkulAltGrupAdlari a ON a.ID = p.SatajyerOkulAdiID LEFT JOIN OkulUstGrupAdlari u ON u.ID = a.UstGrupID LEFT JOIN Sinif s ON s.ID = p.SinifID;
CREATE VIEW VWPersonelListesi AS SELECT p.ID, p.Adi, p.Soyadi, p.TCKimlikNo, p.Telefon, p.ParmakIziNo, p.SatajyerOkulAdiID AS AltOkulID, p.SinifID, a.AltGrupAdi, s.SinifAdi, u.UstGrupAdi, p.IsDelete
FROM Personel p LEFT JOIN OkulAltGrupAdlari a ON a.ID = p.SatajyerOkulAdiID LEFT JOIN OkulUstGrupAdlari u ON u.ID = a.UstGrupID LEFT JOIN Sinif s ON s.ID = p.SinifID;
CREATE VIEW vwSiniflar AS SELECT ID, SinifAdi FROM Sinif;
CREATE VIEW VWSiniftaGoster AS SELECT g.ID, k.KisiAdi, k.KisiSoyadi, o.OgrenciAdi, o.OgrenciSoyad, s.SinifAdi, y.DurumAd, g.SinifGoster, g.LobiGoster, g.Tarih, k.KisiFoto, o.OgrenciFoto, o.OgrenciSes, g.Kisi_ID, g.Ogrenci_ID, g.Sinif_ID, g.Yakinlik_ID, g.GelenKisiResimGuid
FROM SiniftaGoster g LEFT JOIN Kisi k ON k.ID = g.Kisi_ID LEFT JOIN Ogrenci o ON o.ID = g.Ogrenci_ID LEFT JOIN Sinif s ON s.ID = g.Sinif_ID LEFT JOIN Yakinlik y ON y.ID = g.Yakinlik_ID;
CREATE VIEW VwSiniftaGoster_V2 AS SELECT c.ID AS Expr1, c.SiniftaGosterTabloId, c.MesajIletildiMi, c.AnonsEdildiMi, c.IslemZamani, g.ID, k.KisiAdi, k.KisiSoyadi, o.OgrenciAdi, o.OgrenciSoyad, s.SinifAdi, y.DurumAd, g.SinifGoster, g.LobiGoster, g.Tarih, g.Kisi_ID, g.Ogrenci_ID, g.Sinif_ID, g.Yakinlik_ID, g.GelenKisiResimGuid,
 g.OgrenciFoto AS OgrenciFotoByte, g.KisiFoto AS KisiFotoByte, g.GelenKisiFoto AS GelenKisiFotoByte, g.OgrenciSes AS OgrenciSesByte, c.ClientId
FROM AnonsCevapTablosu c LEFT JOIN SiniftaGoster2 g ON g.ID = c.SiniftaGosterTabloId LEFT JOIN Kisi k ON k.ID = g.Kisi_ID LEFT JOIN Ogrenci o ON o.ID = g.Ogrenci_ID LEFT JOIN Sinif s ON s.ID = g.Sinif_ID LEFT JOIN Yakinlik y ON y.ID = g.Yakinlik_ID;
CREATE VIEW VWSiniftaGoster2 AS SELECT g.ID, k.KisiAdi, k.KisiSoyadi, o.OgrenciAdi, o.OgrenciSoyad, s.SinifAdi, y.DurumAd, g.SinifGoster, g.LobiGoster, g.Tarih, g.Kisi_ID, g.Ogrenci_ID, g.Sinif_ID, g.Yakinlik_ID, g.GelenKisiResimGuid,
 g.OgrenciFoto AS OgrenciFotoByte, g.KisiFoto AS KisiFotoByte, g.GelenKisiFoto AS GelenKisiFotoByte, g.OgrenciSes AS OgrenciSesByte
FROM SiniftaGoster2 g LEFT JOIN Kisi k ON k.ID = g.Kisi_ID LEFT JOIN Ogrenci o ON o.ID = g.Ogrenci_ID LEFT JOIN Sinif s ON s.ID = g.Sinif_ID LEFT JOIN Yakinlik y ON y.ID = g.Yakinlik_ID;
CREATE VIEW VWTaksitBorcDetaySMS AS SELECT t.ID, t.CariID, p.BorcAdi, o.OgrenciAdi, o.OgrenciSoyad, t.OdemePlaniID, t.TaksitSayisi, t.Borc, t.Alacak, IFNULL(t.Borc, 0) - IFNULL(t.Alacak, 0) AS Bakiye, t.MakbuzNo, t.VadeTarihi, t.OdemeTarihi, t.Aciklama, o.Aciklama AS Expr2, CASE strftime('%m', t.VadeTarihi) WHEN '01' THEN 'Ocak' WHEN '02' THEN 'Şubat' WHEN '03' THEN 'Mart' WHEN '04' THEN 'Nisan' WHEN '05' THEN 'Mayıs' WHEN '06' THEN 'Haziran' WHEN '07' THEN 'Temmuz' WHEN '08' THEN 'Ağustos' WHEN '09' THEN 'Eylül' WHEN '10' THEN 'Ekim' WHEN '11' THEN 'Kasım' WHEN '12' THEN 'Aralık' END AS Aylar,
 s.SinifAdi, o.ID AS Expr4, k.ID AS Expr5, k.KisiAdi, k.KisiSoyadi, k.KisiTelefon, t.MuafTutar, o.MuafOdeme
FROM TBLTaksitliOdeme t JOIN Ogrenci o ON o.ID = t.CariID LEFT JOIN TBLOdemePlani p ON p.ID = t.OdemePlaniID LEFT JOIN Sinif s ON s.ID = o.Sinif_ID LEFT JOIN KisiOgrenciListesi l ON l.Ogrenci_ID = o.ID LEFT JOIN Kisi k ON k.ID = l.Kisi_ID;
CREATE VIEW VWTaksitListesi AS SELECT t.ID, t.CariID, p.BorcAdi, o.OgrenciAdi, o.OgrenciSoyad, t.OdemePlaniID, t.TaksitSayisi, t.Borc, t.Alacak, IFNULL(t.Borc, 0) - IFNULL(t.Alacak, 0) AS Bakiye, t.MakbuzNo, t.VadeTarihi, t.OdemeTarihi, t.Aciklama, CASE WHEN IFNULL(t.Borc, 0) - IFNULL(t.Alacak, 0) <= 0 THEN 'Ödendi' ELSE 'Ödenmedi' END AS OdemeDurumu,
 CASE strftime('%m', t.VadeTarihi) WHEN '01' THEN 'Ocak' WHEN '02' THEN 'Şubat' WHEN '03' THEN 'Mart' WHEN '04' THEN 'Nisan' WHEN '05' THEN 'Mayıs' WHEN '06' THEN 'Haziran' WHEN '07' THEN 'Temmuz' WHEN '08' THEN 'Ağustos' WHEN '09' THEN 'Eylül' WHEN '10' THEN 'Ekim' WHEN '11' THEN 'Kasım' WHEN '12' THEN 'Aralık' END AS AyIsim,
 s.SinifAdi, o.OgrenciDurum_ID, t.EditDate, t.MuafTutar, o.MuafOdeme, t.MuafSatir, t.SaveDate AS TaksitSaveDate, o.OgrenciTcKimlikNo, o.Aciklama AS OgrenciAciklama
FROM TBLTaksitliOdeme t JOIN Ogrenci o ON o.ID = t.CariID LEFT JOIN TBLOdemePlani p ON p.ID = t.OdemePlaniID LEFT JOIN Sinif s ON s.ID = o.Sinif_ID;
CREATE VIEW WVParmakIziOlanKisiler AS SELECT ID FROM Kisi WHERE ParmakIziKod IS NOT NULL;
CREATE VIEW VWKioskGiris AS SELECT l.ID, k.ID AS KisiID, k.KisiAdi, k.KisiSoyadi, o.ID AS OgrID, o.OgrenciAdi, o.OgrenciSoyad, o.Sinif_ID, s.SinifAdi, l.Yakinlik_ID, y.DurumAd, k.ParmakIziKod, k.KisiAKtif, o.OgrenciFoto, k.KisiFoto,
 o.OgrenciTcKimlikNo, o.OgrenciSes, o.OzelDurum, o.OgrenciCinsiyet, o.OgrenciDogumTarihi, o.OgrenciKayitTarihi, od.OgrenciDurumu, o.OgrenciDurum_ID, d.DonemYil, d.IsActive, o.OgrenciDonemYili_ID, d.ID AS DonemYili_Id,
 k.KisiTelefon, l.SmsGonder, l.KartNo, l.Aktarildi, o.OgrenimSekli, g.GrupAdi, l.KartKullaniyor, l.KartinSonKullanimTarihi, l.Sifre
FROM KisiOgrenciListesi l JOIN Kisi k ON k.ID = l.Kisi_ID JOIN Ogrenci o ON o.ID = l.Ogrenci_ID JOIN DonemYili d ON d.ID = o.OgrenciDonemYili_ID LEFT JOIN Sinif s ON s.ID = o.Sinif_ID
 LEFT JOIN Yakinlik y ON y.ID = l.Yakinlik_ID LEFT JOIN OgrenciDurum od ON od.ID = o.OgrenciDurum_ID LEFT JOIN KisiOgrenciListesiGrup g ON g.KisiOgrenciListesiId = l.ID;
CREATE VIEW VW_VeliListesi AS SELECT ID FROM Kisi;
CREATE VIEW VwTaksitOdemesiGecenler AS SELECT t.ID, t.CariID, p.BorcAdi, o.OgrenciAdi, o.OgrenciSoyad, t.OdemePlaniID, t.TaksitSayisi, t.Borc, t.Alacak, IFNULL(t.Borc, 0) - IFNULL(t.Alacak, 0) AS Bakiye, t.MakbuzNo, t.VadeTarihi, t.OdemeTarihi, t.Aciklama, CASE WHEN IFNULL(t.Borc, 0) - IFNULL(t.Alacak, 0) <= 0 THEN 'Ödendi' ELSE 'Ödenmedi' END AS OdemeDurumu,
 CASE strftime('%m', t.VadeTarihi) WHEN '01' THEN 'Ocak' WHEN '02' THEN 'Şubat' WHEN '03' THEN 'Mart' WHEN '04' THEN 'Nisan' WHEN '05' THEN 'Mayıs' WHEN '06' THEN 'Haziran' WHEN '07' THEN 'Temmuz' WHEN '08' THEN 'Ağustos' WHEN '09' THEN 'Eylül' WHEN '10' THEN 'Ekim' WHEN '11' THEN 'Kasım' WHEN '12' THEN 'Aralık' END AS AyIsim,
 s.SinifAdi, o.OgrenciDurum_ID, t.EditDate, t.MuafTutar, o.MuafOdeme, t.MuafSatir, o.OgrenciTcKimlikNo, o.Aciklama AS OgrenciAciklama
FROM TBLTaksitliOdeme t JOIN Ogrenci o ON o.ID = t.CariID LEFT JOIN TBLOdemePlani p ON p.ID = t.OdemePlaniID LEFT JOIN Sinif s ON s.ID = o.Sinif_ID
WHERE t.VadeTarihi < datetime('now', 'localtime') AND IFNULL(t.Borc, 0) - IFNULL(t.Alacak, 0) > 0;
CREATE VIEW VW_MobilTaksitHareket AS SELECT l.Kisi_ID, l.Ogrenci_ID, l.SmsGonder, o.OgrenciAdi, o.OgrenciSoyad, o.OgrenciDurum_ID, p.BorcAdi, t.TaksitSayisi, t.Borc, t.Alacak, t.VadeTarihi, t.OdemeTarihi, t.MuafTutar, t.MuafSatir, t.ID AS TBLTaksitliOdemeId
FROM TBLTaksitliOdeme t LEFT JOIN Ogrenci o ON o.ID = t.CariID LEFT JOIN TBLOdemePlani p ON p.ID = t.OdemePlaniID LEFT JOIN KisiOgrenciListesi l ON l.Ogrenci_ID = t.CariID;
