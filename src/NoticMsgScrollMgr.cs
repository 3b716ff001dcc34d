/*
 * Shows a server notice banner whose text scrolls from right to left and whose countdown label
 * updates once a second. When the notice's duration runs out, the banner destroys itself. The
 * instance is built on first access from the UI/Pop_SeverNoticMsg resource. Open sets the end time
 * and loads the notice text, and Update moves the text and refreshes the countdown.
 */
using UnityEngine;
using System;
using usercmd;

public class NoticMsgScrollMgr : MonoBehaviour 
{
    private static NoticMsgScrollMgr minstance;
    //滚动消息 公告面板
    public UILabel Title;
    public UILabel TimeLable;
    public UILabel Text;
    public Transform TextTF;
    /// <summary>
    /// Local x at which the text has fully scrolled off: end minus the text width. For example, a
    /// text 600 wide gives 84 − 600 = −516.
    /// </summary>
    float rend;
    public static NoticMsgScrollMgr instance
    {
        get
        {
            if (minstance == null)
            {
                GameObject go =  Resources.Load("UI/Pop_SeverNoticMsg") as GameObject;
                GameObject obj = GameObject.Instantiate(go) as GameObject;
                minstance = obj.GetComponent<NoticMsgScrollMgr>();
                if (minstance == null)
                {
                    minstance = obj.AddComponent<NoticMsgScrollMgr>();
                }
                Singleton<UIManager>.Instance.AddChild(obj);
            }
            return minstance;
        }
    }
    void Awake()
    {
        Title = this.transform.Find("Root/Title").GetComponent<UILabel>();
        TimeLable = this.transform.Find("Root/Time").GetComponent<UILabel>();
        Text = this.transform.Find("Root/Time/ScrollView/Text").GetComponent<UILabel>();
        TextTF = Text.transform;
        Text.text = string.Empty;
        
    }

    private float width = 1000f;
    /// <summary>
    /// Local x where each scroll pass begins; the text jumps back here after passing rend.
    /// </summary>
    private float start = 1085f;
    private float end = 84f;

    DateTime OverTime;
    public void Open(RetSendNotice notice)
    {
        OverTime = DateTime.Now.AddSeconds(notice.LastTm);
        TimeLable.text = QQMath.GetDefualtTime((int)notice.LastTm);
        Title.text = LanguageManager.GetLanguage("1680");
        if (NoticeDataMgr.Instance.NoticeUrl.Length > 0)
        {
            
            StartCoroutine(NoticeDataMgr.Instance.LoadingNotice(true,
                delegate
                {
                    Text.text = NoticeConfig.GetText(2);
                    TextTF.localPosition = Vector3.right * start;
                    rend = end - Text.width;
                }));
        }
    }

    float lasttime;
    public void Update()
    {
        // Text moves 50 units per second. It is empty until the notice loads, so nothing scrolls
        // before then.
        if (Text.text.Length > 0)
        {
            TextTF.localPosition -= Vector3.right * 50f * Time.deltaTime;
            if (TextTF.localPosition.x < rend)
            {
                TextTF.localPosition = Vector3.right * start;
            }
        }
        // Once per second of game time, rewrites the remaining seconds. When none remain, it
        // destroys the banner and clears the static field, so the next access to instance builds a
        // new banner.
        if (Time.time - lasttime > 1)
        {
            lasttime = Time.time;
            int time = (int) (OverTime - DateTime.Now).TotalSeconds;
            TimeLable.text =   QQMath.GetDefualtTime(time);
            if (time <= 0)
            {
                Destroy(this.gameObject);
                minstance = null;
            }
        }
    }
}
