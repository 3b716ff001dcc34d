/*
 * Builds one character model through a state machine that is stepped once per frame. LoadBase
 * waits for the character's base bundle, instantiates its characterbase prefab and resolves the
 * requested and default parts. LoadParts waits until every part reports loaded. Combine merges
 * their skinned meshes into the base object's renderer, fires the callback and sets Run. Kill
 * destroys the object and sets Dead, so AvatarManager drops the avatar. A parts list holds the
 * avatar name at index 0, a role id at index 1 and equip names from index 2 on. Part lookups use
 * the static database that ReadyToUse fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameAvatar
{
    public enum Skill_Type 
    {
        Non = 0,
        Attack,
        Defence,
    }
    #region
    private const string HEADNAME = "dummy_head";
    private const string PARTUPNAME = "dummy_up";
    private const string PARTDOWNNAME = "dummy_down";
    private const string WEAPONFIST = "def_fist";
    private const string NECKNAME = "Bip001 Neck";

    /// <summary>
    /// Stored by SetAvatarPartsList; OnFinishedAvatar invokes it once and then clears it.
    /// </summary>
    private Action<GameObject> _callBack;

    //Current Point to Dictionary
    private Dictionary<string, AvatarPart> _currentConfiguration = new Dictionary<string, AvatarPart>();
    /// <summary>
    /// Keyed like the current configuration, by the lower-cased last underscore segment of a part
    /// name; it fills the slots the equip list leaves empty.
    /// </summary>
    private Dictionary<string, AvatarPart> _defaultConfiguration = new Dictionary<string, AvatarPart>();

    private Fighter m_fight;
    public Fighter AvatarFighter
    {
        get { return m_fight; }
        set { m_fight = value; }
    }

    #endregion

    /// <summary>
    /// Starts in LoadBase, so a new avatar begins loading on its first Update.
    /// </summary>
    private Avatar_State _State = Avatar_State.LoadBase;

    /// <summary>
    /// Read from entry 1 of the parts list; TryParse stores 0 when that entry is not an integer.
    /// </summary>
    private int _characterID = 1;
    private string _name = string.Empty;
    private string _character = string.Empty;
    public string Character { get { return _character; } }
    public int CharacterID { get { return _characterID; } }
    private Dictionary<string, Transform> _dummyDic;


    private GameObject _avatarObj;
    private Transform _parent;
    public Transform m_objLeftLeg;
    public Transform m_objRightLeg;
    public Transform Parent
    {
        set
        {
            _parent = value;
        }
    }

    public GameObject AvatarObj
    {
        get
        {
            return _avatarObj;
        }
        set
        {
            _avatarObj = value;
        }
    }

    public string Name
    {
        get
        {
            return this._name;
        }
    }

    public Dictionary<string, AvatarPart> DefaultConfiguration
    {
        get
        {
            return _defaultConfiguration;
        }
        set
        {
            _defaultConfiguration = value;
        }
    }

    public Avatar_State State
    {
        get
        {
            return this._State;
        }
        set
        {
            this._State = value;
        }
    }

    public Transform PartTrans
    {
        get
        {
            return this._avatarObj.transform;
        }
    }
    public Transform PartUpTrans
    {
        get
        {
            if (null == _dummyDic)
            {
                return null;
            }
            if (!_dummyDic.ContainsKey(PARTUPNAME))
            {
                return null;
            }
            return _dummyDic[PARTUPNAME].transform;
        }
    }

    public Transform PartDownTrans
    {
        get
        {
            // Unlike PartUpTrans, this indexes without any checks, so a null dictionary or a
            // missing key throws.
            return _dummyDic[PARTDOWNNAME].transform;
        }
    }

    private List<string> _needAddWeaponList = new List<string>();
    private List<string> _avatarPartsList = new List<string>();
    private List<string> _weaponList = new List<string>();

    public List<string> WeaponList
    {
        get{return _weaponList;}
        set{_weaponList = value;}
    }

    /// <summary>
    /// A list that matches the current one is ignored, and the earlier callback is kept. Otherwise
    /// the list is copied, the name and role id are read from entries 0 and 1, and the character
    /// prefix is taken from the role config. The state is then reset to LoadBase so loading starts
    /// over. The list needs at least two entries. Example: ["hero", "3", ...] gives the name hero
    /// and the id 3.
    /// </summary>
    public void SetAvatarPartsList(List<string> partList, Action<GameObject> callBack = null)
    {
        if (partList == null)
        {
            return;
        }
        if(!IsChange(partList, _avatarPartsList))
        {
            return;
        }

        this._callBack = callBack;
        _avatarPartsList = new List<string>(partList);
        this._name = partList[0];
        int.TryParse(partList[1], out _characterID);

        this._character = ConfigManager.Instance.GetRoleConfig(_characterID).Char;

        this._State = Avatar_State.LoadBase;
    }

    public List<string> AvatarPartsList
    {
        get
        {
            return this._avatarPartsList;
        }
        set
        {
            this._avatarPartsList = value;
        }
    }

    /// <summary>
    /// Polled every frame by AvatarManager.Update. The first call starts the database download.
    /// Once any element has been stored, it returns true without touching the download again. A
    /// finished download that has no bundle is started over, and false is returned.
    /// </summary>
    public static bool ReadyToUse
    {
        get
        {
            if(null == AvatarManager.m_Database)
            {
                AvatarManager.m_Database = new WWW(ResUrl.GetAvatarPath(null, "CharacterElementDatabase.assetbundle"));
            }

            if(0 != AvatarManager.LoadedElements.Count)
            {
                return true;
            }

            if(false == AvatarManager.m_Database.isDone)
            {
                return false;
            }

            if(AvatarManager.m_Database.assetBundle == null)
            {
                AvatarManager.m_Database = new WWW(ResUrl.GetAvatarPath(null, "CharacterElementDatabase.assetbundle"));
                Debuger.Log("-----加载Database.assetBundle为空----");
                return false;
            }

            // The bundle's main asset must be an AvatarPartHolder, or the cast throws.
            AvatarPartHolder database = (AvatarPartHolder)AvatarManager.m_Database.assetBundle.mainAsset;
            
            string character;
            string parttype;
            
            character = string.Empty; 
            parttype = string.Empty;

            foreach(AvatarPart part in database.content)
            {
                // Names are split on underscores: the first segment is the character and the
                // second-to-last is the part type. For example, "c01_body_a" is filed under c01,
                // type body. A name with no underscore throws IndexOutOfRangeException.
                string[] words = part.m_bundleName.Split('_');
                
                character = words[0];
                parttype = words[words.Length - 2];
                part.m_charName = character;

                if(false == AvatarManager.m_AvailableCharacterList.Contains(character))
                {
                    AvatarManager.m_AvailableCharacterList.Add(character);
                }

                if(false == AvatarManager.LoadedElements.ContainsKey(character))
                {
                    AvatarManager.LoadedElements.Add(character, new Dictionary<string, List<AvatarPart>>());
                }
                
                if(false == AvatarManager.LoadedElements[character].ContainsKey(parttype))
                {
                    AvatarManager.LoadedElements[character].Add(parttype, new List<AvatarPart>());
                }
                
                AvatarManager.LoadedElements[character][parttype].Add(part);
            }

            return true;
        }
    }

    #region

    /// <summary>
    /// Compares entry by entry with the stored parts list. A different length or any differing
    /// entry counts as a change; the same names in the same order do not.
    /// </summary>
    private bool IsChange(List<string> newList, List<string> oldList)
    {
        if(newList == null)
        {
            return false;
        }
        if(oldList == null)
        {
            return true;
        }
        if(newList.Count != _avatarPartsList.Count)
        {
            return true;
        }

        for(int idx = 0; idx < newList.Count; idx ++)
        {
            if(newList[idx] != _avatarPartsList[idx])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Equip names start at index 2 because entries 0 and 1 hold the name and role id. An unknown
    /// character returns before the clear, so the previous configuration stays.
    /// </summary>
    public void ParseParts(List<string> partsList, string character)
    {
        if(null == partsList)
        {
            return;
        }

        if (false == AvatarManager.LoadedElements.ContainsKey(character))
        {
            return;
        }

        _currentConfiguration.Clear();
        
        for (int idx = 2; idx < partsList.Count; idx++)
        {
            AddElement(_currentConfiguration, character, partsList[idx]);
        }
    }

    /// <summary>
    /// The lower-cased second-to-last segment selects the part type list, and the lower-cased last
    /// segment becomes the slot key. For example, "c01_body_a" searches type body and is stored
    /// under "a". An unknown type is skipped. Two names with the same last segment make Add throw
    /// ArgumentException.
    /// </summary>
    private void AddElement(Dictionary<string, AvatarPart> dic, string character, string equipName)
    {
        string[] splits = equipName.Split('_');
        string parttype = splits[splits.Length - 2].ToLower();
        string suffix = splits[splits.Length - 1].ToLower();
        
        if (false == AvatarManager.LoadedElements[character].ContainsKey(parttype))
        {
            return;
        }
        
        List<AvatarPart> chaElements = AvatarManager.LoadedElements[character][parttype];
        if (null == chaElements)
        {
            return;
        }
        
        dic.Add(suffix, GetElement(chaElements, equipName));
    }

    /// <summary>
    /// The stored name is lower-cased before the compare while equipName is used as given, so
    /// equipName must already be lower case to match. No match throws.
    /// </summary>
    private AvatarPart GetElement(List<AvatarPart> chaEle, string equipName)
    {
        AvatarPart ret = null;
        
        foreach (AvatarPart part in chaEle)
        {
            if (part.m_sName.ToLower() != equipName)
            {
                continue;
            }
            ret = part;
            break;
        }
        if (null == ret)
        {
            throw new Exception("Element not found: " + equipName);
        }
        
        return ret;
    }

    /// <summary>
    /// Runs each frame while in LoadBase, and each early return waits for the next frame. The steps
    /// go in order: bundle download, the shared async prefab load, instantiation, then
    /// configuration.
    /// </summary>
    public void CheckLoadBase()
    {
        //if not loaded, return
        if(false == CurrentCharacterBase.isDone)
        {
            return;
        }
        
        //if loaded, but not in the DIC, Load the characterbase
        if(false == AvatarManager.characterBaseRequests.ContainsKey(_character))
        {
            // Added once per character, so later avatars of that character reuse the finished
            // request.
            AvatarManager.characterBaseRequests.Add(_character, CurrentCharacterBase.assetBundle.LoadAssetAsync("characterbase", typeof(GameObject)));
        }

        if(false == AvatarManager.characterBaseRequests[_character].isDone)
        {
            return;
        }

        if(AvatarManager.characterBaseRequests[_character].asset == null)
        {
            // A request that finished without an asset is replaced and checked again next frame.
            AvatarManager.characterBaseRequests[_character] = CurrentCharacterBase.assetBundle.LoadAssetAsync("characterbase", typeof(GameObject));
            return;
        }

        // The prefab is only instantiated when no object exists, so reloading after
        // SetAvatarPartsList keeps the existing base object.
        if(null == _avatarObj)
        {
            _avatarObj = UnityEngine.Object.Instantiate(AvatarManager.characterBaseRequests[_character].asset) as GameObject;
            _avatarObj.name = _character;
        }
        
        // Defaults come first, then the equip list, and CheckDefaultElement then fills the slots
        // the equip list left empty.
        CreateDefaultConfiguration(_characterID, _character);
        ParseParts(_avatarPartsList, _character);
        
        CheckDefaultElement();
  
        this._State = Avatar_State.LoadParts;
    }

    /// <summary>
    /// Clears and nulls every list and configuration and destroys the object at once;
    /// AvatarManager.Delete(string) removes the registry entry right after.
    /// </summary>
    public void Destory()
    {
        if (null != _needAddWeaponList)
        {
            _needAddWeaponList.Clear();
            _needAddWeaponList = null;
        }
        if (null != _avatarPartsList)
        {
            _avatarPartsList.Clear();
            _avatarPartsList = null;
        }
        if (null != _weaponList)
        {
            _weaponList.Clear();
            _weaponList = null;
        }
        if(null != _currentConfiguration)
        {
            _currentConfiguration.Clear();
            _currentConfiguration = null;
        }

        if(null != _defaultConfiguration)
        {
            _defaultConfiguration.Clear();
            _defaultConfiguration = null;
        }

        if (_avatarObj != null)
        {
            UnityEngine.Object.DestroyImmediate(_avatarObj);
            _avatarObj = null;
        }
    }

    /// <summary>
    /// A default set that is already filled is kept. The first avatar of a character builds the set
    /// from the role config's Part field, split on '|', and caches a copy in LoadedDefultElements;
    /// later avatars copy that cache. If the role config is missing, nothing is cached, so the next
    /// avatar tries again.
    /// </summary>
    private void CreateDefaultConfiguration(int characterID, string character)
    {
        if(_defaultConfiguration.Count != 0)
        {
            return;
        }
        if(AvatarManager.LoadedDefultElements.ContainsKey(character))
        {
            _defaultConfiguration = new Dictionary<string, AvatarPart>(AvatarManager.LoadedDefultElements[character]);
        }
        else
        {
            RoleConfig roleConfig = ConfigManager.Instance.GetRoleConfig(characterID);
            if (roleConfig == null)
            {
                Debuger.Log("----------默认装备--------" + character + "--------不存在---------------");
                return;
            }
            string[] words = roleConfig.Part.Split('|');
            if(null!=words)
            {
                foreach (string text in words)
                {
                    AddElement(_defaultConfiguration, character, text);
                }
            }
            AvatarManager.LoadedDefultElements.Add(character, new Dictionary<string, AvatarPart>(_defaultConfiguration));
        }
    }

    /// <summary>
    /// Slots the equip list already set are kept; only missing keys take the default part.
    /// </summary>
    private void CheckDefaultElement()
    {
        if(null == _currentConfiguration)
        {
            return;
        }
        if(null == _defaultConfiguration)
        {
            return;
        }

        List<string> overridingKeys = new List<string>(_defaultConfiguration.Keys);
        for(int idx = 0; idx < overridingKeys.Count; idx ++)
        {
            if(false == _currentConfiguration.ContainsKey(overridingKeys[idx]))
            {
                _currentConfiguration.Add(overridingKeys[idx], _defaultConfiguration[overridingKeys[idx]]);
            }
        }
    }

    /// <summary>
    /// Stays in LoadParts until every configured part reports IsLoaded. A null configuration, as
    /// after Destory, goes straight to Combine.
    /// </summary>
    public void CheckLoadParts()
    {
        if (null == _currentConfiguration)
        {
            Debuger.Log("------------------融合数据为空--------------------");
            this._State = Avatar_State.Combine;
            return;
        }
        foreach(AvatarPart part in _currentConfiguration.Values)
        {
            if(false == part.IsLoaded)
            {
                return;
            }
        }
        
        this._State = Avatar_State.Combine;
        return;
    }

    /// <summary>
    /// Each part adds its materials and one CombineInstance per submesh, in the same order. With
    /// mergeSubMeshes false, material i then applies to submesh i whenever each part's material
    /// count equals its submesh count.
    /// </summary>
    public void Combine()
    {
        if(_avatarObj == null)
        {
            return;
        }
        float startTime = UnityEngine.Time.realtimeSinceStartup;
        List<CombineInstance> combineList = new List<CombineInstance>();
        List<Material> materials = new List<Material>();
        List<Transform> bones = new List<Transform>();
        // Gathered once; each bone name is matched linearly against these transforms, and a name
        // with no match is skipped, which shortens the bone list.
        Transform[] rootBoneEnumerator = _avatarObj.GetComponentsInChildren<Transform>();
        List<Matrix4x4> bindposes = new List<Matrix4x4>();
        int index = 0;
        foreach (AvatarPart part in _currentConfiguration.Values)
        {
            SkinnedMeshRenderer smr = part.GetSkinnedMeshRenderer();
            materials.AddRange(smr.materials);
            for (int idx = 0; idx < smr.sharedMesh.subMeshCount; idx++)
            {
                CombineInstance ci = new CombineInstance();
                ci.mesh = smr.sharedMesh;
                ci.subMeshIndex = idx;
                combineList.Add(ci);
            }
            foreach (string bone in part.GetBoneNames())
            {
                foreach (Transform rootBone in rootBoneEnumerator)
                {
                    if (rootBone.name != bone)
                    {
                        continue;
                    }
                    bones.Add(rootBone);
                    // A transform's worldToLocal times its localToWorld multiplies to the identity
                    // matrix.
                    Matrix4x4 matrix = rootBone.worldToLocalMatrix * rootBone.localToWorldMatrix;
                    bindposes.Add(matrix);
                    break;
                }
            }
            index ++;
            // Unity's Destroy is deferred to the end of the frame, so the part's data can still be
            // read below.
            UnityEngine.Object.Destroy(smr.gameObject);
        }
        // The base prefab must carry a SkinnedMeshRenderer on its root; otherwise this is null and
        // the next line throws.
        SkinnedMeshRenderer renderer = _avatarObj.GetComponent<SkinnedMeshRenderer>();
        renderer.sharedMesh = new Mesh();
        // useMatrices false ignores source transforms, so vertices keep each part mesh's own
        // space.
        renderer.sharedMesh.CombineMeshes(combineList.ToArray(), false, false);
        renderer.bones = bones.ToArray();
        renderer.materials = materials.ToArray();

        OnFinishedAvatar();
    }

    /// <summary>
    /// The callback runs at most once per load; the Run state leaves Update idle.
    /// </summary>
    private void OnFinishedAvatar()
    {
        if(null != _callBack)
        {
            _callBack(_avatarObj);
        }
        this._callBack = null;
        this._State = Avatar_State.Run;
    }

    /// <summary>
    /// Reached through the Kill state that AvatarManager.Delete sets; Dead tells
    /// AvatarManager.Update to remove the entry.
    /// </summary>
    public void Kill()
    {
        if(null != _avatarObj)
        {
            UnityEngine.Object.DestroyImmediate(_avatarObj);
            _avatarObj = null;
        }
        this._callBack = null;
        this._State = Avatar_State.Dead;
    }

    public void Update()
    {
        // Run and Dead have no case, so an avatar in either state does nothing here.
        switch (this._State)
        {
            case Avatar_State.LoadBase:
                CheckLoadBase();
                break;
            case Avatar_State.LoadParts: 
                CheckLoadParts();
                break;
            case Avatar_State.Combine:
                Combine();
                break;
            case Avatar_State.Kill:
                Kill();
                break;
        }
    }

    #endregion

    /// <summary>
    /// Starts this character's base bundle download on first access and shares it, through the
    /// static cache, with every avatar of the same character.
    /// </summary>
    private WWW CurrentCharacterBase
    {
        get
        {
            if(false == AvatarManager._characterBaseWWW.ContainsKey(_character))
            {
                AvatarManager._characterBaseWWW.Add(_character, new WWW(ResUrl.GetAvatarPath(_character, _character + "_characterbase.assetbundle")));
            }
            return AvatarManager._characterBaseWWW[_character];
        }
    }

    /// <summary>
    /// Replaces this avatar's object with a copy of the other's, under the same parent, and adopts
    /// its lists, defaults and state. The lists are assigned by reference, not copied. Nothing
    /// happens if this avatar has no object yet.
    /// </summary>
    public void UpdateAvatar(GameAvatar avatar)
    {
        if(avatar == null)
        {
            return;
        }
        if(null != _avatarObj)
        {
            Transform parent = _avatarObj.transform.parent;

            UnityEngine.Object.DestroyImmediate(_avatarObj);
            _avatarObj = GameObject.Instantiate(avatar.AvatarObj) as GameObject;

            ObjectUtil.SetParent(_avatarObj, parent);
            this._avatarPartsList = avatar.AvatarPartsList;
            this._defaultConfiguration = avatar.DefaultConfiguration;
            this._weaponList = avatar.WeaponList;
            this._State = avatar.State;
        }
    }
}
