/*
 * Calls the program's private static CompareItem through reflection with two context subclasses.
 * Their hash functions return in-memory lists and their item sets are Rows, so the test can see
 * which online items were added, removed or overwritten. Ids 1 and 4 exist only offline and must
 * be added, and id 2 exists only online and must be removed. Id 3 exists on both sides with
 * differing hashes and must take the offline code.
 */
extern alias program;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xunit;
using Offline = program::Salary.Models.SepidarOffline;
using Online = program::Salary.Models.SepidarOnline;

namespace Salary.Tests
{
    /// <summary>
    /// Sepidar's offline-to-online sync, run over in-memory hash lists and sets: the contexts are
    /// made without their constructors (as in SalaryRulesTests), so nothing reaches SQL Server.
    /// </summary>
    public class SepidarSyncTests
    {
        [Fact]
        public async Task CompareItem_adds_deletes_and_updates_in_one_merge_walk()
        {
            // Only the subclasses' fields and the sets assigned below are populated, since no
            // constructor runs.
            var offline = (OfflineDb)FormatterServices.GetUninitializedObject(typeof(OfflineDb));
            var online = (OnlineDb)FormatterServices.GetUninitializedObject(typeof(OnlineDb));
            // Offline [1,3,4] against online [2,3], each read out of order; item 3's online hash is
            // NULL.
            offline.Hashes = new Query<Offline.HashItem_Result>(new[] { 4, 1, 3 }.Select(id => new Offline.HashItem_Result { ItemID = id, Hash = new byte[] { 7 } }));
            online.Hashes = new Query<Online.OnlineHashItem_Result>(new[] { 3, 2 }.Select(id => new Online.OnlineHashItem_Result { ItemID = id, Hash = id == 3 ? null : new byte[] { 7 } }));
            offline.Item = new Rows<Offline.Item>(new[] { 1, 3, 4 }.Select(id => new Offline.Item { ItemID = id, Code = "new" + id }).ToArray());
            var item3 = new Online.tItem { ItemID = 3, Code = "old" };
            var rows = new Rows<Online.tItem>(new Online.tItem { ItemID = 2 }, item3);
            online.tItem = rows;

            // Passing true makes GetType throw at once if the class cannot be found.
            var compare = typeof(Online.SepidarOnlineEntities).Assembly.GetType("Salary.Classes.Database.Sepidar", true).GetMethod("CompareItem", BindingFlags.NonPublic | BindingFlags.Static);
            // Invoke returns the method's task, which is awaited so that the assertions see the
            // finished merge.
            await (Task)compare.Invoke(null, new object[] { offline, online });

            // The expected order is 1, 4 although the offline hashes come as 4, 1, 3, so items are
            // added in id order.
            Assert.Equal(new[] { 1, 4 }, rows.Added.Select(x => x.ItemID));
            Assert.Equal(new[] { 2 }, rows.Removed.Select(x => x.ItemID));
            Assert.Equal("new3", item3.Code);
        }

        /// <summary>
        /// The subclass allows HashItem to be overridden to return the list set by the test.
        /// </summary>
        private class OfflineDb : Offline.SepidarOfflineEntities
        {
            public IQueryable<Offline.HashItem_Result> Hashes;

            public override IQueryable<Offline.HashItem_Result> HashItem() => Hashes;
        }

        private class OnlineDb : Online.SepidarOnlineEntities
        {
            public IQueryable<Online.OnlineHashItem_Result> Hashes;

            public override IQueryable<Online.OnlineHashItem_Result> OnlineHashItem() => Hashes;

            /// <summary>
            /// Returns 0 without touching a database, so the merge's save completes.
            /// </summary>
            public override Task<int> SaveChangesAsync() => Task.FromResult(0);
        }
    }
}
