/*
 * Scene component that exposes itself through the static instance. In Start it builds one looping
 * background source and three one-shot sources for explosions, deaths and placing. PlayBack and
 * PlayEffectSound fetch a random clip of the requested type from SoundData and play it on the
 * matching source, stopping anything already playing there. Play calls depend on Start having
 * created the sources.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource ASBackGround;
    public AudioSource m_asExplode;
    public AudioSource m_asDeath;
    public AudioSource m_asPut;
    public static SoundManager instance
    {
        get;
        private set;
    }

    void Awake()
    {
        // Set in Awake, which Unity runs before any Start, so other objects can reach it from
        // their own Start.
        instance = this;
    }

    void Start()
    {
        GameObject obj = new GameObject("SoundParent");
        obj.transform.parent = this.transform;

        GameObject sourceObj = new GameObject("SourceBackGround");
        sourceObj.transform.parent = obj.transform;
        ASBackGround = sourceObj.AddComponent<AudioSource>();
        ASBackGround.loop = true;
        ASBackGround.volume = 0.5f;

        //爆炸音效节点
        sourceObj = new GameObject("ExplodeSource");
        sourceObj.transform.parent = obj.transform;
        m_asExplode = sourceObj.AddComponent<AudioSource>();
        m_asExplode.loop = false;
        //死亡音效节点
        sourceObj = new GameObject("DeadthSource");
        sourceObj.transform.parent = obj.transform;
        m_asDeath = sourceObj.AddComponent<AudioSource>();
        m_asDeath.loop = false;
        //放置泡泡音效节点
        sourceObj = new GameObject("PutSource");
        sourceObj.transform.parent = obj.transform;
        m_asPut = sourceObj.AddComponent<AudioSource>();
        m_asPut.loop = false;
    }

    public void PlayBack(SoundType type)
    {
        playMusicSound(ASBackGround, SoundData.Instance.GetRandom(type));
    }

    void playMusicSound(AudioSource source, AudioClip clip, bool force = false)
    {
        // The source is stopped even when clip is null, so a missing clip leaves it silent.
        if (source.isPlaying)
        {
            source.Stop();
        }

        if (clip != null)
        {
            source.clip = clip;
            source.Play();
        }
    }

    public void PlayEffectSound(SoundType type)
    {
        AudioSource source = GetEffectAudioSource(type);

        // Types without an effect source, such as the background type, play nothing.
        if (source == null)
            return;

        playMusicSound(source, SoundData.Instance.GetRandom(type));
    }

    AudioSource GetEffectAudioSource(SoundType type)
    {
        if (type == SoundType.Death)
        {
            return m_asDeath;
        }
        if (type == SoundType.Explode)
        {
            return m_asExplode;
        }
        if (type == SoundType.Put)
        {
            return m_asPut;
        }
        return null;
    }

    /// <summary>
    /// 设置音量
    /// </summary>
    /// <param name="vol"></param>
    public void setAllVol(float vol)
    {
        Debuger.Log("setAllVol:" + vol);
        // Only the background volume changes; for example, vol 1.0 gives 0.7, and the effect
        // sources keep their volume.
        ASBackGround.volume = vol * 0.7f;
    }

}
