/*
 * Recycles scene models by resource name. GetRes hands back a pooled object, or loads a new one,
 * and activates it. PushResByName deactivates a returned object, parks it under ScenePoolResParent
 * and keeps it for reuse. Bomb uses this pair for its model.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game;

/// <summary>
/// 用于游戏运行中的资源回收利用
/// </summary>
public class SceneResGamePoolMgr : Singleton<SceneResGamePoolMgr>
{
    private Dictionary<string, List<GameObject>> _resListDict;
    public SceneResGamePoolMgr()
    {
        _resListDict = new Dictionary<string, List<GameObject>>();
    }

    public GameObject GetRes(string name)
    {
        List<GameObject> list;
        GameObject tempRes = null;
        if (_resListDict.ContainsKey(name))
        {
            list = _resListDict[name];
            if (list != null && list.Count > 0)
            {
                // Taking from the front reuses the oldest returned object first.
                tempRes = list[0];
                list.RemoveAt(0);
            }
        }
        // Falls back to loading when no list exists for the name or the list is empty. The result
        // can still be null.
        if(tempRes == null)
        {
            tempRes = LoaderNpc.Instance.Get(name);
        }
        if (tempRes != null)
        {
            tempRes.SetActive(true);
        }
        return tempRes;
    }

    public void PushResByName(GameObject go,string name)
    {
        // Without a name the object cannot be pooled, so it is destroyed.
        if (string.IsNullOrEmpty(name) || go == null)
        {
            if (go != null)
            {
                GameObject.DestroyImmediate(go);
            }
            return;
        }

        List<GameObject> list;
        if (_resListDict.ContainsKey(name))
        {
            list = _resListDict[name];
        }
        else
        {
            // The pool list for a name is created on the first return of that name.
            list = new List<GameObject>();
            _resListDict.Add(name, list);
        }

        go.transform.parent = Singleton<SceneManager>.Instance.ScenePoolResParent;
        go.SetActive(false);
        list.Add(go);
    }

    public void ClearAllSceneRes()
    {
        if (_resListDict != null)
        {
            _resListDict.Clear();
        }
    }
}
