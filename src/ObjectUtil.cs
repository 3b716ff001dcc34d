/*
 * Static helpers for Unity and NGUI scenes. They find and bind children by path or by recursive
 * name search, wire click handlers, and create, clone, reparent and reset objects. Others set
 * layers, static flags and active states, map an atlas sprite onto a quad's material through UV
 * offset and scale, load lightmaps from an asset bundle, and convert Unix times, time spans and
 * comma-separated vectors. The methods share no state, and the GameObject overloads of
 * AtlasToMaterial resolve the renderer's material and delegate to the Material overloads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

public class ObjectUtil {

    public static void adjustDPI(GameObject obj)
    {
        UIRoot root = obj.GetComponent<UIRoot>();
        if (root != null)
        {
            // for example   basicScreenWidth 640  basicScreenHeight 960
            float screenRatio = (float)Screen.width / Screen.height;
            float DPI = 1.775f;
            // 640 × 1.775 = 1136, so a 1080×1920 screen (ratio 0.5625) gets 1136 / 0.5625 ≈
            // 2019.6, truncated to 2019; wider screens get smaller heights, and objects without a
            // UIRoot are left unchanged.
            root.manualHeight = (int)(640 * DPI / screenRatio);
        }
    }

    public static T GetField<T>(object obj,string key)
    {
        Type type = obj.GetType();
        // Type.GetField without binding flags finds only public fields, so an unknown or
        // non-public name leaves field null and the GetValue call throws; a mismatched T throws
        // when casting.
        FieldInfo field = type.GetField(key);

        return (T)field.GetValue(obj);
    }

    /// <summary>
    /// Builds a Quad primitive showing one atlas sprite; Renderer.material gives the quad its own
    /// material instance, so the shader swap and UV changes leave the atlas material itself
    /// untouched.
    /// </summary>
    public static GameObject CreateFromAtlas(UIAtlas atlas, int idx, string shade = "Mobile/Particles/Alpha Blended")
    {
        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Quad);
        go.GetComponent<Renderer>().material = atlas.spriteMaterial;
        go.GetComponent<Renderer>().material.shader = Shader.Find(shade);
        AtlasToMaterial(atlas, idx, go.GetComponent<Renderer>().material);
        return go;
    }

    /// <summary>
    /// Same as the index overload, but the sprite is chosen by name.
    /// </summary>
    public static GameObject CreateFromAtlas(UIAtlas atlas, string key, string shade = "Mobile/Particles/Alpha Blended")
    {
        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Quad);
        go.GetComponent<Renderer>().material = atlas.spriteMaterial;
        go.GetComponent<Renderer>().material.shader = Shader.Find(shade);
        AtlasToMaterial(atlas, key, go.GetComponent<Renderer>().material);
        return go;
    }

    public static void AtlasToMaterial(UIAtlas atlas, int idx, GameObject obj)
    {
        if (obj == null || atlas == null)
        {
            return;
        }
        Material material = obj.GetComponent<Renderer>().material;
        if (material != null)
        {
            AtlasToMaterial(atlas, idx, material);
        }
    }

    public static void AtlasToMaterial(UIAtlas atlas, string key, GameObject obj)
    {
        if (obj == null || atlas == null)
        {
            return;
        }
        Material material = obj.GetComponent<Renderer>().material;
        if (material != null)
        {
            AtlasToMaterial(atlas, key, material);
        }
    }

    public static void AtlasToMaterial(UIAtlas atlas, int idx, Material material)
    {
        // An index outside the sprite list selects sprite 0 instead of throwing.
        if (idx < 0 || idx >= atlas.spriteList.Count)
        {
            idx = 0;
        }
        UISpriteData sprite = atlas.spriteList[idx];

        float fw = atlas.spriteMaterial.mainTexture.width;
        float fh = atlas.spriteMaterial.mainTexture.height;

        float x = sprite.x;
        float y = sprite.y;
        float w = sprite.width;
        float h = sprite.height;
        // Offset and scale select the sprite's rectangle in UV space, and y is flipped because v
        // counts from the texture bottom. For example, a 1024×1024 atlas with sprite x=0, y=0,
        // w=256, h=128 gives offset (0, 0.875) and scale (0.25, 0.125).
        material.mainTextureOffset = new Vector2(x / fw, (fh - y - h) / fh);
        material.mainTextureScale = new Vector2(w / fw, h / fh);
    }

    public static void AtlasToMaterial(UIAtlas atlas, string key, Material material)
    {
        UISpriteData sprite = atlas.GetSprite(key);
        // An unknown name falls back to the first sprite in the list.
        if (sprite == null)
        {
            sprite = atlas.spriteList[0];
        }
        float fw = atlas.spriteMaterial.mainTexture.width;
        float fh = atlas.spriteMaterial.mainTexture.height;

        float x = sprite.x;
        float y = sprite.y;
        float w = sprite.width;
        float h = sprite.height;
        material.mainTextureOffset = new Vector2(x / fw, (fh - y - h) / fh);
        material.mainTextureScale = new Vector2(w / fw, h / fh);
    }
   

    /// <summary>
    /// 监听按钮事件
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="name"></param>
    /// <param name="handle"></param>
    public static void Listen(GameObject parent,string name,UIEventListener.VoidDelegate handle)
    {
        // Assignment replaces any click handler the child already had instead of adding to it; a
        // missing child is ignored.
        Transform t = parent.transform.FindChild(name);
        if (t != null)
        {
            UIEventListener.Get(t.gameObject).onClick = handle;
        }
    }

    /// <summary>
    /// 监听按钮事件
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="name"></param>
    /// <param name="handle"></param>
    public static void ListenChildren(GameObject parent, string name, UIEventListener.VoidDelegate handle)
    {
        Transform t = parent.transform.FindChild(name);
        if (t != null)
        {
            // Only the direct children of the found node receive the handler, not the node itself
            // or deeper descendants.
            int childCount = t.childCount;
            for (int i = 0; i < childCount; i++)
            {
                UIEventListener.Get(t.GetChild(i).gameObject).onClick = handle;
            }
        }
    }

    public static void SetAcitveChild(GameObject targetObj, string pName , bool active)
    {
        if (targetObj != null)
        {
             Transform t = targetObj.transform.Find(pName);
            if (t != null)
            {
                t.gameObject.SetActive(active);
            }
        }
    }

    public static void SetStatic(GameObject targetObj, string pName)
    {
        if (targetObj != null)
        {
            Transform myTransform = targetObj.transform.Find(pName);

            // Marks the found node and its direct children static, but not grandchildren, and logs
            // each child.
            myTransform.gameObject.isStatic = true;
            int count = myTransform.childCount;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    myTransform.GetChild(i).gameObject.isStatic = true;
                    Debuger.Log("----------创建static--------------" + myTransform.GetChild(i).gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Depth-first search that first tries the name as a direct path, then recurses only into
    /// children active in the hierarchy, so matches under inactive branches are never returned; the
    /// first match in child order wins.
    /// </summary>
    public static Transform GetActiveChild(string name, Transform gameObj)
    {
        Transform t = gameObj.FindChild(name);
        if (t != null && t.gameObject.activeInHierarchy)
        {
            return t;
        }
        else
        {
            for (int i = 0; i < gameObj.childCount; i++)
            {
                Transform childTran = gameObj.GetChild(i);
                if (childTran.gameObject.activeInHierarchy)
                {
                    Transform result = GetActiveChild(name, childTran);
                    if (result != null && result.gameObject.activeInHierarchy)
                    {
                        return result;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The same depth-first search without the activity checks: it returns the first descendant
    /// found by that name in child order, or null.
    /// </summary>
    public static Transform GetChild(string name, Transform gameObj)
    {
        Transform t = gameObj.FindChild(name);
        if (t != null)
        {
            return t;
        }
        else
        {
            for (int i = 0; i < gameObj.childCount; i++)
            {
                Transform childTran = gameObj.GetChild(i);
                Transform result = GetChild(name, childTran);
                if (result != null)
                {
                    return result;
                }
            }
        }
        return null;
    }

    public static GameObject FindChild(GameObject targetObj, string pName)
    {
        if (targetObj != null)
        {
            Transform t = targetObj.transform.Find(pName);
            if (t != null)
            {
                return t.gameObject;
            }
        }
        return null;
    }

    public static GameObject HideChild(GameObject parent,string childPath,bool isEnable)
    {
        // isEnable goes straight to SetActive, so true makes the child active; the child is
        // returned, or null when the path matches nothing.
        Transform child = parent.transform.Find(childPath);
        if (child != null)
        {
            child.gameObject.SetActive(isEnable);
            return child.gameObject;
        }
        return null;
    }

    /// <summary>
    /// 获取子节点控件列表
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="trans"></param>
    /// <param name="proStr"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static List<T> Binds<T>(Transform trans, string proStr, string path)
    {
        Transform t = trans.Find(path);
        if (t == null)
        {
            return null;
        }
        // Collects components from children named proStr followed by 0, 1, 2 and so on, stopping
        // at the first missing number. With proStr "item" and children item0, item1 and item3, the
        // list holds two entries. A missing path gives null, and no ...0 child gives an empty
        // list.
        int index = 0;
        Transform c = t.Find(proStr + index.ToString());
        List<T> list = new List<T>();
        while (c != null)
        {
            // Whatever GetComponent returns is added, so list indices stay aligned with the child
            // numbers.
            list.Add(c.GetComponent<T>());
            ++index;
            c = t.Find(proStr + index);
        }
        return list;
    }

    /// <summary>
    /// 获取节点控件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="trans"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static T Bind<T>(Transform trans, string path)
    {
        Transform t = trans.Find(path);
        if (t == null)
        {
            // A missing path gives default(T), which is null for reference types.
            return default(T);
        }
        return t.GetComponent<T>();
    }

    /// <summary>
    /// 添加脚本，防止重复添加
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="trans"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static T AddMissingComponent<T>(Transform trans,string path) where T:Component
    {
        Transform t = trans.Find(path);
        if (t == null)
        {
            return null;
        }
        // Returns null when the path is missing; otherwise NGUITools.AddMissingComponent supplies
        // the component on the found child.
        return NGUITools.AddMissingComponent<T>(t.gameObject);
    }

    /// <summary>
    ///max 渲染挂lightmap
    /// </summary>
    /// <param name="asset"></param>
    /// <returns></returns>
    public static GameObject CreateSceneWithLightMap(AssetBundle asset)
    {
        List<Texture2D> textureLst = new List<Texture2D>();
        Texture2D tex;
        
        int i = 0;
        // Loads LightmapFar-0, LightmapFar-1 and so on until the first missing name, so i ends as
        // the count: 2 when only -0 and -1 exist, and a gap in the numbering ends the scan.
        do
        {
            tex = asset.LoadAsset("LightmapFar-" + i.ToString()) as Texture2D;
            if (tex != null)
            {
                textureLst.Add(tex);
                i++;
            }
        } while (tex != null);

        LightmapData[] lightData = new LightmapData[i];

        for (int j = 0; j < i; ++j)
        {
            LightmapData t = new LightmapData();
            t.lightmapFar = textureLst[j];
            lightData[j] = t;
        }

        // Replaces the scene's whole lightmap list, with index n holding LightmapFar-n, before the
        // bundle's main asset is instantiated.
        LightmapSettings.lightmaps = lightData;
        return UnityEngine.Object.Instantiate(asset.mainAsset) as GameObject;
    }

    /// <summary>
    /// 创建一个克隆对象
    /// </summary>
    /// <param name="objName"></param>
    /// <param name="parent"></param>
    /// <returns></returns>
    public static GameObject CloneObject( GameObject objName , Transform parent = null)
    {
        if (objName != null)
        {
            GameObject go = GameObject.Instantiate(objName) as GameObject;
            if(parent != null)
                go.transform.parent = parent;
            // Reset runs after parenting, so the clone sits at its parent's origin with zero local
            // rotation and unit local scale.
            ObjectUtil.Reset(go);
            return go;
        }
        return null;
    }

    /// <summary>
    /// 创建一个空对象
    /// </summary>
    /// <param name="objName"></param>
    /// <param name="parent"></param>
    /// <returns></returns>
    public static GameObject CreateEmptyObject(string objName, Transform parent = null)
    {
        GameObject go = new GameObject();
        go.name = objName;
        if(parent != null)
            go.transform.parent = parent;
        ObjectUtil.Reset(go);
        return go;
    }

    /// <summary>
    /// 创建空物体
    /// </summary>
    /// <param name="name"></param>
    /// <param name="parent"></param>
    /// <returns></returns>
    public static GameObject CreateEmpty(string name , Transform parent = null)
    {
        GameObject obj = new GameObject(name);
        // Unlike CreateEmptyObject there is no Reset; assigning transform.parent keeps the world
        // pose, so the local values are whatever keeps the object at the world origin.
        obj.transform.parent = parent;
        return obj;
    }

    //如果需要初始化，清零坐标
    public static void Reset(GameObject obj)
    {
        if (obj != null)
        {
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
        }
    }

    public static void SetParent(GameObject obj,Transform parent)
    {
        if (obj == null)
        {
            return;
        }
        obj.transform.parent = parent;
        // Position and rotation are zeroed after reparenting, but scale is kept; a null parent
        // moves the object to the scene root.
        ResetPosAndEulerAngle(obj);
    }

    //如果需要初始化，清零坐标
    public static void ResetPosAndEulerAngle(GameObject obj)
    {
        if (obj != null)
        {
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
        }
    }

    //立即清除
    public static void DestroyImmediate(GameObject obj)
    {
        if (obj != null)
        {
            // Destroy below removes the object later in the frame, while this call removes it at
            // once.
            GameObject.DestroyImmediate(obj);
            obj = null;
        }
    }

    /// <summary>
    /// 清除
    /// </summary>
    /// <param name="obj"></param>
    public static void Destroy(GameObject obj)
    {
        if (obj != null)
        {
            GameObject.Destroy(obj);
            obj = null;
        }
    }

    public static void SetLayer(GameObject obj , int layer)
    {
        if (obj != null)
        {
            Debuger.Log("----------------------childrec-------" + obj.transform.childCount);
            // GetComponentsInChildren with true includes the object itself and inactive
            // descendants, so the whole subtree gets the layer; the log shows only the direct
            // child count.
            Transform[] objArr = obj.transform.GetComponentsInChildren<Transform>(true);

            foreach (var item in objArr)
            {
                item.gameObject.layer = layer;
            }
        }
    }

    public static void SetLayer(Transform tran, int layer)
    {
        if (tran != null)
        {
            Debuger.Log("----------------------childrec-------" + tran.childCount);
            Transform[] objArr = tran.GetComponentsInChildren<Transform>(true);

            foreach (var item in objArr)
            {
                item.gameObject.layer = layer;
            }
        }
    }

    /// <summary>
    /// 获取对象的大小
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static Vector3 GetObjectSize(GameObject obj)
    {
        Vector3 res = Vector3.zero;
        Mesh mesh = obj.GetComponent<MeshFilter>().mesh;
        if (mesh == null)
        {
            return res;
        }
        // Local mesh bounds are multiplied by lossyScale, ignoring rotation: a unit cube scaled
        // (2, 1, 3) gives (2, 1, 3).
        Vector3 size = mesh.bounds.size;
        Vector3 scale = obj.transform.lossyScale;
        res.Set(size.x * scale.x, size.y * scale.y, size.z * scale.z);
        return res;
    }

    /// <summary>
    /// 将unxi时间转化为DateTime
    /// </summary>
    /// <param name="ticks"></param>
    /// <returns></returns>
    public static DateTime FromUnixTime(long ticks)
    {
        // The result has DateTimeKind.Unspecified and no time-zone shift; for example, 86400 lands
        // one day after the epoch.
        DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        return time.AddSeconds(ticks);
    }

    /// <summary>
    /// 带系统时间设置
    /// </summary>
    /// <returns></returns>
    public static long ToUnixTime()
    {
        TimeSpan ts = new TimeSpan(new DateTime(1970, 1, 1).Ticks);

        // Seconds from the epoch to the current UTC time; Convert.ToInt64 rounds the fractional
        // seconds to the nearest whole number.
        TimeSpan dif = (new TimeSpan((DateTime.UtcNow).Ticks) - ts);
        return Convert.ToInt64(dif.TotalSeconds);
    }

    /// <summary>
    /// 格式化TimeSpan
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public static string TimeToString(TimeSpan t) 
    {
        String timeSpanStr = string.Empty;
        // The format splits into four suffixes for days, hours, minutes and seconds; each positive
        // part is written with its suffix and zero parts are dropped. For example, 1 day, 0 hours,
        // 5 minutes and 3 seconds gives "1D5M3S", while a zero or negative span gives an empty
        // string.
        string format = "D,H,M,S";
        if (format != string.Empty)
        {
            string[] tStr = format.Split(',');
            if (tStr.Length != 4)
            {
                return timeSpanStr;
            }

            int[] tints = new int[] { t.Days, t.Hours, t.Minutes, t.Seconds };
            for (int i = 0; i < tints.Length; ++i)
            {
                if (tints[i] > 0)
                {
                    timeSpanStr += tints[i] + tStr[i];
                }
            }
        }
        return timeSpanStr;
    }

    /// <summary>
    /// 将秒转化时间格式
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string TimeToString(int time)
    {
        // For example, 3725 seconds becomes "1H2M5S".
        TimeSpan ts = TimeSpan.FromSeconds(time);
        return TimeToString(ts);
    }

    /// <summary>
    /// 获取组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static T GetComponent<T>(GameObject obj) where T :Component
    {
        if (obj == null)
        {
            return default(T);
        }
        // T is added only when none is found; a null object gives null.
        T t = obj.GetComponent<T>();
        if (t == null)
        {
            t = obj.AddComponent<T>();
        }
        return t;
    }



    /// <summary>
    /// 获取 UICamera
    /// </summary>
    /// <returns> return null if failed </returns>
    public static Transform GetUICamera()
    {
        // GameObject.Find with a path matches only active objects at that hierarchy path, so an
        // inactive or missing camera gives null.
        GameObject cameraObj = GameObject.Find("UI Root/Camera");
        if (cameraObj == null)
        {
            return null;
        }

        return cameraObj.transform;
    }

    /// <summary>
    /// 通过字符串获取 transform scale.
    /// </summary>
    /// <param name="scale">返回 scale</param>
    /// <returns></returns>
    public static Vector3 StringToScale(string scale)
    {
        if (string.IsNullOrEmpty(scale))
        {
            return Vector3.zero;
        }

        string[] scaleStr = scale.Split(',');
        // Expects at least three comma-separated numbers, parsed with the current culture; fewer
        // parts or non-numeric text throws.
        return new Vector3(float.Parse(scaleStr[0]), float.Parse(scaleStr[1]), float.Parse(scaleStr[2]));
    }
}
