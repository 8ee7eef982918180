/*
 * Reads six decimal values from the command line into a packet header and tail, writes both into
 * one memory stream, prints the frame as hyphen-separated hex, then parses a new header and tail
 * back from the same offsets and prints the recovered fields with their byte counts.
 */
namespace Solredex.CC.Protocol.Example
{

    using System;
    using System.IO;

    /// <summary>
    /// 示例：封包包头与包尾，再解包
    /// 
    ///		参数: family version command sequence flag tail
    /// </summary>

    public static class Program
    {

        public static int Main(string[] args)
        {
            // Exactly six arguments are required; any other count prints the usage line and exits
            // with 1 before anything is parsed.
            if (args.Length != 6)
            {
                Console.WriteLine("usage: family version command sequence flag tail");
                return 1;
            }

            PacketHeader header = new PacketHeader();
            // Each Parse throws on text that is not a number in the field's range, for example 256
            // for the one-byte family.
            header.ProtocolFamily = Byte.Parse(args[0]);
            header.ProtocolVersion = UInt16.Parse(args[1]);
            header.Command = UInt16.Parse(args[2]);
            header.Sequence = UInt32.Parse(args[3]);
            header.PacketFlag = UInt16.Parse(args[4]);
            PacketTail tail = new PacketTail();
            tail.Tail = Byte.Parse(args[5]);

            MemoryStream ms = new MemoryStream();
            long headerLength = header.PutHeader(ms, 0);
            // The header's returned length is used as the tail's offset, so the tail byte lands
            // straight after the header.
            tail.PutTail(ms, (UInt32)headerLength);
            Console.WriteLine("frame:    " + BitConverter.ToString(ms.ToArray()));

            PacketHeader parsedHeader = new PacketHeader();
            PacketTail parsedTail = new PacketTail();
            long headerRead = parsedHeader.ParseHeader(ms, 0);
            long tailRead = parsedTail.ParseTail(ms, (UInt32)headerRead);
            Console.WriteLine("header:   family {0} version {1} command {2} sequence {3} flag {4} ({5} bytes)",
                parsedHeader.ProtocolFamily, parsedHeader.ProtocolVersion, parsedHeader.Command,
                parsedHeader.Sequence, parsedHeader.PacketFlag, headerRead);
            Console.WriteLine("tail:     {0} ({1} byte)", parsedTail.Tail, tailRead);
            return 0;
        }

    }

}
