/*
 * Keeps one TCP connection to the game server using two background threads. The receive thread
 * reads raw bytes into recvStream, appends them to recvBuf and cuts out whole frames, which go
 * into curNetPool. The send thread drains the pool's outgoing packets through MessageParse.Write.
 * Both threads are created once in the constructor and sleep on their AutoResetEvents while
 * disconnected, and ConnectionCallback wakes them after a connect succeeds. Close only drops the
 * socket, so traffic resumes only after another Connect.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;

namespace UnityNetwork
{
    /// <summary>
    /// TCP网络连接
    /// </summary>
    public class NetTCPClient
    {
        /// <summary>
        /// Replaced on every new Connect and set to null by Close.
        /// </summary>
        Socket _socket;

        //线程
        Thread _sendThread;
        Thread _recvThread;

        //AUtoReset
        AutoResetEvent _sendEvent;
        /// <summary>
        /// Set only by ConnectionCallback, after the receive buffers exist; the receive thread
        /// blocks on it whenever _isConnected is false.
        /// </summary>
        AutoResetEvent _recvEvent;

        //第一层缓冲
        BytesStream recvBuf;
        //接收数据buff
        BytesStream recvStream;

        //对象池，分派任务用
        public NetPool curNetPool;

        /// <summary>
        /// Raised in ConnectionCallback and lowered in Close; both worker loops branch on it, and
        /// Close uses it so the socket is shut once per connection.
        /// </summary>
        bool _isConnected;

        //解码器
        public MessageParse curMessageParse;

        #region 接口

        public int _sendTimeout = 3;
        public int _revTimeout = 3;

        public NetTCPClient()
        {
            // Background threads do not keep the process alive; they start before any socket
            // exists and simply wait on their events.
            _recvEvent = new AutoResetEvent(false);
            _recvThread = new Thread(new ThreadStart(OnReceiveData));
            _recvThread.IsBackground = true;
            _recvThread.Start();

            _sendEvent = new AutoResetEvent(false);
            _sendThread = new Thread(new ThreadStart(onSendData));
            _sendThread.IsBackground = true;
            _sendThread.Start();

            curNetPool = new NetPool();
            curMessageParse = new MessageParse();
            _isConnected = false;

        }

        public bool isConnected
        {
            get
            {
                // A connection counts only when the socket exists, reports Connected, and the flag
                // raised in ConnectionCallback is still set.
                if (_socket == null || !_socket.Connected || !_isConnected)
                {
                    return false;
                }
                return true;
            }
        }


        /// <summary>
        /// 连接网络
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <returns>发起连接后返回true</returns>
        public bool Connect(string ip, int port)
        {
            // Returns true as soon as the asynchronous connect has started, so the result does not
            // tell whether the server was reached; ip must be an IPv4 literal for IPAddress.Parse.
            if (_socket != null && _socket.Connected)
                return true;
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IPEndPoint server = new IPEndPoint(IPAddress.Parse(ip), port);
            _socket.BeginConnect(server, new AsyncCallback(ConnectionCallback), null);
            return true;
        }

        /// <summary>
        /// 连接回调
        /// </summary>
        /// <param name="ar"></param>
        private void ConnectionCallback(IAsyncResult ar)
        {
            // A failed connect leaves the flag down and the threads asleep.
            try
            {
                _socket.EndConnect(ar);
            }
            catch (Exception e)
            {
                Debuger.LogWarning("连接失败: " + e.Message);
                _socket.Close();
                return;
            }
            curNetPool.CleanAll();
            _isConnected = true;

            // Both buffers are rebuilt per connection, sized to the socket's receive buffer, so a
            // partial frame from an earlier connection is dropped.
            recvBuf = new BytesStream(_socket.ReceiveBufferSize);
            recvStream = new BytesStream(_socket.ReceiveBufferSize);
            // The receive thread is woken only after both buffers exist, because recvNetData uses
            // them at once.
            _recvEvent.Set();
            _sendEvent.Set();
        }


        /// <summary>
        /// 接收数据
        /// </summary>
        private void OnReceiveData()
        {
            // Receive blocks inside recvNetData, so this loop waits on the socket while connected
            // and on _recvEvent after Close.
            while (true)
            {
                if (_isConnected)
                {
                    recvNetData();
                }
                else
                {
                    _recvEvent.WaitOne();
                }
            }
        }


        /// <summary>
        /// 根据4字节头算出消息的总长度，根据长度取出数据
        /// </summary>
        void recvNetData()
        {
            // Any failure here, including a peer that closed so that Receive returns 0, ends in
            // Close, and the thread then waits for a new connection.
            Socket socket = _socket;
            if (socket == null || !socket.Connected)
            {
                Close();
                return;
            }
            try
            {
                // recvStream only stages one Receive call; its bytes are copied into recvBuf,
                // which keeps any partial frame between calls.
                recvStream.Clear();
                int nRet = _socket.Receive(recvStream.Buf);
                if (nRet <= 0)
                {
                    Close();
                    return;
                   

                }
                // Used marks how many bytes of Buf hold data, so Append copies only the nRet bytes
                // received.
                recvStream.Used = nRet;


                recvBuf.Append(recvStream);


                // The length counts the 2-byte id plus the body, not the 4 header bytes: a length
                // of 10 means 10 more bytes, that is, the id and an 8-byte body.
                while ((recvBuf.bytesAvailable > 4) && _socket != null)
                {
                    /* 很简单的解包:
                     * MSG_LENGTH+is_Compress+MSGID+MSGCONTENT...
                     */
                    int contentLen = recvBuf.ReadInt24();
                    if (contentLen < 2)
                    {
                        //长度不足以包含MSGID，强制关闭连接
                        Close();
                        return;
                    }
                    // Any nonzero flag byte means compressed; MessageParse.Read receives the flag
                    // with the body.
                    bool isCompress = recvBuf.ReadByte()>0?true:false;
                    // bytesAvailable is counted after the 4 header bytes were read, so it is
                    // compared with contentLen directly.
                    if (recvBuf.bytesAvailable >= contentLen)
                    {
                        int MsgId = recvBuf.ReadInt16();
                        NetPacketRecv packet = curMessageParse.Read(MsgId, recvBuf.ReadBytes(contentLen - 2),isCompress);

                        curNetPool.AddRecvPacket(packet);
                        NetSurveyMgr.Instance.OnReciveMsg(NetSurveyItemType.Tcp,MsgId,contentLen);
                        if (recvBuf.bytesAvailable == 0)
                        {
                            recvBuf.Clear();
                        }
                    }
                    else
                    {
                        // For an incomplete frame, stepping back over the 4 header bytes lets the
                        // header be read again once the next Receive appends the rest.
                        recvBuf.Pos -= 4;
                        break;
                    }
                }
            }
            catch (System.Exception)
            {
                //强制关闭连接
                Close();

            }


        }


        /// <summary>
        /// 发送数据
        /// </summary>
        private void onSendData()
        {
            while (true)
            {
                if (_isConnected)//在线程中关闭以后
                {
                    // After the event fires, every queued packet is sent in one pass, so one
                    // signal can cover many packets.
                    curNetPool.sendEvent.WaitOne();//从列表中取出
                    if (_socket == null || !_socket.Connected)
                    {
                        Close();
                    }
                    else
                    {

                        //需要发送的数据包，是数据包，不是字节
                        NetPacketSend packet;
                        while ((packet = curNetPool.GetSendPacket()) != null)
                        {
                            //是否压缩标识 和 序列化
                            byte[] sendBytes = MessageParse.Write(packet); //序列化
                            // A null result from MessageParse.Write skips only that packet; the
                            // rest of the queue is still sent.
                            if (sendBytes != null)
                            {
                                try
                                {
                                    _socket.Send(sendBytes);
                                }
                                catch (Exception)
                                {
                                    Close();
                                    break;
                                }
                            }

                        }
                    }
                }
                else//线程是关闭的，_sendEvent.WaitOne()方法会一直等待着，直到调Set方法（在这个类中关闭握手成功以后再次启动）
                {
                    _sendEvent.WaitOne();

                }

            }
        }

        private void print(byte[] data)
        {
           
            string tmp = string.Empty;
            int i = 0;
            for (; i < data.Length; )
            {
                for (int j = 0; j < 5; j++)
                {
                    if (i < data.Length)
                    {
                        tmp += data[i] + "\t";
                    }
                    else
                    {
                        break;
                    }
                    ++i;
                }
                tmp += "\n";
            }
           
        }

        public void retry()
        { }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            // Because of the flag guard, repeated Close calls from either thread or from outside
            // have no effect after the first.
            if (_isConnected)
            {
                _isConnected = false;

                //需要重新登录
                if (_socket != null)
                    _socket.Close();
                _socket = null;

            }

        }


        /// <summary>
        /// 清理
        /// </summary>
        public void Free()
        {
            // The threads are created only in the constructor, so once they are aborted this
            // instance cannot connect again.
            if (_sendThread != null && _sendThread.IsAlive)
            {
                _sendThread.Abort();
            }

            if (_recvThread != null && _recvThread.IsAlive)
            {
                _recvThread.Abort();
            }
            Close();
        }


        #endregion

    }
}
