/*
 * Registers assets assigned in the inspector into shared, process-wide caches. Each component
 * pushes its array into a static dictionary on LoadedObject during Awake and then sets its own
 * static isLinked flag. LoadedObject keys every asset by its name, so a later asset with the same
 * name replaces the earlier one. Each lookup returns null and writes a log line when the key is
 * missing. Hot_AudioCommon fills audioDic, Hot_Configdata fills textDic, Hot_PicCommon fills
 * imgCommonDic, and both Hot_PreCommon and Hot_SceneMain fill objCommonDic. The caches keep their
 * entries across scenes until ClearAllRes empties them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hot_AudioCommon : MonoBehaviour
{
    /// <summary>
    /// Static per class: it becomes true once any instance has woken, and nothing here resets it,
    /// not even ClearAllRes.
    /// </summary>
    public static bool isLinked = false;
    public AudioClip[] AudioCommon;
    void Awake()
    {
        // Awake runs before any Start in the loaded scene, so these clips are in the cache before
        // other scripts' Start methods look them up.
        LoadedObject.SetAudio(AudioCommon);
        isLinked = true;
    }
}

public class Hot_Configdata : MonoBehaviour
{
    public static bool isLinked = false;
    public TextAsset[] Configdata;
    void Awake()
    {
        // Fills textDic, which getText reads; the config texts are keyed by TextAsset name.
        LoadedObject.SetText(Configdata);
        isLinked = true;
    }
}

public class Hot_PicCommon : MonoBehaviour
{
    public static bool isLinked = false;
    public Sprite[] objList;
    void Awake()
    {
        // Fills imgCommonDic, which getSpriteCommon reads.
        LoadedObject.SetSpriteCommon(objList);
        isLinked = true;
    }
    void Start()
    {

    }

    void Update()
    {

    }
}

public class Hot_PreCommon : MonoBehaviour
{
    public static bool isLinked = false;
    public GameObject[] objList;
    void Awake()
    {
        // Shares objCommonDic with Hot_SceneMain, so a prefab named like one already registered
        // replaces it and a warning is logged.
        LoadedObject.SetObjCommon(objList);
        isLinked = true;
    }
    void Start()
    {

    }

    void Update()
    {

    }
}

public class Hot_SceneMain : MonoBehaviour
{
    public static bool isLinked = false;
    public GameObject[] objList;
    void Awake()
    {
        // Whichever of this component and Hot_PreCommon wakes later wins any name clash in
        // objCommonDic.
        LoadedObject.SetObjCommon(objList);
        isLinked = true;
    }
    void Start()
    {

    }

    void Update()
    {

    }
}

/// <summary>
/// Static name-to-asset caches. There is no locking, so they are meant to be used from the main
/// thread, where Unity assets are used.
/// </summary>
public class LoadedObject
{
    //缓存的所有Common对象列表
    public static Dictionary<string, GameObject> objCommonDic = new Dictionary<string, GameObject>();  
    public static Dictionary<string, AudioClip> audioCommonDic = new Dictionary<string,AudioClip>();
    public static Dictionary<string, Sprite> imgCommonDic = new Dictionary<string, Sprite>();
    public static Dictionary<string, Texture> textureCommonDic = new Dictionary<string, Texture>();
    public static Dictionary<string, TextAsset> textDic = new Dictionary<string, TextAsset>();
    public static Dictionary<string, AudioClip> audioDic = new Dictionary<string, AudioClip>();

    /// <summary>
    /// The dictionaries are emptied first so they no longer hold references.
    /// Resources.UnloadUnusedAssets can only free assets that nothing still references. GC.Collect
    /// then reclaims the managed memory.
    /// </summary>
    public static void ClearAllRes()
    {
        audioDic.Clear();
        objCommonDic.Clear();
        audioCommonDic.Clear();
        imgCommonDic.Clear();
        textureCommonDic.Clear();
        textDic.Clear();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Returns null for an unknown key, so callers must check the result. A null key throws from
    /// ContainsKey.
    /// </summary>
    public static TextAsset getText(string key)
    {
        TextAsset temp = null;
        if (textDic.ContainsKey(key))
        {
            temp = textDic[key];
        }
        else
        {
            DebugLog.Log("LoadedObject.getText,but == null! key = " + key);
        }
        return temp;
    }

    /// <summary>
    /// Skips null entries. On a duplicate name the later clip silently replaces the earlier one:
    /// with two clips named "click", the second stays. A null array throws at list.Length.
    /// </summary>
    public static void SetAudio(AudioClip[] list)
    {
        for (int i = 0; i < list.Length; i++)
        {
            AudioClip audioTemp = list[i];
            if (audioTemp == null)
            {
                DebugLog.Log("LoadedObject.SetAudio,but audioTemp == null!");
                continue;
            }
            string key = audioTemp.name;
            if (!audioDic.ContainsKey(key))
            {
                audioDic.Add(key, audioTemp);
            }
            else
            {
                audioDic[key] = audioTemp;
            }
        }
    }

    public static AudioClip getAudio(string key)
    {
        AudioClip temp = null;
        if (audioDic.ContainsKey(key))
        {
            temp = audioDic[key];
        }
        else
        {
            DebugLog.Log("LoadedObject.getAudio,but == null! key = " + key);
        }
        return temp;
    }

    /// <summary>
    /// Same rules as SetAudio: null entries are skipped, and a duplicate name silently replaces the
    /// earlier text.
    /// </summary>
    public static void SetText(TextAsset[] list)
    {
        for (int i = 0; i < list.Length; i++)
        {
            TextAsset textTemp = list[i];
            if (textTemp == null)
            {
                DebugLog.Log("LoadedObject.SetText,but temp == null!");
                continue;
            }
            string key = textTemp.name;
            if (!textDic.ContainsKey(key))
            {
                textDic.Add(key, textTemp);
            }
            else
            {
                textDic[key] = textTemp;
            }
        }
    }

    #region common
    /// <summary>
    /// Unlike getText and getAudio, a missing key here is logged as an error, not as a plain log
    /// line.
    /// </summary>
    public static GameObject GetObjCommon(string key)
    {
        GameObject res = null;
        if (objCommonDic.ContainsKey(key))
        {
            res = objCommonDic[key];
        }
        else
        {
            DebugLog.LogError("LoadedObject.GetObjCommon return null, key=" + key);
        }
        return res;
    }

    /// <summary>
    /// Skips null entries but logs their index. A name clash replaces the earlier prefab and logs a
    /// warning, so the warning means something was overwritten.
    /// </summary>
    public static void SetObjCommon(GameObject[] list)
    {
        for (int i = 0; i < list.Length; i++)
        {
            GameObject obj = list[i];
            if (obj == null)
            {
                DebugLog.LogError("LoadedObject.SetObjCommon, list[i] is null, i=" + i);
                continue;
            }
                       
            if (!objCommonDic.ContainsKey(obj.name))
            {
                objCommonDic.Add(obj.name, obj);
            }
            else
            {
                DebugLog.LogWarning("LoadedObject.SetObjCommon alread exist, key=" + obj.name);
                objCommonDic[obj.name] = obj;
            }
        }
    }

    public static AudioClip GetAudioCommon(string key)
    {
        AudioClip res = null;
        if (audioCommonDic.ContainsKey(key))
        {
            res = audioCommonDic[key];
        }
        else
        {
            DebugLog.LogError("LoadedObject.GetAudioCommon return null, key=" + key);
        }
        return res;
    }

    /// <summary>
    /// Fills audioCommonDic, which is separate from audioDic. Hot_AudioCommon goes through
    /// SetAudio, so clips it registers are not found by GetAudioCommon.
    /// </summary>
    public static void SetAudioCommon(AudioClip[] list)
    {
        for (int i = 0; i < list.Length; i++)
        {
            AudioClip obj = list[i];
            if (obj == null)
            {
                DebugLog.LogError("LoadedObject.SetAudioCommon, list[i] is null, i=" + i);
                continue;
            }

            if (!audioCommonDic.ContainsKey(obj.name))
            {
                audioCommonDic.Add(obj.name, obj);
            }
            else
            {
                DebugLog.LogWarning("LoadedObject.SetAudioCommon alread exist, key=" + obj.name);
                audioCommonDic[obj.name] = obj;
            }
        }
    }

    public static Sprite getSpriteCommon(string key)
    {
        Sprite res = null;
        if (imgCommonDic.ContainsKey(key))
        {
            res = imgCommonDic[key];
        }
        else
        {
            DebugLog.LogError("LoadedObject.getSpriteCommon return null, key=" + key);
        }
        return res;
    }

    /// <summary>
    /// A name clash replaces the earlier sprite and logs a warning. This matters because a sprite's
    /// name can match other sprites in the same list.
    /// </summary>
    public static void SetSpriteCommon(Sprite[] list)
    {
        for (int i = 0; i < list.Length; i++)
        {
            Sprite sprite = list[i];
            if (sprite == null)
            {
                DebugLog.LogError("LoadedObject.SetSpriteCommon, list[i] is null, i=" + i);
                continue;
            }

            if (!imgCommonDic.ContainsKey(sprite.name))
            {
                imgCommonDic.Add(sprite.name, sprite);
            }
            else
            {
                DebugLog.LogWarning("LoadedObject.SetSpriteCommon alread exist, key=" + sprite.name);
                imgCommonDic[sprite.name] = sprite;
            }
        }
    }

    public static Texture getTextureCommon(string key)
    {
        Texture res = null;
        if (textureCommonDic.ContainsKey(key))
        {
            res = textureCommonDic[key];
        }
        else
        {
            DebugLog.LogError("LoadedObject.getTextureCommon return null, key=" + key);
        }
        return res;
    }

    /// <summary>
    /// Same add-or-replace rule with a warning, here for textureCommonDic.
    /// </summary>
    public static void SetTextureCommon(Texture[] list)
    {
        for (int i = 0; i < list.Length; i++)
        {
            Texture texture = list[i];
            if (texture == null)
            {
                DebugLog.LogError("LoadedObject.SetTextureCommon, list[i] is null, i=" + i);
                continue;
            }

            if (!textureCommonDic.ContainsKey(texture.name))
            {
                textureCommonDic.Add(texture.name, texture);
            }
            else
            {
                DebugLog.LogWarning("LoadedObject.SetTextureCommon alread exist, key=" + texture.name);
                textureCommonDic[texture.name] = texture;
            }
        }
    }
    #endregion
}
