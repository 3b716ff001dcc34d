/*
 * Caches parsed map grid data per map ID in one shared dictionary, which is filled in two ways.
 * GetSceneGridDataByMapID loads a map's terrain XML synchronously from Resources when the ID is
 * not cached. CheckLoadedMapID queues an asynchronous load through LoaderXml, and OnLoadedXml
 * stores that result. Both paths parse the root "terrain" node with MapGridData.ParseXml.
 */
using System.Collections.Generic;
using System.Xml;

public class SceneGridCfgMgr : Singleton<SceneGridCfgMgr>
{
    private bool _isLoadAsynList;
    private Dictionary<uint, MapGridData> _gridDataDict;

    public MapGridData GetSceneGridDataByMapID(uint mapID)
    {
        if (_gridDataDict == null)
        {
            _gridDataDict = new Dictionary<uint, MapGridData>();
        }
        // A cached ID returns its stored object. Any other ID is loaded synchronously, and when
        // that asset isn't found, null is returned and nothing is cached.
        if (_gridDataDict.ContainsKey(mapID))
        {
            return _gridDataDict[mapID];
        }
        UnityEngine.Debug.Log("--------------没加载完成----------MapGridData--");
        MapGridData data = CreateMapGridData(mapID);
        return data;
    }

    private MapGridData CreateMapGridData(uint mapID)
    {
        UnityEngine.TextAsset asset = UnityEngine.Resources.Load<UnityEngine.TextAsset>(AssetPathUtil.GetMapCfgPath(mapID));
        if (asset == null)
        {
            return null;
        }
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(asset.text);
        XmlNode node = xmlDoc.SelectSingleNode("terrain");
        MapGridData data = new MapGridData();
        data.m_mapID = mapID;
        data.ParseXml(node as XmlElement);
        // Add throws on a duplicate key, but the only caller gets here after ContainsKey failed
        // and after it has created the dictionary.
        _gridDataDict.Add(mapID, data);
        return data;
    }


    public bool CheckLoadedMapID(uint mapID)
    {
        if ((_gridDataDict != null) && _gridDataDict.ContainsKey(mapID))
        {
            return true;
        }
        // Only one asynchronous load is queued at a time. While the flag is set, calls for any map
        // ID return false without queuing anything, until OnLoadedXml clears the flag.
        if (!_isLoadAsynList)
        {
            LoaderXml.Instance.AddTask(mapID.ToString(), XMLLoaderType.UNIT, OnLoadedXml);
            _isLoadAsynList = true;
        }
        return false;
    }

    private void OnLoadedXml(string name, XmlDocument xmlDoc)
    {
        XmlNode node = xmlDoc.SelectSingleNode("terrain");
        MapGridData data = new MapGridData();
        // If name doesn't parse as a uint, TryParse sets m_mapID to 0, and the data is stored
        // under key 0.
        uint.TryParse(name, out data.m_mapID);
        data.ParseXml(node as XmlElement);
        if (_gridDataDict == null)
        {
            _gridDataDict = new Dictionary<uint, MapGridData>();
        }
        // The indexer replaces any entry that the synchronous path already cached for the same ID.
        _gridDataDict[data.m_mapID] = data;
        this._isLoadAsynList = false;
    }


}
