/*
 * Keeps every live GameAvatar in a lazily created singleton, keyed by avatar name, and drives each
 * one's loading state machine from Update once the element database is ready. The static
 * dictionaries are caches shared with GameAvatar: the parsed parts database, default part sets,
 * base bundle downloads and prefab load requests, all per character. Creating a name that already
 * exists re-equips that avatar instead of building a new one. Avatars that reach the Dead state
 * are dropped during Update.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AvatarManager
{
    /// <summary>
    /// Keyed by the first entry of an equip list, which GameAvatar also takes as its name.
    /// </summary>
    private Dictionary<string, GameAvatar> _avatarDic;

    private AvatarManager()
    {
        _avatarDic = new Dictionary<string, GameAvatar>();
    }

    #region

    private static AvatarManager _instance = null;


    //key is character; sub key is part type
    public static Dictionary<string, Dictionary<string, List<AvatarPart>>> LoadedElements = 
        new Dictionary<string, Dictionary<string, List<AvatarPart>>>();

    /// <summary>
    /// Per character, the default part set built once from the role config; each new avatar of that
    /// character copies it.
    /// </summary>
    public static Dictionary<string, Dictionary<string, AvatarPart>> LoadedDefultElements =
        new Dictionary<string, Dictionary<string, AvatarPart>>();

    /// <summary>
    /// One base bundle download per character, started on first use by GameAvatar and reused by
    /// every later avatar of that character.
    /// </summary>
    public static Dictionary<string, WWW> _characterBaseWWW = new Dictionary<string, WWW>();
    public static Dictionary<string, WWW> m_CharSetWWWs = new Dictionary<string, WWW>();
    /// <summary>
    /// Async loads of the characterbase prefab, one per character; a load that finishes with a null
    /// asset is replaced and polled again.
    /// </summary>
    public static Dictionary<string, AssetBundleRequest> characterBaseRequests = new Dictionary<string, AssetBundleRequest>();
    /// <summary>
    /// Character prefixes found in the element database, added while it is parsed.
    /// </summary>
    public static List<string> m_AvailableCharacterList = new List<string>();
    public static Dictionary<string, AssetBundleRequest> m_weaponRequests = new Dictionary<string, AssetBundleRequest>(); 

    public static WWW m_weaponBase = null;
    /// <summary>
    /// Download of the element database, started lazily by GameAvatar.ReadyToUse.
    /// </summary>
    public static WWW m_Database = null;

    public static AvatarManager Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new AvatarManager();
            }
            return _instance;
        }
    }

    #endregion

    #region 实现

    /// <summary>
    /// Returns null for a null or empty list. An avatar already registered under the same name is
    /// re-equipped, and the callback is not passed on. Otherwise a new avatar is registered, and it
    /// hands its GameObject to the callback once combining is done.
    /// </summary>
    public GameAvatar Create(List<string> equipList, Action<GameObject> callBack)
    {
        if (equipList == null || equipList.Count == 0)
        {
            return null;
        }

        GameAvatar gameAvatar = null;
        if (_avatarDic.ContainsKey(equipList[0]))
        {
            gameAvatar = _avatarDic[equipList[0]];
            Change(equipList, gameAvatar);
        }
        else
        {
            gameAvatar = new GameAvatar();
            gameAvatar.SetAvatarPartsList(equipList, callBack);
            _avatarDic.Add(equipList[0], gameAvatar);
        }

        return gameAvatar;
    }

    /// <summary>
    /// Looks the avatar up by equipList[0]; a name that is not registered makes the indexer throw
    /// KeyNotFoundException.
    /// </summary>
    public void Change(List<string> equipList, string id)
    {
        GameAvatar gameAvatar = _avatarDic[equipList[0]];
        Change(equipList, gameAvatar);
    }

    /// <summary>
    /// The avatar only reloads if the list differs from its current one, as decided by
    /// SetAvatarPartsList.
    /// </summary>
    public void Change(List<string> equipList, GameAvatar avatar)
    {
        if(avatar == null)
        {
            return;
        }
        avatar.SetAvatarPartsList(equipList);
    }

    /// <summary>
    /// Pairs with Clone: for the name "hero", the avatar "heroClone" is copied into "hero" and then
    /// flagged for Kill, so the next Update removes it.
    /// </summary>
    public GameAvatar UpdateAvatar(string name)
    {
        GameAvatar model = Get(name);
        GameAvatar modelAfterChange = Get(name + "Clone");
        
        if(model == null || modelAfterChange == null)
        {
            return null;
        }
        
        model.UpdateAvatar(modelAfterChange);
        
        Delete(modelAfterChange);

        return model;
    }

    public GameAvatar UpdateAvatar(string name, GameAvatar avatar)
    {
        GameAvatar model = Get(name);

        if(model == null)
        {
            return null;
        }

        model.UpdateAvatar(avatar);

        return model;
    }

    public GameAvatar Get(string name)
    {
        if(_avatarDic.ContainsKey(name))
        {
            return _avatarDic[name];
        }

        return null;
    }

    /// <summary>
    /// Writes into the first two entries of the model's own parts list: the name becomes name plus
    /// "Clone" and the role id becomes charact. Create then builds or re-equips from that list. For
    /// example, "hero" gives the key "heroClone". The new avatar shares the model's Fighter.
    /// </summary>
    public GameAvatar Clone(string name, string charact, Action<GameObject> callBack)
    {
        GameAvatar model = Get(name);
        if (model == null)
        {
            return null;
        }

        string replacementName = name + "Clone";
        model.AvatarPartsList[0] = replacementName;
        model.AvatarPartsList[1] = charact;

        GameAvatar newModel = Create(model.AvatarPartsList, callBack);

        newModel.AvatarFighter = model.AvatarFighter;

        return newModel;
    }

    /// <summary>
    /// Only flags the avatar. Its next Update runs Kill, which sets Dead, and AvatarManager.Update
    /// removes it in that same pass.
    /// </summary>
    public void Delete(GameAvatar avatar)
    {
        if (avatar == null)
        {
            return;
        }
        avatar.State = Avatar_State.Kill;
    }

    /// <summary>
    /// Unlike the GameAvatar overload, this tears the avatar down at once and removes it from the
    /// registry.
    /// </summary>
    public void Delete(string idStr)
    {
        if (null != _avatarDic)
        {
            if(_avatarDic.ContainsKey(idStr))
            {
                _avatarDic[idStr].Destory();
                _avatarDic.Remove(idStr);

                Debuger.Log("-------------删除------------" + idStr);
            }
        }
    }

    public void Update()
    {
        //Load the Database
        if(false == GameAvatar.ReadyToUse)
        {
            return;
        }

        // The keys are copied first because the loop removes dead avatars from the dictionary
        // while walking it.
        List<string> keys = new List<string>(_avatarDic.Keys);
        for(int idx = 0; idx < keys.Count; idx ++)
        {
            _avatarDic[keys[idx]].Update();
            if(_avatarDic[keys[idx]].State == Avatar_State.Dead)
            {
                _avatarDic.Remove(keys[idx]);
                continue;
            }
        }
    }

    #endregion
}
