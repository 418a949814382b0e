using System;
using System.Data.Common;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ModelsModule.Entity;
using Xunit;

namespace Tests.Entity
{
    // The native SQLite shipped here is linux-x64 only; elsewhere the database tests are skipped.
    public sealed class DbFactAttribute : FactAttribute
    {
        public DbFactAttribute([CallerMemberName] string test = null)
        {
            if (RuntimeInformation.OSArchitecture != Architecture.X64 || !RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                Skip = "no native SQLite for " + RuntimeInformation.OSArchitecture + " (only linux-x64 is shipped)";
                DisplayName = test + ": skipped, " + Skip; // the runner prints display names, not skip reasons
            }
        }
    }

    [CollectionDefinition("Entity")]
    public class EntityCollection { }

    // A fresh database file from the shipped schema, named by App.config through |DataDirectory|.
    static class EntityDb
    {
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "kdb-" + Guid.NewGuid().ToString("N"));

        public static KindergardenDBEntities Fresh()
        {
            Directory.CreateDirectory(Dir);
            AppDomain.CurrentDomain.SetData("DataDirectory", Dir);
            var file = Path.Combine(Dir, "kindergarden.db");
            File.Delete(file);
            using (var con = DbProviderFactories.GetFactory("System.Data.SQLite").CreateConnection())
            using (var sql = new StreamReader(typeof(KindergardenDBEntities).Assembly.GetManifestResourceStream("KindergardenDB.sqlite.sql")))
            {
                con.ConnectionString = "data source=" + file;
                con.Open();
                var cmd = con.CreateCommand();
                cmd.CommandText = sql.ReadToEnd();
                cmd.ExecuteNonQuery();
            }
            return new KindergardenDBEntities();
        }
    }
}
