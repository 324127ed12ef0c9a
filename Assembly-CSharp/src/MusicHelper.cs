/*
 * Plays background music and one-shot sound effects on two AudioSources and keeps their volumes in
 * PlayerPrefs. The sources sit on a persistent object named Global. The static constructor creates
 * that object; adding the component runs Awake, which adds the sources and resets defaults, and
 * Start then applies saved volumes. GetInstance returns a component only when the static
 * constructor itself made the object. The toggles save 0.5 or 0, and the numeric setters the value
 * they are given, under the keys Start reads.
 */
using UnityEngine;

public class MusicHelper : MonoBehaviour
{
    private static MusicHelper m_Instance;
    public AudioSource m_AudioBackGroundSource;
    public AudioSource m_AudioEffectSource;
    string m_strMusicName = "";
    private float audioBackGroundVolume = 0.5f;
    private float audioSourceEffect = 0.5f;

    private bool AudioMusic = true;
    private bool AudioYinXiao = true;
    /// <summary>
    /// Runs once, the first time the type is used; the object is created only when no Global object
    /// exists, and DontDestroyOnLoad keeps it across scene loads.
    /// </summary>
    static MusicHelper()
    {
        //create empty object
        GameObject global = GameObject.Find("Global");
        if (global == null)
        {
            GameObject EmptyObject = new GameObject("Global");
            GameObject.DontDestroyOnLoad(EmptyObject);
            m_Instance = EmptyObject.AddComponent<MusicHelper>();

            EmptyObject.AddComponent<ImageUtil>();
        }
    }

    void Awake()
    {
        AudioYinXiao = true;
        AudioMusic = true;
        audioBackGroundVolume = 0.5f;
        audioSourceEffect = 0.5f;
        // Each Awake adds two new sources: the first carries music and the second effects.
        m_AudioBackGroundSource = gameObject.AddComponent<AudioSource>();
        m_AudioEffectSource = gameObject.AddComponent<AudioSource>();
        // Doppler level 0 keeps the music pitch unaffected by movement.
        m_AudioBackGroundSource.dopplerLevel = 0;
        m_AudioEffectSource.playOnAwake = false;
    }

    public float AudioBackGroundVolume
    {
        get { return audioBackGroundVolume; }
    }

    public float AudioSourceEffectValue
    {
        get { return audioSourceEffect; }
    }

    void Start()
    {
        // Keeps the screen from dimming or locking while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        //audioBackGroundVolume
        if (!PlayerPrefs.HasKey("AudioMusic"))
        {
            m_AudioBackGroundSource.volume = audioBackGroundVolume;
        }
        else
        {
            // A saved value replaces the 0.5 default, e.g. after SetAudioMusic(false) the key
            // holds 0 and music starts muted on the next launch.
            m_AudioBackGroundSource.volume = PlayerPrefs.GetFloat("AudioMusic");
            audioBackGroundVolume = m_AudioBackGroundSource.volume;
        }

        //audioSourceEffect
        if (!PlayerPrefs.HasKey("AudioYinXiao"))
        {
            m_AudioEffectSource.volume = audioSourceEffect;
        }
        else
        {
            m_AudioEffectSource.volume = PlayerPrefs.GetFloat("AudioYinXiao");
            audioSourceEffect = m_AudioEffectSource.volume;
        }
    }

    public static MusicHelper GetInstance()
    {
        return m_Instance;
    }

    public void PlayMusic(string filepath, bool loop = true)
    {
        // Repeating the current path is ignored so the track is not restarted; StopMusic clears
        // the name so the same path can play again.
        if (!filepath.Equals(m_strMusicName))
        {
            m_AudioBackGroundSource.clip = LoadedObject.getAudio(filepath);
            m_AudioBackGroundSource.Play();
            m_AudioBackGroundSource.loop = loop;
            m_strMusicName = filepath;
        }
    }

    public void StopMusic()
    {
        m_AudioBackGroundSource.Stop();
        m_strMusicName = "";
    }

    public bool IsMusicPlaying()
    {
        return m_AudioBackGroundSource.isPlaying;
    }

    /// <summary>
    /// Sex 0 uses the path as is, 1 appends "Boy" and 2 appends "Girl" plus ActionType, e.g.
    /// ("kiss", 1, 0, "A") loads "kissBoyA"; a null ActionType adds nothing, and any other Sex
    /// leaves clip null.
    /// </summary>
    public void PlayGift(string filepath, int Sex = 0, int value = 0, string ActionType = null)
    {
        AudioClip clip = null;
        if (Sex == 0)
        {
            clip = LoadedObject.getAudio(filepath);
        }
        else if (Sex == 1)
        {
            clip = LoadedObject.getAudio(filepath + "Boy" + ActionType);
        }
        else if (Sex == 2)
        {
            clip = LoadedObject.getAudio(filepath + "Girl" + ActionType);
        }
        m_AudioEffectSource.PlayOneShot(clip);
    }

    /**
   * @ param(filepath) 
   * @ param(Sex ) 1 男 2 女
   */
    public void PlayEffect(string filepath, int Sex = 0, int value = 0, string ActionType = null)
    {
        AudioClip clip = null;
        //非叫地主
        if (value == 0)
        {
            if (Sex == 0)
            {
                clip = LoadedObject.getAudio(filepath);
            }
            else if (Sex == 1)
            {
                clip = LoadedObject.getAudio(filepath + "boy" + ActionType);
            }
            else if (Sex == 2)
            {
                clip = LoadedObject.getAudio(filepath + "girl" + ActionType);
            }
            m_AudioEffectSource.PlayOneShot(clip);
        }
        //叫地主
        else
        {
            if (Sex == 0)
            {
                clip = LoadedObject.getAudio(filepath);
            }
            else if (Sex == 1)
            {
                clip = LoadedObject.getAudio(filepath + "boy" + value);
            }
            else if (Sex == 2)
            {
                clip = LoadedObject.getAudio(filepath + "girl" + value);
            }
            m_AudioEffectSource.PlayOneShot(clip);
        }
    }

    public void SetAudioBackgroundVolumns(float value)
    {
        // Values above 1 are ignored and leave the volume unchanged.
        if (value > 1)
            return;
        m_AudioBackGroundSource.volume = value;
        audioBackGroundVolume = value;
        PlayerPrefs.SetFloat("AudioMusic", value);

    }

    public void SetAudioMusic(bool value)
    {
        AudioMusic = value;
        // Turning music on sets 0.5, replacing any volume set earlier through
        // SetAudioBackgroundVolumns.
        float volume = 0.0f;
        if (AudioMusic == true)
        {
            SetAudioBackgroundVolumns(0.5f);
            volume = 0.5f;
        }
        else
        {
            SetAudioBackgroundVolumns(0);
            volume = 0f;
        }
        // Saved under the key Start reads, so the toggle survives a restart.
        PlayerPrefs.SetFloat("AudioMusic", volume);
    }

    public void SetAudioYinXiao(bool value)
    {
        AudioYinXiao = value;
        float volume = 0.0f;
        if (AudioYinXiao == true)
        {
            SetAudioEffectVolumns(0.5f);
            volume = 0.5f;
        }
        else
        {
            SetAudioEffectVolumns(0);
            volume = 0;
        }
        // Saved under the key Start reads for the effect volume.
        PlayerPrefs.SetFloat("AudioYinXiao", volume);
    }

    public void SetAudioEffectVolumns(float value)
    {
        // Values above 1 are ignored and leave the volume unchanged.
        if (value > 1)
            return;
        m_AudioEffectSource.volume = value;
        audioSourceEffect = value;
        PlayerPrefs.SetFloat("AudioYinXiao", value);
    }
}
