/*
 * Writes and reads a one-byte packet trailer at a caller-given offset in a MemoryStream, following
 * PacketHeader's pattern: seek to start, transfer the field, then reset Position to 0.
 */
namespace Solredex.CC.Protocol {
    using System;
    using System.IO;

    /// <summary>
    /// 内部协议包，包尾定义
    /// 
    ///		Tail:			包尾标识
    /// </summary>
    public sealed class PacketTail
    {

        private byte m_Tail; //	包尾标识

        /// <summary>
        /// 构造函数
        /// </summary>
        public PacketTail()
        {
            m_Tail = 0;
        }

        /// <summary>
        /// 封包
        /// </summary>
        /// <param name="ms">网络字节流</param>
        /// <param name="start">起始位置，偏移量</param>
        /// <returns>返回网络字节流的长度</returns>
        public long PutTail(MemoryStream ms, UInt32 start)
        {
            if(ms == null)
            {
                throw new ArgumentNullException();
            }

            ms.Seek(start, SeekOrigin.Begin);

            //	Write Tail
            Byte[] bt1 = new byte[1];
            bt1[0] = this.m_Tail;
            ms.Write(bt1, 0, bt1.Length);

            ms.Flush();
            ms.Position = 0;

            // The result is the stream length minus start, so writing at start 11 into an 11-byte
            // stream gives 1.
            return (ms.Length - start);
        }

        /// <summary>
        /// 解包
        /// </summary>
        /// <param name="ms">网络字节流</param>
        /// <param name="start">起始位置，偏移量</param>
        /// <returns>解包后字节流的长度</returns>
        public long ParseTail(MemoryStream ms, UInt32 start)
        {
            if (ms == null)
            {
                throw new ArgumentNullException();
            }

            ms.Seek(start, SeekOrigin.Begin);
            Int64 length = start;

            //	Read Tail
            Byte[] bt1 = new byte[1];
            // If start is at or past the end, Read returns 0 and bt1[0] stays 0, so Tail becomes 0
            // and the method returns 0.
            length += ms.Read(bt1, 0, bt1.Length);
            this.m_Tail = bt1[0];

            ms.Flush();
            // As with the header, the position returns to 0 rather than pointing after the
            // trailer.
            ms.Position = 0;

            return (length - start);
        }

        /// <summary>
        /// 包尾场
        /// </summary>
        public Byte Tail
        {
            get
            {
                return m_Tail;
            }
            set
            {
                m_Tail = value;
            }
        }

    }

}
