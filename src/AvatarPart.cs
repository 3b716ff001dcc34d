/*
 * One avatar part as the element database lists it. Its bundle, role/<m_charName>/<m_bundleName>,
 * holds the part's renderer object ("rendererobject", carrying a SkinnedMeshRenderer) and the
 * names of the bones it is skinned to (the StringHolder "bonenames").
 */
using UnityEngine;

[System.Serializable]
public class AvatarPart
{
    public string m_bundleName;
    public string m_charName;
    public string m_sName;

    private WWW _www;
    private GameObject _rendererObject;
    private StringHolder _boneNames;

    //第一次调用时开始下载部件资源包,资源都读出后返回true
    public bool IsLoaded
    {
        get
        {
            if (_www == null)
            {
                _www = new WWW(ResUrl.GetAvatarPath(m_charName, m_bundleName));
            }
            if (!_www.isDone || _www.assetBundle == null)
            {
                return false;
            }
            if (_rendererObject == null)
            {
                _rendererObject = _www.assetBundle.LoadAsset("rendererobject") as GameObject;
            }
            if (_boneNames == null)
            {
                _boneNames = _www.assetBundle.LoadAsset("bonenames") as StringHolder;
            }
            return _rendererObject != null && _boneNames != null;
        }
    }

    //每次新建一个实例,由调用者销毁
    public SkinnedMeshRenderer GetSkinnedMeshRenderer()
    {
        GameObject go = (GameObject)Object.Instantiate(_rendererObject);
        return go.GetComponent<SkinnedMeshRenderer>();
    }

    public string[] GetBoneNames()
    {
        return _boneNames.content;
    }
}
