/*
 * Round trips through KindergardenDBEntities against a fresh SQLite file. Each test calls
 * EntityDb.Fresh, which points |DataDirectory| at a temp folder and recreates the database. Later
 * contexts come from new KindergardenDBEntities, so their reads go to the store rather than to
 * tracked objects. The shared Entity collection keeps these classes from running in parallel,
 * which matters because Fresh changes the process-wide DataDirectory and deletes the one shared
 * file.
 */
using System;
using System.Configuration;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using ModelsModule.Entity;
using Xunit;

namespace Tests.Entity
{
    [Collection("Entity")]
    public class ModelTests
    {
        [DbFact]
        public void IntKeyTableRoundTripWithNavigations()
        {
            int id;
            using (var db = EntityDb.Fresh())
            {
                var sinif = new Sinif { SinifAdi = "Papatya", KontejyanSayisi = 20, Guid = Guid.NewGuid() };
                // (OgrenimSekli)2 casts a raw number to the enum, so the test checks that the
                // stored value comes back as that same number, whether or not the enum names it.
                var ogr = new Ogrenci { OgrenciAdi = "Ayşe", Sinif = sinif, DonemYili = new DonemYili { DonemYil = "2024-2025" }, OgrenimSekli = (OgrenimSekli)2 };
                db.Ogrenci.Add(ogr);
                db.SaveChanges();
                id = ogr.ID;
                // The store fills in both keys during SaveChanges, and the foreign key property is
                // set from the navigation.
                Assert.True(id > 0 && sinif.ID > 0);
                Assert.Equal(sinif.ID, ogr.Sinif_ID);
            }
            using (var db = new KindergardenDBEntities())
            {
                // The filter goes through the Sinif navigation, so the store joins the two tables
                // to find the student.
                var ogr = db.Ogrenci.Single(o => o.Sinif.SinifAdi == "Papatya");
                Assert.Equal(id, ogr.ID);
                Assert.Equal((OgrenimSekli)2, ogr.OgrenimSekli);
                ogr.OgrenciAdi = "Ayşe Nur";
                db.SaveChanges();
            }
            using (var db = new KindergardenDBEntities())
            {
                var ogr = db.Ogrenci.Find(id);
                Assert.Equal("Ayşe Nur", ogr.OgrenciAdi);
                db.Sinif.Remove(ogr.Sinif);
                db.Ogrenci.Remove(ogr);
                db.SaveChanges(); // the store's foreign key orders the two deletes
                Assert.Empty(db.Ogrenci);
                Assert.Empty(db.Sinif);
            }
        }

        [DbFact]
        public void GuidAndCompositeKeysRoundTrip()
        {
            var harId = Guid.NewGuid();
            int listeId;
            using (var db = EntityDb.Fresh())
            {
                var kisi = new Kisi { KisiAdi = "Ali" };
                // The Guid key is set by the test, not the store; the new Kisi and Yakinlik are
                // inserted along with the row.
                db.TBLOgrenciHar.Add(new TBLOgrenciHar { Id = harId, Kisi = kisi, Yakinlik = new Yakinlik { DurumAd = "Baba" }, Tarih = new DateTime(2024, 9, 2, 8, 30, 0), GirisCkis = true });
                // A null Kisi_ID exercises an optional foreign key. The two group rows are
                // inserted through the collection and take the list's new ID as part of their key.
                var liste = new KisiOgrenciListesi { Kisi_ID = null, KartNo = "K1" };
                liste.KisiOgrenciListesiGrup.Add(new KisiOgrenciListesiGrup { GrupAdi = "A" });
                liste.KisiOgrenciListesiGrup.Add(new KisiOgrenciListesiGrup { GrupAdi = "B" });
                db.KisiOgrenciListesi.Add(liste);
                db.SaveChanges();
                listeId = liste.ID;
            }
            using (var db = new KindergardenDBEntities())
            {
                var har = db.TBLOgrenciHar.Find(harId);
                Assert.Equal("Ali", har.Kisi.KisiAdi);
                Assert.Equal(new DateTime(2024, 9, 2, 8, 30, 0), har.Tarih);
                har.Donem = "2024";
                // Find takes the composite key values in key order: group name, then list ID.
                var grup = db.KisiOgrenciListesiGrup.Find("B", listeId);
                Assert.Equal("K1", grup.KisiOgrenciListesi.KartNo);
                db.KisiOgrenciListesiGrup.Remove(grup);
                db.SaveChanges();
            }
            using (var db = new KindergardenDBEntities())
            {
                Assert.Equal("2024", db.TBLOgrenciHar.Single(h => h.Id == harId).Donem);
                Assert.Equal(new[] { "A" }, db.KisiOgrenciListesiGrup.Select(g => g.GrupAdi).ToArray());
                // A second row with an existing Guid key must fail at SaveChanges with
                // DbUpdateException, because the store rejects the duplicate primary key.
                Assert.Throws<DbUpdateException>(() =>
                {
                    db.TBLOgrenciHar.Add(new TBLOgrenciHar { Id = harId });
                    db.SaveChanges();
                });
            }
        }

        [DbFact]
        public void ManyToManyLinkBetweenTermsAndInstitutions()
        {
            int donemId;
            using (var db = EntityDb.Fresh())
            {
                var donem = new DonemYili { DonemYil = "2024-2025" };
                donem.KurumBilgisi.Add(new KurumBilgisi { Ad = "Merkez" });
                donem.KurumBilgisi.Add(new KurumBilgisi { Ad = "Şube" });
                db.DonemYili.Add(donem);
                db.SaveChanges();
                donemId = donem.ID;
            }
            using (var db = new KindergardenDBEntities())
            {
                // Include loads the link in the same query. Clearing that collection and saving
                // removes only the link, so the term keeps its other institution, as the next
                // context shows.
                var sube = db.KurumBilgisi.Include(k => k.DonemYili).Single(k => k.Ad == "Şube");
                Assert.Equal(donemId, sube.DonemYili.Single().ID);
                sube.DonemYili.Clear();
                db.SaveChanges();
            }
            using (var db = new KindergardenDBEntities())
                Assert.Equal(new[] { "Merkez" }, db.DonemYili.Find(donemId).KurumBilgisi.Select(k => k.Ad).ToArray());
        }

        [DbFact]
        public void NavigationsLoadLazily()
        {
            using (var db = EntityDb.Fresh())
            {
                var sinif = new Sinif { SinifAdi = "Lale" };
                db.Ogrenci.Add(new Ogrenci { OgrenciAdi = "Can", Sinif = sinif });
                db.Ogrenci.Add(new Ogrenci { OgrenciAdi = "Ece", Sinif = sinif });
                db.SaveChanges();
            }
            using (var db = new KindergardenDBEntities())
            {
                var can = db.Ogrenci.Single(o => o.OgrenciAdi == "Can");
                // A fresh context has not loaded Sinif yet, so reading can.Sinif triggers the
                // query; this is the lazy loading the test proves.
                Assert.False(db.Entry(can).Reference(o => o.Sinif).IsLoaded);
                Assert.Equal("Lale", can.Sinif.SinifAdi);
                Assert.Equal(new[] { "Can", "Ece" }, can.Sinif.Ogrenci.Select(o => o.OgrenciAdi).OrderBy(n => n).ToArray());
            }
        }

        [DbFact]
        public void PlainProviderConnectionStringStillThrows()
        {
            // A plain provider connection string, not an EF metadata one, registered under the
            // context's name.
            var settings = new ConnectionStringSettingsCollection { new ConnectionStringSettings("KindergardenDBEntities", "data source=:memory:", "System.Data.SQLite") };
#pragma warning disable CS0618 // the settings-collection form is the one that takes a single connection string
            var info = new DbContextInfo(typeof(KindergardenDBEntities), settings);
#pragma warning restore CS0618
            // The model-first context refuses to build a Code First model from such a string, so
            // the first query throws UnintentionalCodeFirstException.
            using (var db = (KindergardenDBEntities)info.CreateInstance())
                Assert.Throws<UnintentionalCodeFirstException>(() => db.Sinif.ToList());
        }
    }
}
