/*
 * Lazily created singleton that maps each sound type to its resource names and caches loaded clips
 * by name. GetRandom picks a name index for a type, and GetClip by type checks the index. GetClip
 * by name returns a cached clip, or loads it from Resources and caches it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundData
{
    public Dictionary<SoundType, List<string>> resDic;
    public Dictionary<string, AudioClip> audioClipDic;

    private SoundData()
    {
        resDic = new Dictionary<SoundType, List<string>>();
        audioClipDic = new Dictionary<string, AudioClip>();
        // Called from the constructor; calling Init again would throw, because Dictionary.Add
        // rejects keys already added.
        Init();
    }

    static SoundData _instance = null;
    public static SoundData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SoundData();
            }

            return _instance;
        }
    }

    public void Init()
    {
        List<string> tempList = new List<string>();
        tempList.Add("BG");
        resDic.Add(SoundType.Bk, tempList);

        tempList = new List<string>();
        tempList.Add("death");
        resDic.Add(SoundType.Death, tempList);

        tempList = new List<string>();
        tempList.Add("blast");
        resDic.Add(SoundType.Explode, tempList);

        tempList = new List<string>();
        tempList.Add("put");
        resDic.Add(SoundType.Put, tempList);

    }

    public AudioClip GetClip(string soundName)
    {
        AudioClip rst = new AudioClip();

        if (audioClipDic.ContainsKey(soundName))
        {
            rst = audioClipDic[soundName];
        }
        else
        {
            // When loading fails, null is returned and not cached, so the next call tries again.
            rst = Resources.Load<AudioClip>(AssetPathUtil.GetSoundPath(soundName));
            if (rst != null)
            {
                audioClipDic.Add(soundName, rst);
            }
            else
            {
                Debuger.Log("找不到音频：" + soundName);
            }
        }

        return rst;
    }

    public AudioClip GetClip(SoundType type, int resID)
    {
        // An unknown type or an out-of-range index gives a newly constructed AudioClip instead of
        // null.
        if (resDic.ContainsKey(type) && resID < resDic[type].Count)
        {
            return GetClip(resDic[type][resID]);
        }

        return new AudioClip();
    }

    public AudioClip GetRandom(SoundType type)
    {
        if (resDic.ContainsKey(type))
        {
            if (resDic.ContainsKey(type))
            {
                // Random.Range with ints excludes the upper bound, so the index runs from 0 to
                // Count-1; with one name per type it is always 0.
                return GetClip(type, UnityEngine.Random.Range(0, resDic[type].Count));
            }
        }

        return new AudioClip();
    }

}
