/*
 * Lazily created singleton that forwards to Unity's JsonUtility, which handles public and
 * [SerializeField] fields of serializable types.
 */
using UnityEngine;

public class JsonUtil
{
    private static JsonUtil instance;

    public static JsonUtil Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new JsonUtil();
            }
            return instance;
        }
    }

    public void Init()
    {

    }

    public string ObjectToJson<T>(T t)
    {
        return JsonUtility.ToJson(t);
    }
    public T JsonToObject<T>(string json)
    {
        return JsonUtility.FromJson<T>(json);
    }
}
