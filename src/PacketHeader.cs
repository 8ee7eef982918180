/*
 * Serializes and parses an 11-byte packet header to and from a MemoryStream at a caller-given
 * offset. The fields go in this order: one family byte, a 2-byte version, a 2-byte command, a
 * 4-byte sequence and a 2-byte flag. PutHeader and ParseHeader use the same field order and
 * BitConverter's host byte order, so a header written by one is read back by the other on a host
 * of the same endianness. Both methods leave the stream at position 0, so a caller adding more
 * data after the header must seek on its own.
 */
namespace Solredex.CC.Protocol
{

    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// 内部协议包，包头定义
    /// 
    ///		ProtocolFamily:	协议簇
    ///		ProtocolVersion:协议版本
    ///		Command:		命令码
    ///		Sequence:		包序列号
    ///		PacketFlag:		包标识
    /// </summary>

    public sealed class PacketHeader
    {

        private byte	m_ProtocolFamily;  //	协议簇
        private UInt16	m_ProtocolVersion;  //	协议版本
        private UInt16	m_Command;  //	命令码
        private UInt32	m_Sequence; //	包序列号
        private UInt16	m_PacketFlag;  //	包标识

        /// <summary>
        /// 构造函数
        /// </summary>
        public PacketHeader()
        {
            m_ProtocolFamily = 0;
            m_ProtocolVersion = 0;
            m_Command = 0;
            m_Sequence = 0;
            m_PacketFlag = 0;
        }

        /// <summary>
        /// 封包
        /// </summary>
        /// <param name="ms">网络字节流</param>
        /// <param name="start">起始位置，偏移量</param>
        /// <returns>返回网络字节流的长度</returns>
        public long PutHeader(MemoryStream ms, UInt32 start)
        {
            if(ms == null)
            {
                throw new ArgumentNullException();
            }

            // Writing starts at start and overwrites any bytes already there; on a MemoryStream,
            // seeking past the end and then writing extends the stream and zero-fills the gap.
            ms.Seek(start, SeekOrigin.Begin);

            //	Write ProtocolFamily
            Byte[] bt1 = new byte[1];
            bt1[0] = this.m_ProtocolFamily;
            ms.Write(bt1, 0, bt1.Length);

            //	Write ProtocolVersion
            Byte[] bt2 = BitConverter.GetBytes(this.m_ProtocolVersion);
            ms.Write(bt2, 0, bt2.Length);

            //	Write CommandID
            Byte[] bt3 = BitConverter.GetBytes(this.m_Command);
            ms.Write(bt3, 0, bt3.Length);

            //	Write SequenceNo
            Byte[] bt4 = BitConverter.GetBytes(this.m_Sequence);
            ms.Write(bt4, 0, bt4.Length);

            //	Write PacketFlag
            Byte[] bt5 = BitConverter.GetBytes(this.m_PacketFlag);
            ms.Write(bt5, 0, bt5.Length);

            ms.Flush();
            // The position goes back to 0 rather than staying just after the header, so callers
            // cannot use it to find where the header ended.
            ms.Position = 0;

            // The result is the stream length minus start, not the count written: an empty stream
            // written at start 0 gives 11, while a 30-byte stream written at start 5 gives 25.
            return (ms.Length - start);
        }

        /// <summary>
        /// 解包
        /// </summary>
        /// <param name="ms">网络字节流</param>
        /// <param name="start">起始位置，偏移量</param>
        /// <returns>解包后字节流的长度</returns>
        public long ParseHeader(MemoryStream ms, UInt32 start)
        {
            if (ms == null)
            {
                throw new ArgumentNullException();
            }

            ms.Seek(start, SeekOrigin.Begin);
            // length starts at start and gains each Read count, so the returned difference is the
            // number of bytes actually consumed.
            Int64 length = start;

            //	Read ProtocolFamily
            Byte[] bt1 = new byte[1];
            length += ms.Read(bt1, 0, bt1.Length);
            this.m_ProtocolFamily = bt1[0];

            //	Read ProtocolVersion
            Byte[] bt2 = BitConverter.GetBytes(this.m_ProtocolVersion);
            length += ms.Read(bt2, 0, bt2.Length);
            this.m_ProtocolVersion = BitConverter.ToUInt16(bt2, 0);

            //	Read CommandID
            Byte[] bt3 = BitConverter.GetBytes(this.m_Command);
            length += ms.Read(bt3, 0, bt3.Length);
            this.m_Command = BitConverter.ToUInt16(bt3, 0);

            //	Read SequenceNo
            Byte[] bt4 = BitConverter.GetBytes(this.m_Sequence);
            length += ms.Read(bt4, 0, bt4.Length);
            this.m_Sequence = BitConverter.ToUInt32(bt4, 0);

            //	Read PacketFlag
            Byte[] bt5 = BitConverter.GetBytes(this.m_PacketFlag);
            length += ms.Read(bt5, 0, bt5.Length);
            this.m_PacketFlag = BitConverter.ToUInt16(bt5, 0);

            ms.Flush();
            ms.Position = 0;

            // A full read returns 11; a stream that ends early returns fewer, and no exception is
            // raised.
            return (length - start);
        }

        /// <summary>
        /// 协议簇
        /// </summary>
        public Byte ProtocolFamily
        {
            get
            {
                return m_ProtocolFamily;
            }
            set
            {
                m_ProtocolFamily = value;
            }
        }

        /// <summary>
        /// 协议版本
        /// </summary>
        public UInt16 ProtocolVersion
        {
            get
            {
                return m_ProtocolVersion;
            }
            set
            {
                m_ProtocolVersion = value;
            }
        }

        /// <summary>
        /// 命令码
        /// </summary>
        public UInt16 Command
        {
            get
            {
                return m_Command;
            }
            set
            {
                m_Command = value;
            }
        }

        /// <summary>
        /// 包序列号
        /// </summary>
        public UInt32 Sequence
        {
            get
            {
                return m_Sequence;
            }
            set
            {
                m_Sequence = value;
            }
        }

        /// <summary>
        /// 包标识
        /// </summary>
        public UInt16 PacketFlag
        {
            get
            {
                return m_PacketFlag;
            }
            set
            {
                m_PacketFlag = value;
            }
        }

    }

}
