/*
 * Checks how Win32DataProtocol frames payloads between a start and a stop marker, with and without
 * a length field. It also checks how CheckData pulls whole frames one at a time out of a shared
 * ArrayList receive buffer, consuming what it returns and keeping partial frames for later.
 */
using System.Collections;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace Tests.System
{
    public class DataProtocolTests
    {
        private static readonly Win32DataProtocol Protocol = new Win32DataProtocol(new byte[] { 2 }, new byte[] { 3 });

        [Fact]
        public void SerializeFramesWithAndWithoutLengthField()
        {
            Assert.Equal(new byte[] { 2, 65, 66, 3 }, Protocol.Serialize(Encoding.ASCII.GetBytes("AB")));
            var withLength = new Win32DataProtocol(new byte[] { 2 }, new byte[] { 3 }, true);
            // The length field is four bytes in little-endian order after the start marker: "AB"
            // gives 2,0,0,0.
            Assert.Equal(new byte[] { 2, 2, 0, 0, 0, 65, 66, 3 }, withLength.Serialize(Encoding.ASCII.GetBytes("AB")));
            // The offset/count overload frames only the slice: offset 1, count 1 of "ABC" is just
            // "B" (66).
            Assert.Equal(new byte[] { 2, 1, 0, 0, 0, 66, 3 }, withLength.Serialize(Encoding.ASCII.GetBytes("ABC"), 1, 1));
        }

        [Fact]
        public void CheckDataTakesOneFrameAtATime()
        {
            // Trace: the leading 9 has no start marker and is dropped; 2,65,3 gives {65};
            // 2,66,67,3 gives {66,67}; 2,68 has no stop marker yet, so it stays for a later call.
            var list = new ArrayList(new byte[] { 9, 2, 65, 3, 2, 66, 67, 3, 2, 68 });
            Assert.Equal(new byte[] { 65 }, Protocol.CheckData(list));
            Assert.Equal(new byte[] { 66, 67 }, Protocol.CheckData(list));
            Assert.Null(Protocol.CheckData(list));
            // Once the stop marker arrives, the kept partial frame completes, and the buffer ends
            // up fully consumed.
            list.AddRange(new byte[] { 69, 3 });
            Assert.Equal(new byte[] { 68, 69 }, Protocol.CheckData(list));
            Assert.Empty(list);
        }

        [Fact]
        public void CheckDataWithoutStartMarkerLeavesTheList()
        {
            var list = new ArrayList(new byte[] { 65, 66, 3 });
            // Without a start marker nothing is extracted, and the buffer keeps all three bytes
            // for later data.
            Assert.Null(Protocol.CheckData(list));
            Assert.Equal(3, list.Count);
            Assert.Equal(new byte[] { 65 }, Protocol.Deserialize(new byte[] { 2, 65, 3 }));
            // The string constructor takes text markers: "~" becomes byte 126 at both ends.
            Assert.Equal(new byte[] { 65 }, new Win32DataProtocol("~", "~").Deserialize(new byte[] { 126, 65, 126 }));
        }
    }
}
