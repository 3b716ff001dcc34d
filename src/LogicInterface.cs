/*
 * Lazily created singleton of UI helpers that toggle or relabel direct children by name and format
 * large counts as k or m strings.
 */
using UnityEngine;

public class LogicInterface
{
    private static LogicInterface m_instance = null;
    public static LogicInterface Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LogicInterface();
            }
            return m_instance;
        }
    }


	/// <summary>
	/// Only direct children are searched; every child whose name matches is activated and all
	/// others are deactivated.
	/// </summary>
	public void OnChildShowOneHideAll(GameObject obj,string childName)
	{
		if (obj == null)
		{
			return;
		}
		for(int i = 0;i < obj.transform.childCount;i++)
		{
			Transform t = obj.transform.GetChild(i);
			if(childName==(t.name))
			{
				t.gameObject.SetActive(true);
			}
			else
			{
				t.gameObject.SetActive(false);
			}
		}
	}
	
	
	public void OnChildShowOneHideSingle(GameObject obj,string childName,bool bAct)
	{
		if (obj == null)
		{
			return;
		}
		for(int i = 0;i < obj.transform.childCount;i++)
		{
			Transform t = obj.transform.GetChild(i);
			if(childName==(t.name))
			{
				t.gameObject.SetActive(bAct);
			}
		}
	}
	
	public void OnChildChangeLabel(GameObject obj,string name,string text)
	{
		// FindChild looks only among direct children, and neither the child nor its UILabel is
		// checked, so both must exist.
		GameObject go = obj.transform.FindChild(name).gameObject;
		UILabel label = go.GetComponent<UILabel>();
		label.text= text;			
	}
	
	/// <summary>
	///  over 10k show
	/// </summary>
	public string GetNumberOver10k(int num)
	{
		// 12345 gives "12.34k" and 12345678 gives "12.34m", with extra digits truncated; exactly
		// 10000000 takes the k branch and gives "10000.00k".
		string str = num.ToString();
		int keShu = 0;
		int yuShu = 0;
		if(num>10000000)
		{
			keShu = num/1000000;
			yuShu = num - keShu*1000000;
			yuShu = yuShu/10000;
			
			str = keShu.ToString()+"."+yuShu.ToString("00")+"m";
			return str;
		}
		else if(num >= 10000)
		{
			keShu = num/1000;
			yuShu = num - keShu*1000;
			
			yuShu = yuShu/10;
			
			str = keShu.ToString()+"."+yuShu.ToString("00")+"k";
			return str;
		}	
		
		return num.ToString();
		
	}
}
