/*
 * Tests two keyed collections. EMCollection keeps one value per key and ignores a repeated Add.
 * EMList keeps every pair in insertion order, and a lookup returns the first match.
 */
using System.Collections.Generic;
using Xunit;

namespace Tests.System
{
    public class CollectionTests
    {
        [Fact]
        public void EMCollectionUsesIntKeysAsKeysAndIgnoresDuplicates()
        {
            var ints = new EMCollection<int, string>();
            ints.Add(10, "on");
            ints.Add(3, "uc");
            // A repeated key leaves the stored value in place ("on" stays at 10 and Count stays
            // 2), yet Add still returns the value it was given.
            Assert.Equal("again", ints.Add(10, "again"));
            Assert.Equal(2, ints.Count);
            Assert.Equal("on", ints[10]);
            // With int keys, an int argument is a key and not a position, so 0 is simply absent.
            Assert.Throws<KeyNotFoundException>(() => ints[0]);
            ints[7] = "set";
            Assert.Equal("later", ints.Add(7, "later"));
            Assert.Equal("set", ints[7]);

            var names = new EMCollection<string, int>();
            names.Add("a", 1);
            names.Add("b", 2);
            // With string keys, an int argument selects by position: index 1 is the second pair
            // added ("b"), so this reads 2.
            Assert.Equal(2, names[1]);
            Assert.True(names.RemoveIndex(0));
            Assert.False(names.RemoveIndex(5));
            Assert.Equal(2, names[0]);
            Assert.Throws<KeyNotFoundException>(() => names["a"]);
            names["c"] = 3;
            names.Add("c", 4);
            Assert.Equal(3, names["c"]);
        }

        [Fact]
        public void EMListKeepsDuplicatesAndTheFirstMatchWins()
        {
            var list = new EMList<string, int>();
            list.Add("k", 1);
            list.Add("k", 2);
            list.Add("m", 3);
            Assert.Equal(1, list["k"]);
            // Remove drops only the first "k", so the next lookup reaches the second one. Removing
            // an absent key is a no-op, but reading one throws.
            list.Remove("k");
            Assert.Equal(2, list["k"]);
            Assert.Equal(new List<int> { 2, 3 }, list.Values);
            list.Remove("yok");
            Assert.Throws<global::System.ArgumentOutOfRangeException>(() => list["yok"]);
        }
    }
}
