/*
 * Unit tests that pin the byte layout of the packet header and tail when written to and read from
 * memory streams at given offsets, plus the behaviour on a null stream and on streams too short
 * for a full read.
 */
namespace Solredex.CC.Protocol.Tests
{

    using System;
    using System.IO;
    using Xunit;

    /// <summary>
    /// 包头、包尾的封包与解包
    /// </summary>
    public class PacketTests
    {

        [Fact]
        public void PutHeaderWritesFieldsInOrderAndWidthAtOffset()
        {
            PacketHeader header = new PacketHeader();
            header.ProtocolFamily = 0x01;
            header.ProtocolVersion = 0x0302;
            header.Command = 0x0504;
            header.Sequence = 0x09080706;
            header.PacketFlag = 0x0B0A;
            MemoryStream ms = new MemoryStream();

            // Writing at offset 3 of an empty stream is expected to give three leading zeros and
            // then 11 header bytes: family, version, command, sequence and flag, each lowest byte
            // first, so 0x0302 becomes 2, 3.
            Assert.Equal(11, header.PutHeader(ms, 3));
            Assert.Equal(new byte[] { 0, 0, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }, ms.ToArray());
        }

        [Fact]
        public void ParseHeaderReadsFieldsFromOffset()
        {
            // The two 0xFF bytes sit before offset 2 and must be skipped; if either leaked into a
            // field, the asserts below would fail.
            MemoryStream ms = new MemoryStream(new byte[] { 0xFF, 0xFF, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 });
            PacketHeader header = new PacketHeader();

            Assert.Equal(11, header.ParseHeader(ms, 2));
            Assert.Equal(0x01, header.ProtocolFamily);
            Assert.Equal(0x0302, header.ProtocolVersion);
            Assert.Equal(0x0504, header.Command);
            Assert.Equal(0x09080706u, header.Sequence);
            Assert.Equal(0x0B0A, header.PacketFlag);
        }

        [Fact]
        public void PutTailWritesTailByteAtOffset()
        {
            PacketTail tail = new PacketTail();
            tail.Tail = 0x7E;
            MemoryStream ms = new MemoryStream();

            Assert.Equal(1, tail.PutTail(ms, 2));
            Assert.Equal(new byte[] { 0, 0, 0x7E }, ms.ToArray());
        }

        [Fact]
        public void ParseTailReadsTailByteAtOffset()
        {
            MemoryStream ms = new MemoryStream(new byte[] { 0, 0x7E, 0 });
            PacketTail tail = new PacketTail();

            Assert.Equal(1, tail.ParseTail(ms, 1));
            Assert.Equal(0x7E, tail.Tail);
        }

        [Fact]
        public void EveryCallThrowsOnNullStream()
        {
            Assert.Throws<ArgumentNullException>(() => new PacketHeader().PutHeader(null, 0));
            Assert.Throws<ArgumentNullException>(() => new PacketHeader().ParseHeader(null, 0));
            Assert.Throws<ArgumentNullException>(() => new PacketTail().PutTail(null, 0));
            Assert.Throws<ArgumentNullException>(() => new PacketTail().ParseTail(null, 0));
        }

        [Fact]
        public void ParseHeaderOnShortStreamReturnsBytesRead()
        {
            MemoryStream ms = new MemoryStream(new byte[] { 1, 2, 3, 4, 5 });

            // Only 5 of the 11 header bytes exist, so the expected return is the count actually
            // read, not 11 and not an exception.
            Assert.Equal(5, new PacketHeader().ParseHeader(ms, 0));
        }

        [Fact]
        public void ParseTailAtStreamEndReturnsZero()
        {
            MemoryStream ms = new MemoryStream(new byte[] { 1, 2, 3 });
            PacketTail tail = new PacketTail();
            tail.Tail = 0x7E;

            // At offset 3 nothing is left to read; the expected result is 0, and Tail is reset to
            // 0, overwriting the 0x7E set beforehand.
            Assert.Equal(0, tail.ParseTail(ms, 3));
            Assert.Equal(0, tail.Tail);
        }

    }

}
