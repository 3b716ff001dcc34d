/*
 * Loads character bundles through a lazily created singleton and delivers the character prefab in
 * two stages. First the WWW download of the bundle, then an asynchronous LoadAssetAsync of the
 * GameObject named like the bundle. The finished WWW is kept in _characterBaseWWW, so later
 * requests skip straight to the second stage. Update moves finished requests from
 * m_DicAssetBundleLoadingTasks to m_DicAssetBundleTasks after firing the waiting callbacks. The
 * bundle named by RESCHAELEMENT holds the element table instead, and it is parsed into
 * per-character, per-part lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoaderCharacter : LoaderBase
{

    public static string RESCHAELEMENT = "CharacterElementDatabase";
    
    //item/character/body/body_e_00.assetbundle,列表
    private static Dictionary<string/*charName.(character.element)*/, Dictionary<string/*partType*/, List<AvatarPart>>> LoadedElements = new Dictionary<string, Dictionary<string, List<AvatarPart>>>();
    //item/character/body/body_e_00.assetbundle ,每个字典只有一个AvatarPart
    private static Dictionary<string/*charName.(character.element)*/, Dictionary<string/*partType*/, AvatarPart>> LoadedDefultElements = new Dictionary<string, Dictionary<string, AvatarPart>>();
    //item/character/body/body_man_00.assetbundle ,每个字典只有一个WWW资源
    private static Dictionary<string/*name*/, WWW> _characterBaseWWW = new Dictionary<string, WWW>();
    /// <summary>
    /// Every character name met in the element table, once each, in first-seen order.
    /// </summary>
    private static List<string> m_AvailableCharacterList = new List<string>();

    //character的StaticAssetBundle，载入AssetBundle后把AssetBundle放到m_DicAssetBundleLoadingTasks里，等待数据读取完毕，然后放入m_DicAssetBundleTasks
    private Dictionary<string, AssetBundleRequest> m_DicAssetBundleLoadingTasks = new Dictionary<string, AssetBundleRequest>();
    private Dictionary<string, AssetBundleRequest> m_DicAssetBundleTasks = new Dictionary<string, AssetBundleRequest>();

    private static LoaderCharacter m_instance = null;
    public static LoaderCharacter Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LoaderCharacter();
            }
            return m_instance;
        }
    }

    public override void LoadDone(AssetTask task)
    {
        base.LoadDone(task);
        // The element table download only fills the lists and fires no callbacks.
        if (task.m_strName == RESCHAELEMENT)//初始化加载Character时的配置表
        {
            LoadCharacterElements(task);
        }
        else//加载的 角色基础资源(如初始化的加载subway_girl和subway_man)
        {
            // Storing the WWW lets LoadAsset go straight to LoadCharacter on later requests
            // instead of downloading again.
            if (_characterBaseWWW.ContainsKey(task.m_strName))
            {
                _characterBaseWWW[task.m_strName] = task.m_www;
            }
            else
            {
                _characterBaseWWW.Add(task.m_strName, task.m_www);
            }

            LoadCharacter(task.m_strName);
        }
    }

    #region 加载character 的StaticAssetBundle,可异步加载
    /// <summary>
    /// Answers at once from a finished request that holds a GameObject, or else starts a fresh
    /// LoadAssetAsync. It does nothing while no bundle is stored, and a request still running for
    /// the name is replaced by a new one.
    /// </summary>
    private void LoadCharacter(string name)//XN_01//XN_02//XN_03
    {
        #region 当mnTask中有name对应的Asset时，判断m_DicAssetBundleTasks中有count对应的异步加载完成的实例时，不做任何处理；判断m_DicAssetBundleLoading中有count对应的异步加载完成的实例时,进行回调，然后把count放入到m_DicAssetBundleTasks，从m_DicAssetBundleLoading移除
        if (m_DicAssetBundleTasks.ContainsKey(name) && m_DicAssetBundleTasks[name].isDone && m_DicAssetBundleTasks[name].asset != null)
        {
            DoCall(name, m_DicAssetBundleTasks[name].asset as GameObject);
        }
        #endregion
        else if (_characterBaseWWW.ContainsKey(name) && _characterBaseWWW[name].assetBundle!=null)
        {

            // A finished request that yielded no GameObject is dropped, so Update can store its
            // replacement without adding a duplicate key.
            if (m_DicAssetBundleTasks.ContainsKey(name) && m_DicAssetBundleTasks[name].isDone && m_DicAssetBundleTasks[name].asset == null)
            {//XN_02和XN_03先进行了回调，但是XN_01才完成加载，所以XN_01要重新执行异步加载（这时的XN_02,03完成是被注释了的）
                m_DicAssetBundleTasks.Remove(name);
            }
            if (m_DicAssetBundleLoadingTasks.ContainsKey(name))
            {
                m_DicAssetBundleLoadingTasks[name] = _characterBaseWWW[name].assetBundle.LoadAssetAsync(name, typeof(GameObject));
            }
            else
            {
                m_DicAssetBundleLoadingTasks.Add(name, _characterBaseWWW[name].assetBundle.LoadAssetAsync(name, typeof(GameObject)));
            }
        }
    }
    #endregion

    #region 读取 20001;20002.AvatarPart（包含bundlename，和string，来islowpoly）,LoadedElements = path为key的列表字典，LoadedDefultElements 为路径为key的单个字典
    //配置表加载完成之后，加载asset
    private void LoadCharacterElements(AssetTask task)//bundl:character, CharacterElements_20002_ab.bundle_数据（为键）列表（元素都是character下副资源的path）
    {
        AvatarPartHolder avatarpartsInfo = (AvatarPartHolder)task.m_www.assetBundle.mainAsset;//读完后变成了数据类型
        foreach (AvatarPart avatarPartInfo in avatarpartsInfo.content)//get所有的配置表数据(其中包含它的分类)
        {
            // The first part is the character and the second to last the part type, e.g.
            // girl_body_ab.bundle gives girl and body. A name needs at least one underscore, or
            // the index is -1 and throws.
            string[] _strCharElementName = avatarPartInfo.m_bundleName.Split('_');//switch_girl_man_body_e_0000002a_ab.bundle
            string charName = _strCharElementName[0];
            string _strElementType = _strCharElementName[_strCharElementName.Length - 2];//数组倒数第二个
            avatarPartInfo.m_charName = charName;
            if (!m_AvailableCharacterList.Contains(charName))
            {
                m_AvailableCharacterList.Add(charName);
            }
            if (!LoadedElements.ContainsKey(charName))
            {
                LoadedElements.Add(charName, new Dictionary<string, List<AvatarPart>>());
            }
            if (!LoadedElements[charName].ContainsKey(_strElementType))
            {
                LoadedElements[charName].Add(_strElementType, new List<AvatarPart>());
            }
            LoadedElements[charName][_strElementType].Add(avatarPartInfo);
        }
    }

    

    

    #endregion

    /// <summary>
    /// An unknown name starts a download. A stored WWW with a bundle goes to LoadCharacter, and one
    /// without a bundle does nothing, leaving its callbacks queued.
    /// </summary>
    public override void LoadAsset(string name)
    {
        if (!_characterBaseWWW.ContainsKey(name))
        {
            LoadTargetAsset(name, "character");
        }
        else
        {
            if (_characterBaseWWW[name].isDone && _characterBaseWWW[name].assetBundle!=null)
            {
                LoadCharacter(name);
            }
        }
    }

     public override void Update()
	{
		base.Update ();
        // 异步加载有没有完成
        List<string> keys = new List<string>(m_DicAssetBundleLoadingTasks.Keys);
        foreach (string key in keys)
        {
            if (m_DicAssetBundleLoadingTasks[key].isDone)
            {
                // Callbacks run before the request is moved, and they receive null when the bundle
                // had no GameObject of that name.
                DoCall(key, m_DicAssetBundleLoadingTasks[key].asset as GameObject);//资源回调，这时候回调的是StaticAssetBundle
                m_DicAssetBundleTasks.Add(key, m_DicAssetBundleLoadingTasks[key]);
                m_DicAssetBundleLoadingTasks.Remove(key);
            }
        }
	}
}
