using System.Runtime.CompilerServices;
using Xunit;

namespace Tests.Entity
{
    // The database tests are skipped where the shipped native SQLite can't run.
    public sealed class DbFactAttribute : FactAttribute
    {
        public DbFactAttribute([CallerMemberName] string test = null)
        {
            if (EntityDb.Unsupported != null)
            {
                Skip = EntityDb.Unsupported;
                DisplayName = test + ": skipped, " + Skip; // the runner prints display names, not skip reasons
            }
        }
    }

    [CollectionDefinition("Entity")]
    public class EntityCollection { }
}
