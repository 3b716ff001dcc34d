/*
 * Byte buffer of NetTCPClient: Buf[Pos, Used) holds the bytes not read yet. Append keeps a partial
 * frame (it first drops the bytes already read, then grows Buf if needed). Integers are big-endian.
 */
using System;

namespace UnityNetwork
{
    public class BytesStream
    {
        public byte[] Buf;
        public int Used { get; set; }
        public int Pos { get; set; }

        public BytesStream(int capacity)
        {
            Buf = new byte[capacity];
        }

        public int bytesAvailable
        {
            get { return Used - Pos; }
        }

        public void Clear()
        {
            Pos = 0;
            Used = 0;
        }

        public void Append(BytesStream other)
        {
            if (Pos > 0)
            {
                Buffer.BlockCopy(Buf, Pos, Buf, 0, Used - Pos);
                Used -= Pos;
                Pos = 0;
            }
            if (Used + other.Used > Buf.Length)
            {
                Array.Resize(ref Buf, Math.Max(Buf.Length * 2, Used + other.Used));
            }
            Buffer.BlockCopy(other.Buf, 0, Buf, Used, other.Used);
            Used += other.Used;
        }

        public int ReadByte()
        {
            return Buf[Pos++];
        }

        public int ReadInt16()
        {
            int value = (Buf[Pos] << 8) | Buf[Pos + 1];
            Pos += 2;
            return value;
        }

        public int ReadInt24()
        {
            int value = (Buf[Pos] << 16) | (Buf[Pos + 1] << 8) | Buf[Pos + 2];
            Pos += 3;
            return value;
        }

        public byte[] ReadBytes(int count)
        {
            byte[] bytes = new byte[count];
            Buffer.BlockCopy(Buf, Pos, bytes, 0, count);
            Pos += count;
            return bytes;
        }
    }
}
