/// <summary>
/// Binds the widgets of one ranking row. setObj stores the object through Itembase and then calls
/// Bind. Bind creates a new OPLogicBase rooted at that object and looks up eight children by exact
/// name, taking their UISprite or UILabel. The fields are null until setObj runs, so PlayerRankItem
/// writes to them only after calling base.setObj.
/// </summary>
public class UI_RankItem : Itembase
{
    public int m_index = 0;

    public UISprite Sprite_OtherBG;											
    public UILabel Label_Ranking;												
    public UILabel Label_Name;													
    public UILabel Label_Kill;													
    public UILabel Label_Died;													
    public UILabel Label_Token;													
    public UISprite Sprite_Position;											
    public UILabel Label_Position;												

    public override void setObj(UnityEngine.GameObject obj)
    {
        base.setObj(obj);
        Bind();
    }


    public void Bind()
    {
        _OPLogicBase = new OPLogicBase();
        _OPLogicBase.SetPanelRoot(_obj);
        Sprite_OtherBG = _OPLogicBase.GetGameObject("Sprite_OtherBG").GetComponent<UISprite>();
        Label_Ranking = _OPLogicBase.GetGameObject("Label_Ranking").GetComponent<UILabel>();
        Label_Name = _OPLogicBase.GetGameObject("Label_Name").GetComponent<UILabel>();
        Label_Kill = _OPLogicBase.GetGameObject("Label_Kill").GetComponent<UILabel>();
        Label_Died = _OPLogicBase.GetGameObject("Label_Died").GetComponent<UILabel>();
        Label_Token = _OPLogicBase.GetGameObject("Label_Token").GetComponent<UILabel>();
        Sprite_Position = _OPLogicBase.GetGameObject("Sprite_Position").GetComponent<UISprite>();
        Label_Position = _OPLogicBase.GetGameObject("Label_Position").GetComponent<UILabel>();
    }

    public void Setindex(int index)
    {
        m_index = index;
    }

   

}
