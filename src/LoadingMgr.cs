/*
 * Shows a single loading popup, creating it from the UI/pop_loading resource on first use and
 * reactivating the same object afterwards. CloseLoading passes it to UIManager.RemoveChild with
 * true.
 */
using UnityEngine;

public class LoadingMgr : Singleton<LoadingMgr> {

    private GameObject _uiLoading;
	public LoadingMgr()
    {
        
    }

    public void ShowLoading()
    {
        if (_uiLoading == null)
        {
            GameObject goTmp = Resources.Load("UI/pop_loading") as GameObject;
            _uiLoading = GameObject.Instantiate(goTmp) as GameObject;
            Singleton<UIManager>.Instance.AddChild(_uiLoading);
        }
        _uiLoading.SetActive(true);
    }
    public void CloseLoading()
    {
        Singleton<UIManager>.Instance.RemoveChild(_uiLoading, true);
    }
}
