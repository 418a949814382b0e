/*
 * Builds a fresh SQLite database file beside the program. It then takes KindergardenDBEntities
 * through adding, reading, updating and deleting students, reading two views, adding a user and a
 * payment plan through stored procedures, and listing the instalments made from that plan. It
 * exits with 1 when EntityDb reports that this platform can't run the database, else 0. Each using
 * block is its own context, so the second one reads from the database and not from objects the
 * first one tracked.
 */
using System;
using System.IO;
using System.Data.Entity;
using System.Linq;
using ModelsModule.Entity;
using Tests.Entity;

// 004 example: a database file from the shipped schema, then tables, views and procedures through KindergardenDBEntities.
class Program
{
    static int Main()
    {
        if (EntityDb.Unsupported != null)
        {
            Console.WriteLine(EntityDb.Unsupported);
            return 1;
        }
        // App.config names the file as |DataDirectory|/kindergarden.db, that is beside this program.
        var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "kindergarden.db");
        // Create deletes any earlier file first, so every run starts again from the shipped
        // schema.
        EntityDb.Create(file);
        Console.WriteLine("Created " + file);

        int ayseId, canId;
        using (var db = new KindergardenDBEntities())
        {
            var sinif = new Sinif { SinifAdi = "Papatya", KontejyanSayisi = 20 };
            var donem = new DonemYili { DonemYil = "2024-2025", IsActive = true };
            var durum = new OgrenciDurum { OgrenciDurumu = "Kayıtlı" };
            // Both students share one Sinif, DonemYili and OgrenciDurum object. Adding the
            // students alone brings those objects in, SaveChanges inserts each of them once, and
            // both students get the same foreign keys.
            var ayse = new Ogrenci { OgrenciAdi = "Ayşe", OgrenciSoyad = "Yılmaz", OgrenciCinsiyet = false, Sinif = sinif, DonemYili = donem, OgrenciDurum = durum };
            var can = new Ogrenci { OgrenciAdi = "Can", OgrenciSoyad = "Demir", OgrenciCinsiyet = true, Sinif = sinif, DonemYili = donem, OgrenciDurum = durum };
            db.Ogrenci.Add(ayse);
            db.Ogrenci.Add(can);
            db.SaveChanges();
            // The IDs exist only after SaveChanges, when the store has assigned them; the ints
            // carry them into the second context.
            ayseId = ayse.ID;
            canId = can.ID;
            Console.WriteLine($"Added class {sinif.ID}, term {donem.ID}, students {ayse.ID} and {can.ID}");
        }
        using (var db = new KindergardenDBEntities())
        {
            // o.Sinif and o.Sinif.Ogrenci load on first use, so each student printed runs further
            // queries.
            foreach (var o in db.Ogrenci.OrderBy(o => o.ID).ToList())
                Console.WriteLine($"Read student {o.ID} {o.OgrenciAdi} {o.OgrenciSoyad}: class {o.Sinif.SinifAdi}, term {o.DonemYili.DonemYil} ({o.Sinif.Ogrenci.Count} in class)");
            var can = db.Ogrenci.Find(canId);
            can.OgrenciSoyad = "Demirci";
            db.SaveChanges();
            // AsNoTracking reads the row back from the database rather than from the tracked
            // entity, so the printed surname is what was saved.
            Console.WriteLine("Updated student " + canId + ": " + db.Ogrenci.AsNoTracking().Single(o => o.ID == canId).OgrenciSoyad);
            db.Ogrenci.Remove(can);
            db.SaveChanges();
            Console.WriteLine("Deleted student " + canId + "; students left: " + db.Ogrenci.Count());

            foreach (var v in db.VWOgrenciListesi.ToList())
                Console.WriteLine($"VWOgrenciListesi: {v.ID} {v.OgrenciAdi} {v.OgrenciSoyad} {v.OgrenciCinsiyet} {v.SinifAdi} {v.DonemYil} {v.OgrenciDurumu}");
            foreach (var v in db.VW_SinifDoluluk.ToList())
                Console.WriteLine($"VW_SinifDoluluk: {v.SinifAdi} {v.OgrSayisi}/{v.KontejyanSayisi}");

            Console.WriteLine("SP_KULLANICI_EKLE: " + db.SP_KULLANICI_EKLE("mudur", "gizli", "kurulum", DateTime.Now) + " row");
            foreach (var k in db.Kullanici.ToList())
                Console.WriteLine($"Kullanici: {k.ID} {k.KullaniciAdi} saved by {k.SaveUser}");
            Console.WriteLine("Sp_OdemePlaniEkle: " + db.Sp_OdemePlaniEkle("Aidat 2024-2025", new DateTime(2024, 9, 15), 2500m, 4, DateTime.Now, "mudur") + " row");
            var plan = db.VWOdemePlaniListesi.Single();
            Console.WriteLine($"VWOdemePlaniListesi: {plan.ID} {plan.BorcAdi} {plan.TaksitSayisi} x {plan.TaksitTutari} = {plan.ToplamTutar}");
            // The returned count is the number of instalment rows added, 4 for this
            // four-instalment plan.
            Console.WriteLine("SP_TaksitHarEkle: " + db.SP_TaksitHarEkle(ayseId, plan.ID, "1") + " instalments");
            foreach (var t in db.VWTaksitListesi.OrderBy(t => t.VadeTarihi).ToList())
                Console.WriteLine($"VWTaksitListesi: {t.OgrenciAdi} {t.BorcAdi} #{t.TaksitSayisi} {t.AyIsim} {t.VadeTarihi:yyyy-MM-dd} {t.Borc} {t.OdemeDurumu}");
        }
        return 0;
    }
}
