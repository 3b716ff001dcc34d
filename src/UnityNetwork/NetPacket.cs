/*
 * A packet to send (message id and usercmd object, framed by MessageParse.Write) and a received
 * packet (the parsed message with the handler of its connection's table, run by exce on the main
 * thread).
 */
using System;

namespace UnityNetwork
{
    public class NetPacketSend
    {
        public int msgId;
        public object msg;

        public NetPacketSend(int msgId, object msg)
        {
            this.msgId = msgId;
            this.msg = msg;
        }
    }

    public class NetPacketRecv
    {
        public int msgId;
        public object msg;
        private Action<object> _handler;

        public NetPacketRecv(int msgId, object msg, Action<object> handler)
        {
            this.msgId = msgId;
            this.msg = msg;
            _handler = handler;
        }

        public void exce()
        {
            if (_handler != null)
            {
                _handler(msg);
            }
            else
            {
                Debuger.Log("未处理的消息: " + msgId);
            }
        }
    }
}
