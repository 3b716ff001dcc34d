/*
 * Wraps one TCP client connection for the game. Received packets are pulled from the client's pool
 * and executed on each Update call. Update also waits until the link has been seen down for more
 * than 50 calls before reporting it lost. Send queues outgoing packets and pushes the heartbeat
 * deadline forward. The httpRequest methods hand requests to HttpClient, passing the one-shot
 * NeedLoading flag.
 */
using UnityEngine;
using System;
using UnityNetwork;
using LitJson;

public class NetManager {
    /// <summary>
    /// 发送心跳包的时间间隔 10秒
    /// </summary>
    public static readonly float HeartPackTime = 10;


 
    /// <summary>
    /// Two independent singletons exist, instance and instanceTeam, and each owns its own
    /// NetTCPClient, so they can hold two separate connections.
    /// </summary>
    private static NetManager _instance;
    private static NetManager _instanceTeam;

    public System.Action OnHttpMsgLoadStart;
    public System.Action OnHttpMsgLoadOver;
    public System.Action<object> OnHttpMsgErrCallBack;
    public System.Action<string> OnHttpMsgConnectErrCallBack;


    public static NetManager instance
    {
        get 
        {
            if (_instance == null)
            {
                _instance = new NetManager();
            }
            return _instance;
        }
    }

    public static NetManager instanceTeam
    {
        get 
        {
            if (_instanceTeam == null)
            {
                _instanceTeam = new NetManager();
            }
            return _instanceTeam;
        }
    }

    private System.Action sendMsgCallBack; //发送消息
    private System.Action closeCallBack;//通讯断开连接
    private NetTCPClient net;
    private bool isLinkOk;
    private bool isManualCloseLink;
    private Type errType;
    private int LinkCount;
    private NetPacketRecv packet;
    public float SendHeartTime;

	private bool needloading = true;
	
	/// <summary>
	/// Scales HeartPackTime when the next heartbeat deadline is computed; 0.5 halves the interval
	/// to 5 seconds.
	/// </summary>
	public float HaertTimeScale = 1f;

	public NetManager()
    {
        isLinkOk = false;
        isManualCloseLink = false;
        net = new NetTCPClient();
    }

    

    /// <summary>
    /// Parses the given bytes and executes the message at once, without going through the receive
    /// pool that Update drains.
    /// </summary>
    public void DoFrameMsg(int msgID, byte[] data)
    {
        NetPacketRecv p = net.curMessageParse.Read(msgID, data, false);
        p.exce();
        p = null;
    }

    public MessageData getMessageData
    {
        get{return net.curMessageParse.curMessageData;}
    }

    public void Update()
    {
        // Drains every packet that is waiting in the pool, so one Update call may execute many
        // messages.
        while ((packet = net.curNetPool.GetRecvPacket()) != null)
        {
            packet.exce();
            packet = null;
        }

        if(isLinkOk)
        {
            // A drop is only reported after more than 50 Update calls with the link down, and only
            // while login is marked OK and the close was not manual. The counter is then reset and
            // isLinkOk is cleared, so closeCallBack runs once for each loss.
            if (!net.isConnected && !isManualCloseLink)
            {
                LinkCount++;
                if (LinkCount > 50)
                {
                    isLinkOk = false;
                    if (closeCallBack != null)
                    {
                        closeCallBack();
                    }
                    LinkCount = 0;
                }
            }
        }
    }


	public void RegHttpErrorType(Type ErrType){
		errType = ErrType;
	}
  
   

	public bool httpRequest<T, ErrType>(string url , int msg, System.Action<T, ErrType> callBack , params object[] args)
    {
        return HttpClient.New(url, typeof(T).Name, NeedLoading).Request<T, ErrType>(msg, callBack, args); 
    }

    /// <summary>
    /// Refuses the request and returns false unless T is the exact type registered through
    /// RegHttpErrorType.
    /// </summary>
    public bool httpRequest<T>(string url , int msg,  System.Action<T> callBack , params object[] args)
    {
		if (typeof(T) != errType){
			return false;
		}
        return HttpClient.New(url, typeof(T).Name, NeedLoading).Request(msg,callBack,args);
    }


	/// <summary>
	/// One-shot flag: reading it returns the stored value and resets it to true. Setting it to
	/// false therefore affects only the next httpRequest.
	/// </summary>
	public bool NeedLoading{
		get{
			bool ret = needloading;
			needloading = true;
			return ret;
		}
		set{
			needloading = value;
		}
	}

    public bool LoginOk
    {
        get { return isLinkOk; }
        set {
            isLinkOk = value;
            if (!value)
            {
                LinkCount = 0;
            }
        }
    }

    /// <summary>
    /// Clears the manual-close flag and the login state before connecting, so loss detection stays
    /// idle until LoginOk is set to true again.
    /// </summary>
    public bool Connect(string ip, int port)
    {
        isManualCloseLink = false;
        isLinkOk = false;
        LinkCount = 0;
        return net.Connect(ip, port);
    }
    public bool isConnected
    {
        get { return net.isConnected; }
    }

    public bool isConnectedLoginOK
    {
        get { return net.isConnected & isLinkOk; }
    }

    public void Send(int msgNo, object obj)
    {
        if (net.isConnected)
        {
            net.curNetPool.AddSendPacket(msgNo, obj);
            setSendHeartTime();
            if (sendMsgCallBack != null)
            {
                sendMsgCallBack();
            }
        }
    }

    /// <summary>
    /// A manual close sets isManualCloseLink, which keeps Update from treating the drop as a lost
    /// link and calling closeCallBack.
    /// </summary>
    public void Disconnect(bool manual = false){
        isManualCloseLink = manual;
        if (net != null){
            net.Close();
        }
    }

    public void Destory()
    {
        if (net != null)
        {
            net.Free();
        }
    }

    private void setSendHeartTime()
    {
        // Example: realtimeSinceStartup 100 with HaertTimeScale 1 gives a deadline of 110.
        SendHeartTime = Time.realtimeSinceStartup + HeartPackTime*HaertTimeScale;
    }

    public void ListenSendMsg(System.Action sendMsgCallBack)
    {
        this.sendMsgCallBack = sendMsgCallBack;
    }

    public void listenClose(System.Action OnLostConnect)
    {
        this.closeCallBack = OnLostConnect;
    }
}
