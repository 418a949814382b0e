/*
 * Checks that Win32Thread runs its delegate with the object passed to Start on a separate thread,
 * and that the delegate signals completion within five seconds.
 */
using System.Threading;
using Xunit;

namespace Tests.System
{
    public class Win32ThreadTests
    {
        [Fact]
        public void StartRunsTheDelegateWithItsArgumentOnANativeThread()
        {
            object seen = null;
            int managedId = Thread.CurrentThread.ManagedThreadId, runId = managedId;
            var done = new ManualResetEventSlim();
            var thread = new Win32Thread(o => { seen = o; runId = Thread.CurrentThread.ManagedThreadId; done.Set(); });
            Assert.True(thread.Start("card"));
            Assert.True(done.Wait(5000));
            Assert.Equal("card", seen);
            // The managed id seen inside the delegate differs from the test thread's, so the work
            // did not run inline.
            Assert.NotEqual(managedId, runId);
            thread.Dispose();
        }
    }
}
