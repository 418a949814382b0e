/*
 * Checks the views and stored procedures that KindergardenDBEntities exposes over the SQLite
 * schema, with each test on a fresh database from EntityDb.Fresh. Procedures are called as context
 * methods. The tests assert on the counts or rows they return and also on the tables they change,
 * so a count alone never stands for the effect.
 */
using System;
using System.Linq;
using ModelsModule.Entity;
using Xunit;

namespace Tests.Entity
{
    [Collection("Entity")]
    public class ViewAndProcedureTests
    {
        [DbFact]
        public void StudentListViewShowsClassTermAndStateNames()
        {
            using (var db = EntityDb.Fresh())
            {
                var donem = new DonemYili { DonemYil = "2024-2025", IsActive = true };
                db.Ogrenci.Add(new Ogrenci { OgrenciAdi = "Ayşe", OgrenciCinsiyet = false, Sinif = new Sinif { SinifAdi = "Papatya" }, DonemYili = donem, OgrenciDurum = new OgrenciDurum { OgrenciDurumu = "Kayıtlı" } });
                db.Ogrenci.Add(new Ogrenci { OgrenciAdi = "Can", DonemYili = donem });
                db.SaveChanges();
                var rows = db.VWOgrenciListesi.OrderBy(v => v.OgrenciAdi).ToList();
                Assert.Equal(2, rows.Count);
                // The view shows OgrenciCinsiyet false as "Kız", and AktifDonemYili comes out true
                // for a term saved with IsActive true.
                Assert.Equal(new object[] { "Papatya", "2024-2025", "Kayıtlı", "Kız", true }, new object[] { rows[0].SinifAdi, rows[0].DonemYil, rows[0].OgrenciDurumu, rows[0].OgrenciCinsiyet, rows[0].AktifDonemYili });
                Assert.Null(rows[1].SinifAdi); // no class: kept by the LEFT JOIN
                Assert.Equal("2024-2025", rows[1].DonemYil);
            }
        }

        [DbFact]
        public void PersonelEkleReturnsTheIdOfTheRowItAdded()
        {
            using (var db = EntityDb.Fresh())
            {
                // The procedure returns the new row's ID as a nullable decimal, which is cast to
                // int for Find. Distinct IDs for the two calls show that each call returns its own
                // row.
                decimal? first = db.SP_PersonelEkle("Veli", "Kaya", "11111111111", "5551112233", "7", null, null, 1).FirstOrDefault();
                decimal? second = db.SP_PersonelEkle("Elif", "Şahin", null, null, null, null, null, 1).FirstOrDefault();
                Assert.Equal("Elif", db.Personel.Find((int)second.Value).Adi);
                Assert.Equal("Veli", db.Personel.Find((int)first.Value).Adi);
                Assert.NotEqual(first, second);
            }
        }

        [DbFact]
        public void TaksitHarEkleMakesOneRowPerInstalmentAMonthApart()
        {
            using (var db = EntityDb.Fresh())
            {
                var ogr = new Ogrenci { OgrenciAdi = "Ayşe" };
                db.Ogrenci.Add(ogr);
                db.SaveChanges();
                // The plan starts on 31 January at 10:30 with four instalments; below, 2500.50 is
                // checked as the debt on every instalment row.
                db.Sp_OdemePlaniEkle("Aidat", new DateTime(2025, 1, 31, 10, 30, 0), 2500.50m, 4, DateTime.Now, "mudur");
                int plan = db.TBLOdemePlani.Single().ID;
                Assert.Equal(4, db.SP_TaksitHarEkle(ogr.ID, plan, "1"));
                // A plan ID that does not exist adds no rows and returns 0.
                Assert.Equal(0, db.SP_TaksitHarEkle(ogr.ID, plan + 1, "1"));
                var rows = db.TBLTaksitliOdeme.OrderBy(t => t.VadeTarihi).ToList();
                // Each due date is one calendar month later, clamped to the month's last day, with
                // the time of day kept: 31 Jan, 28 Feb, 31 Mar, 30 Apr. Months are counted from
                // the start date rather than from the previous due date; otherwise March and April
                // would both fall on the 28th.
                Assert.Equal(new DateTime?[] { new DateTime(2025, 1, 31, 10, 30, 0), new DateTime(2025, 2, 28, 10, 30, 0), new DateTime(2025, 3, 31, 10, 30, 0), new DateTime(2025, 4, 30, 10, 30, 0) }, rows.Select(t => t.VadeTarihi));
                Assert.All(rows, t => Assert.Equal(new object[] { ogr.ID, plan, 2500.50m }, new object[] { t.CariID, t.OdemePlaniID, t.Borc }));
                // The view names each due date's month in Turkish, in the same date order.
                Assert.Equal(new[] { "Ocak", "Şubat", "Mart", "Nisan" }, db.VWTaksitListesi.OrderBy(t => t.VadeTarihi).Select(t => t.AyIsim));
            }
        }

        [DbFact]
        public void KullaniciGuncelleWithAnUnknownIdChangesNothing()
        {
            using (var db = EntityDb.Fresh())
            {
                Assert.Equal(1, db.SP_KULLANICI_EKLE("mudur", "gizli", "kurulum", new DateTime(2024, 9, 1)));
                int id = db.Kullanici.Single().ID;
                // An unknown ID updates nothing. The call returns 0, and the row, read past the
                // tracker with AsNoTracking, keeps its name, password and null EditUser.
                Assert.Equal(0, db.SP_KULLANICI_GUNCELLE(id + 1, "x", "y", "z", DateTime.Now));
                var k = db.Kullanici.AsNoTracking().Single();
                Assert.Equal(new object[] { "mudur", "gizli", null }, new object[] { k.KullaniciAdi, k.KullaniciSifre, k.EditUser });
                Assert.Equal(1, db.SP_KULLANICI_GUNCELLE(id, "mudur2", "yeni", "admin", DateTime.Now));
                Assert.Equal("yeni", db.Kullanici.AsNoTracking().Single().KullaniciSifre);
            }
        }

        [DbFact]
        public void DiagramIsCreatedRenamedReadBackAndDropped()
        {
            using (var db = EntityDb.Fresh())
            {
                // The arguments are name, owner ID, version and definition. After the rename, the
                // diagram is found only under its new name.
                Assert.Equal(1, db.sp_creatediagram("ana", 1, 1, new byte[] { 1, 2, 3 }));
                Assert.Equal(1, db.sp_renamediagram("ana", 1, "okul"));
                Assert.Empty(db.sp_helpdiagramdefinition("ana", 1));
                var def = db.sp_helpdiagramdefinition("okul", 1).Single();
                Assert.Equal(1, def.version);
                Assert.Equal(new byte[] { 1, 2, 3 }, def.definition);
                var help = db.sp_helpdiagrams(null, null).Single();
                Assert.Equal(new object[] { "okul", 1 }, new object[] { help.Name, help.OwnerID });
                // Dropping the only diagram leaves sysdiagrams empty.
                Assert.Equal(1, db.sp_dropdiagram("okul", 1));
                Assert.Empty(db.sysdiagrams);
            }
        }
    }
}
