/*
 * Turns received bodies into packets through its connection's table (curMessageData) and packets
 * to send into whole frames: [3 bytes length of id + body][1 byte compressed flag][2 bytes id]
 * [protobuf body], big-endian. A compressed body is zlib; the client never compresses.
 */
using System;
using System.IO;
using System.IO.Compression;
using ProtoBuf;

namespace UnityNetwork
{
    public class MessageParse
    {
        public MessageData curMessageData { get; private set; }

        public MessageParse()
        {
            curMessageData = new MessageData();
        }

        // Never null: an id missing from the table gives a packet whose exce only logs it.
        public NetPacketRecv Read(int msgId, byte[] body, bool isCompress)
        {
            Type type;
            Action<object> handler;
            if (!curMessageData.TryGet(msgId, out type, out handler))
            {
                return new NetPacketRecv(msgId, null, null);
            }
            Stream stream = new MemoryStream(body ?? new byte[0]);
            if (isCompress)
            {
                stream = new ZLibStream(stream, CompressionMode.Decompress);
            }
            return new NetPacketRecv(msgId, Serializer.NonGeneric.Deserialize(type, stream), handler);
        }

        public static byte[] Write(NetPacketSend packet)
        {
            MemoryStream stream = new MemoryStream();
            stream.SetLength(6);
            stream.Position = 6;
            if (packet.msg != null)
            {
                Serializer.NonGeneric.Serialize(stream, packet.msg);
            }
            byte[] frame = stream.ToArray();
            int length = frame.Length - 4;
            frame[0] = (byte)(length >> 16);
            frame[1] = (byte)(length >> 8);
            frame[2] = (byte)length;
            frame[3] = 0;
            frame[4] = (byte)(packet.msgId >> 8);
            frame[5] = (byte)packet.msgId;
            return frame;
        }
    }
}
