/*
 * The packets of one connection between threads: the main thread queues packets to send and
 * signals sendEvent for the send thread; the receive thread queues received packets for
 * NetManager.Update. Both queues are locked; the Get methods return null when empty.
 */
using System.Collections.Generic;
using System.Threading;

namespace UnityNetwork
{
    public class NetPool
    {
        public AutoResetEvent sendEvent = new AutoResetEvent(false);
        private readonly Queue<NetPacketSend> _sendQueue = new Queue<NetPacketSend>();
        private readonly Queue<NetPacketRecv> _recvQueue = new Queue<NetPacketRecv>();

        public void AddSendPacket(int msgNo, object obj)
        {
            lock (_sendQueue)
            {
                _sendQueue.Enqueue(new NetPacketSend(msgNo, obj));
            }
            sendEvent.Set();
        }

        public NetPacketSend GetSendPacket()
        {
            lock (_sendQueue)
            {
                return _sendQueue.Count > 0 ? _sendQueue.Dequeue() : null;
            }
        }

        public void AddRecvPacket(NetPacketRecv packet)
        {
            lock (_recvQueue)
            {
                _recvQueue.Enqueue(packet);
            }
        }

        public NetPacketRecv GetRecvPacket()
        {
            lock (_recvQueue)
            {
                return _recvQueue.Count > 0 ? _recvQueue.Dequeue() : null;
            }
        }

        public void CleanAll()
        {
            lock (_sendQueue)
            {
                _sendQueue.Clear();
            }
            lock (_recvQueue)
            {
                _recvQueue.Clear();
            }
        }
    }
}
