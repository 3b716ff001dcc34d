/*
 * Counts received network messages for each protocol while IsOpen is true. OnReciveMsg adds to a
 * per-message-index NetSurveyItem in the HTTP, TCP or UDP map. Update adds up frame time and, once
 * m_fStepTime is reached, logs the TCP counts and clears every map. OnPushSurveySrv turns the
 * three maps into one text record and posts it as a form.
 */
using System.Collections.Generic;
using UnityEngine;
using usercmd;

/// <summary>
/// 网络调查数据项
/// </summary>
public class NetSurveyItem
{
    //消息类型
    public  NetSurveyItemType m_itemType;
    //消息序号
    public int                 m_msgIndex;
    //该消息收到多少次
    public int                 m_nCount ;
    //消息长度
    public int                m_nLen  ;


    public NetSurveyItem()
    {
    }

    public string   OnGetDataStream()
    {
        // Example: message 12 received 3 times for 480 bytes gives "12_3_480".
        return m_msgIndex.ToString() + "_" + m_nCount.ToString()+"_"+m_nLen.ToString();
    }
}

/// <summary>
/// 网络调查管理类单例化统计服务器连接中的相关信息
/// </summary>
public class NetSurveyMgr
{
   //是否打开统计功能开关
    public bool IsOpen = false;
    //单位统计时间
    public float m_fStepTime = 5;
   //消息统计事件
    private float _startTime = 0;

    //key:msgindex
    private Dictionary<int, NetSurveyItem> m_itemhttpMap = new Dictionary<int, NetSurveyItem>();
    //key:msgindex
    private Dictionary<int, NetSurveyItem> m_itemTcpMap = new Dictionary<int, NetSurveyItem>();
    //key:msgindex
    private Dictionary<int, NetSurveyItem> m_itemUdpMap = new Dictionary<int, NetSurveyItem>();



    /// <summary>
    /// The constructor sets the step to 1 second, which replaces the field initializer's 5.
    /// </summary>
    public NetSurveyMgr()
    {
        IsOpen = false;
        m_fStepTime = 1f;
    }
    
    private static NetSurveyMgr m_instance = null;
    public  static NetSurveyMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new NetSurveyMgr();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 获取统计消息的字典
    /// </summary>
    /// <param name="type">http tcp udp</param>
    /// <returns></returns>
    public Dictionary<int, NetSurveyItem> OnGetItemMap( NetSurveyItemType type )
    {
        // Any type other than Http, Tcp or Udp gets null.
        if (type == NetSurveyItemType.Http)
        {
            return m_itemhttpMap;
        }

        else if (type == NetSurveyItemType.Tcp)
        {
            return m_itemTcpMap;
        }

        else if (type == NetSurveyItemType.Udp)
        {
            return m_itemUdpMap;
        }

        return null;
    }

    /// <summary>
    /// 获取该消息相关的数据
    /// </summary>
    /// <param name="type"></param>
    /// <returns>类似如下格式的数据msgindex_count_len,msgindex_count_len,msgindex_count_len</returns>
    private  string  OnGetSurveyStreamByType(NetSurveyItemType type)
    {
        // While statistics are off this returns null.
        if (!IsOpen)
        {
            return null;
        }
        string  sdata = string.Empty;

        Dictionary<int, NetSurveyItem>  map =  OnGetItemMap(type);
        if( map != null)
        {
            // i only counts the separators written, so a comma is added after every item except
            // the last; with three items the result is "a,b,c".
            int i = 0;
            foreach (NetSurveyItem item in map.Values)
            {
               sdata += item.OnGetDataStream(); 

                if (i < map.Count -1)
                {
                    i++;
                    sdata += ",";
                }
            }
        }

        return sdata;
    }
    
    /// <summary>
    /// 当收到消息时将统计时间累加
    /// </summary>
    /// <param name="type">http tcp udp</param>
    /// <param name="index">消息序号</param>
    /// <param name="len">消息长度</param>
    public  void  OnReciveMsg(NetSurveyItemType type, int index, int len)
    {
        if (!IsOpen )
        {
            return;
        }

        NetSurveyItem item = null;

        Dictionary<int, NetSurveyItem> map = OnGetItemMap(type);
        if (map != null)
        { 
            // Counts and byte lengths add up across calls until OnClear runs. m_itemType is set
            // only when the item is first created.
            if( map.ContainsKey(index) )
            {
                 item = map[ index ];

                item.m_msgIndex = index;
                item.m_nLen += len;
                item.m_nCount++;
            }
            else
            {
                 item = new NetSurveyItem();

                item.m_msgIndex = index;
                item.m_itemType = type;
                item.m_nLen += len;
                item.m_nCount++;

                map.Add(index, item);
            }
        }
    }

    /// <summary>
    /// 向调查服务器发送我们据数据
    /// </summary>
    public void OnPushSurveySrv()
    {
        // When IsOpen is false, each part is null and C# concatenation treats null as empty, so
        // the record becomes ";;".
        string data_Http = OnGetSurveyStreamByType(NetSurveyItemType.Http);
        string data_Tcp = OnGetSurveyStreamByType(NetSurveyItemType.Tcp);
        string data_Udp = OnGetSurveyStreamByType(NetSurveyItemType.Udp);

        //http_rev;tcp_rev;udp_rev
        string data_All = data_Http + ";" + data_Tcp + ";" + data_Udp;

        Debug.LogWarning("[Survey Src :]" + data_All);

        WWWForm form = new WWWForm();
        form.AddField("type", "net");
        form.AddField("data", SecretInfo.ToBase64(data_All) );


        string url = "http://203.0.113.10/netstate";
        WWW www = new WWW(url , form.data);
    }


    /// <summary>
    /// 打印客户端的消息处理队列
    /// </summary>
    /// <param name="type"></param>
    public void OnLogSurveyClient(NetSurveyItemType type)
    {
        Dictionary<int, NetSurveyItem> map = OnGetItemMap(type);
        Debug.Log("[OnSurveyClient Begin---------------]");
        
        // Totals across all items of the type; the loop expects a map, so the type must be Http,
        // Tcp or Udp.
        int all_count = 0;
        int all_len = 0;
        foreach(NetSurveyItem item in map.Values)
        {
            all_count += item.m_nCount;
            all_len += item.m_nLen;

            Debug.Log(item.OnGetDataStream());
        }
        Debug.Log("[Total:] Count == " + all_count + " Len == " +all_len);
        Debug.Log("[OnSurveyClient] End----------------]");
    }

    public void OnLogMsgProcessPool()
    {
    }

    public void  OnClear()
    {
        m_itemhttpMap.Clear();
        m_itemTcpMap.Clear();
        m_itemUdpMap.Clear();
        // Resetting the timer here starts the next counting window.
        _startTime = 0f;
    }

    public void Update()
    {
        if (!IsOpen)
        {
            return;
        }

        // Only the TCP map is logged, but all three maps are cleared at the end of each window.
        if (_startTime >= m_fStepTime)
        {
            OnLogSurveyClient(NetSurveyItemType.Tcp);
            OnClear();
        }
        else
        {
            _startTime += Time.deltaTime;
        }
    }
}
