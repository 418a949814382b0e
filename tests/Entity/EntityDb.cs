// A database file made from the schema shipped with the model (used by these tests and by EntityExample).
using System;
using System.Data.Common;
using System.IO;
using System.Runtime.InteropServices;
using ModelsModule.Entity;

namespace Tests.Entity
{
    static class EntityDb
    {
        // The native SQLite shipped here is linux-x64 only; elsewhere this says why the database can't be used.
        public static readonly string Unsupported =
            RuntimeInformation.OSArchitecture != Architecture.X64 || !RuntimeInformation.IsOSPlatform(OSPlatform.Linux)
                ? "no native SQLite for " + RuntimeInformation.OSArchitecture + " (only linux-x64 is shipped)" : null;

        static readonly string Dir = Path.Combine(Path.GetTempPath(), "kdb-" + Guid.NewGuid().ToString("N"));

        // A fresh database file, named by App.config through |DataDirectory|.
        public static KindergardenDBEntities Fresh()
        {
            Directory.CreateDirectory(Dir);
            AppDomain.CurrentDomain.SetData("DataDirectory", Dir);
            Create(Path.Combine(Dir, "kindergarden.db"));
            return new KindergardenDBEntities();
        }

        public static void Create(string file)
        {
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
        }
    }
}
