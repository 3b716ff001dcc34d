/*
 * Lays out a country flag sprite and a city label as one horizontally centred pair. Set records
 * the sprite's left edge, the label's offset from that edge and the midpoint of their combined
 * width. Rend chooses what to show from the two ids, and RendLabel re-centres the pair on the
 * stored midpoint after the text, and so the label width, changes. Set must run before Rend.
 */
using usercmd;
using UnityEngine;

/// <summary>
///  国家和城市设置
/// </summary>
public class CountryAndCityItem
{
    private float offset;
    private UILabel cityLabel;
    private UISprite countrySpr;
    private Vector3 countryPos = Vector3.zero;
    private Vector3 cityPos = Vector3.zero;
    private Vector3 midPos = Vector3.zero;
    private Vector3 startPos = Vector3.zero;

    public void Set(UISprite country, UILabel city)
    {
        float length =  country.width + city.width;
        countrySpr = country;
        startPos = countrySpr.transform.localPosition - Vector3.right * (country.width * 0.5f);
        cityLabel = city;
        cityPos = cityLabel.transform.localPosition;
        midPos = startPos + Vector3.right * length * 0.5f;
        // Distance from the sprite's left edge to the label, reused on each relayout.
        offset = cityPos.x - startPos.x;
    }

    public void Rend(uint countryID, uint cityID )
    {
        // Both ids: flag and city name. Country only: flag and the country's configured name.
        // Otherwise the flag is hidden and the city name for cityID is shown.
        if (countryID > 0 && cityID > 0)
        {
           RendSprite(QQMath.GetCountryStr((int)countryID), true);
           RendLabel(QQMath.GetCityStr((int)cityID));
        }
        else if (countryID > 0 && cityID == 0)
        {
            RendSprite(QQMath.GetCountryStr((int)countryID), true);
            RendLabel(ConfigManager.Instance.GetCountryConfig((int)countryID).name);
        }
        else
        {
            RendSprite(string.Empty, false);
            RendLabel(QQMath.GetCityStr((int)cityID));
        }
    }

    private void RendSprite(string str, bool isRend)
    {
        if (countrySpr != null)
        {
            countrySpr.gameObject.SetActive(isRend);
            countrySpr.spriteName = str;
        }
    }

    private void RendLabel(string str)
    {
        if (cityLabel != null)
        {
            cityLabel.gameObject.SetActive(true);
            cityLabel.text = LanguageManager.GetLanguage(str);

            if (countrySpr.gameObject.activeInHierarchy)
            {
                // With sprite width 40 and label width 100, the pair spans 140 and starts 70 left
                // of midPos. The sprite centre lands at start + 20 and the label at start +
                // offset.
                float length = countrySpr.width + cityLabel.width;
                startPos = midPos - Vector3.right * length * 0.5f;
                countrySpr.transform.localPosition = startPos + Vector3.right * (countrySpr.width * 0.5f);
                cityLabel.transform.localPosition = startPos + Vector3.right * offset;
            }
            else
            {
                // With no flag the label alone is centred on midPos.
                cityLabel.transform.localPosition = midPos - Vector3.right * (cityLabel.width * 0.5f);
            }
        }
    }
}
