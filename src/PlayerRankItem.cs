/*
 * Fills one end-of-match ranking row from an EndPlayer record and destroys the row's GameObject on
 * cleanup. setObj binds child widgets through the base and then activates the row; SetData writes
 * the labels and lays out country and city.
 */
using usercmd;
using UnityEngine;

public class PlayerRankItem : UI_RankItem
{
    private CountryAndCityItem _countryItem;
    private EndPlayer _playerData;

    public override void setObj(UnityEngine.GameObject obj)
    {
        base.setObj(obj);
        _OPLogicBase.m_gameObj.SetActive(true);
    }

    public void SetData(EndPlayer data)
    {
        _playerData = data;
        //自己
        bool self = (data.Id == LocalDataManager.ID);

        Label_Name.text = data.Name;
        Label_Ranking.text = data.Rank.ToString();
        Label_Kill.text = data.KillNum.ToString();
        Label_Died.text = data.DeadNum.ToString();
        // A money value of zero shows "--" instead of a number.
        if (data.Money > 0)
        {
            Label_Token.text = data.Money.ToString();
        }
        else
        {
            Label_Token.text = "--";
        }

        _countryItem = new CountryAndCityItem();
        _countryItem.Set(Sprite_Position, Label_Position);
        // Location packs the country id in the high 16 bits and the city id in the low 16, so
        // 0x00030005 gives country 3 and city 5.
        _countryItem.Rend(data.Location >> 16, data.Location & 0x0000ffff);
    }

    public override void Destroy()
    {
        base.Destroy();
        _countryItem = null;
        if (_OPLogicBase.m_gameObj != null)
        {
            // The row is detached from its parent before being destroyed immediately.
            _OPLogicBase.m_gameObj.transform.parent = null;
            UnityEngine.Object.DestroyImmediate(_OPLogicBase.m_gameObj);
            _OPLogicBase.m_gameObj = null;
        }
    }

}
