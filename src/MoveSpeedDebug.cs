/*
 * Debug buttons that add or subtract 0.5 from the hero's move speed and display the new value. The
 * static Instance lets other code call ShowSpeedValue.
 */
using UnityEngine;

/// <summary>
/// 简易测试用
/// </summary>
public class MoveSpeedDebug : MonoBehaviour 
{
    public GameObject Right_Button;
    public GameObject Left_Button;
    
    public UILabel Move_SpeedLabel;
    /// <summary>
    /// Set in Start, so it stays null until this component has started.
    /// </summary>
    public static MoveSpeedDebug Instance;

	void Start () 
    {
        UIEventListener.Get(Right_Button).onClick = OnAddSpeed;
        UIEventListener.Get(Left_Button).onClick = OnDecSpeed;
        Instance = this;

	}

    private void OnAddSpeed(GameObject go)
    {
        SetSpeed(0.5f);
    }

    /// <summary>
    /// 设置速度 不宜太大 特别浮动小时的加减要精确
    /// </summary>
    /// <param name="value">Value.</param>
    private void SetSpeed(float value)
    {
        Hero m_hero = SceneManager.Instance.m_hero;
        // Clicks are ignored until the hero exists and has finished loading. From 3.0, two
        // increments give 3.5 and then 4.0.
        if (null == m_hero || !m_hero.IsLoadFinised)
        {
            return;
        } 
        m_hero.BHTreeData.m_fMoveSpeed = m_hero.BHTreeData.m_fMoveSpeed + value;
        Move_SpeedLabel.text = m_hero.BHTreeData.m_fMoveSpeed.ToString();

    }

    /// <summary>
    /// 显示速度值
    /// </summary>
    /// <param name="spd">Spd.</param>
    public void ShowSpeedValue(float spd)
    {
        Move_SpeedLabel.text = spd.ToString();
    }

    private void OnDecSpeed(GameObject go)
    {
        SetSpeed(-0.5f);
    }

}
