/*
 * Holds one login and one battle stage and forwards each frame to whichever is current. Init must
 * run first, since ChangeStage only chooses among the stages it creates.
 */
using UnityEngine;

public class GameStageMachine : Singleton<GameStageMachine>
{

    public enum StageType
    {
        None,
        Login,
        Battle
    }

    public StageType m_curStageType;
    //登录
    public LoginStage m_loginStage;
    //战斗
    public BattleStage m_battleStage;
    /// <summary>
    /// 现在的舞台
    /// </summary>
    public GameStage m_curStage;

    public GameStageMachine()
        : base()
    {

    }

    public void Init()
    {
        m_loginStage = new LoginStage();
        m_battleStage = new BattleStage();
    }

    public void Update()
    {
        if (m_curStage != null)
        {
            m_curStage.Update();
        }

    }

    public void ChangeStage(StageType type)
    {
        // Asking for the active type does nothing, so a stage is never ended and begun again;
        // since the type starts as None, asking for None first is also a no-op.
        if (m_curStageType == type)
        {
            return;
        }

        if (m_curStage != null)
        {
            // The type is reset before End, so a failed lookup below leaves the machine at None
            // with no stage.
            m_curStageType = StageType.None;
            m_curStage.End();
            m_curStage = null;
        }

        switch (type)
        {
            case StageType.Login:
                m_curStage = m_loginStage;
                break;
            case StageType.Battle:
                m_curStage = m_battleStage;
                break;
        }

        // Reached for None, or for any type before Init has run.
        if (m_curStage == null)
        {
            Debug.LogWarning("[GameStageMachine.Change(): can't find type " + type + " stage!!!!]");
            return;
        }

        if (m_curStage != null)
        {
            m_curStage.Begin();
            m_curStageType = type;
        }
    }
}
