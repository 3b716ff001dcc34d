/*
 * Pools explosion and buff effect objects under the ExplodePoolParent object. InitExplodePool
 * fills three named pools with up to 50 inactive copies each. It must run before GetObjByName or
 * PushObjByName, which use the dictionary without a null check. Objects handed out from a pool are
 * queued, and Update activates at most five of them per call, which spreads activation over
 * frames. PushObjByName deactivates an object, drops it from that queue and returns it to its
 * pool, or destroys it when the name has no pool.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.utils;

public class ResGameObjectPoolMgr : Singleton<ResGameObjectPoolMgr>
{
    private Dictionary<string, List<GameObject>> _dictGameObj;
    private List<GameObject> _lstSetAcitiveGameObj;
    private GameObject _poolObjParent;

    public ResGameObjectPoolMgr()
    {

    }


    //初始化爆炸对象池
    public void InitExplodePool()
    {
        // A second call returns at once, so the pools are built only once.
        if (_dictGameObj != null)
        {
            return;
        }

        _poolObjParent = GameObject.Find("UI Root/ExplodePoolParent").gameObject;


        _dictGameObj = new Dictionary<string, List<GameObject>>();
        _lstSetAcitiveGameObj = new List<GameObject>();

        string tempStr =string.Empty;


        tempStr = "water_boll_boom";
        // Each pool asks for 50 objects and keeps fewer if the loader runs out.
        List<GameObject> boomList = CreatePoolObjByName(tempStr, 50);
        _dictGameObj.Add(tempStr, boomList);


        tempStr = "buff_plus";
        boomList = CreatePoolObjByName(tempStr, 50);
        _dictGameObj.Add(tempStr, boomList);


        tempStr = "buff_qianghua";
        boomList = CreatePoolObjByName(tempStr, 50);
        _dictGameObj.Add(tempStr, boomList);

    }
    //创建对象池
    private List<GameObject> CreatePoolObjByName(string name,int len)
    {
        List<GameObject> tempList = new List<GameObject>();
        GameObject tempGo = null;
        for (int i = 0; i < len; i++)
        {
            tempGo = LoaderNpc.Instance.Get(name);
            if (tempGo == null)
            {
                // Loading stops at the first failure, so a pool may hold fewer than len objects,
                // or none.
                break;
            }
            tempGo.SetActive(false);
            tempGo.transform.SetParent(_poolObjParent.transform);
            tempList.Add(tempGo);
        }
        return tempList;
    }

    public void Update()
    {
        if (_lstSetAcitiveGameObj == null || _lstSetAcitiveGameObj.Count == 0)
        {
            return;
        }
        // At most five queued objects are activated per call. With 12 queued, three calls are
        // needed: 5, 5, then 2.
        int len = _lstSetAcitiveGameObj.Count > 5 ? 5 : _lstSetAcitiveGameObj.Count;
        for (int i = 0; i < len; i++)
        {
            if (_lstSetAcitiveGameObj[i] != null)
                _lstSetAcitiveGameObj[i].SetActive(true);
        }
       
      //  开一个激活一个不能用线程
       _lstSetAcitiveGameObj.RemoveRange(0,len);
    }

    public GameObject GetObjByName(string name)
    {
       
        if (_dictGameObj.ContainsKey(name) == true)
        {
            List<GameObject> listobj = _dictGameObj[name];
            if (listobj != null && listobj.Count > 0)
            {
                GameObject pobj = listobj[0];
                listobj.RemoveAt(0);
                // Contains keeps the same object from being queued twice.
                if (!_lstSetAcitiveGameObj.Contains(pobj))
                {
                    _lstSetAcitiveGameObj.Add(pobj);
                }
               
                return pobj;
            }
        }
        // An unknown name or an empty pool falls back to a fresh load. That object is not queued
        // for activation.
        return (LoaderNpc.Instance.Get(name));
    }

    public void PushObjByName(string name, GameObject go)
    {
        if (_dictGameObj.ContainsKey(name) == true)
        {
            go.SetActive(false);
            List<GameObject> listobj = _dictGameObj[name];
            listobj.Add(go);
            // Scale is reset so a reused effect starts at its default size.
            go.transform.localScale = Vector3.one;
            go.transform.SetParent(_poolObjParent.transform);
            // Removing the object from the queue stops Update from reactivating something that was
            // returned before its turn came.
            if (_lstSetAcitiveGameObj.Contains(go))
            {
                _lstSetAcitiveGameObj.Remove(go);
            }
        }
        else
        {
            // An object whose name has no pool is destroyed instead of kept.
            GameObject.DestroyImmediate(go);
        }

    }
}
