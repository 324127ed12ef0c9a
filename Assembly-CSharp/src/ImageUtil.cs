/*
 * Shows remote images in UI Image components and caches them on disk. setPicture looks for a file
 * under persistentDataPath/ImageCache named by the URL's hash code. If the file is missing, it
 * downloads the image, saves it as PNG and shows it; otherwise it loads the saved file through a
 * file URI. Both paths run as coroutines on this component.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ImageUtil: MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently woken instance is the one reached through this field.
    /// </summary>
    public static ImageUtil imageUtil;

    public string path
    {
        get
        {
            return Application.persistentDataPath + "/ImageCache/";
        }
    }
    void Awake()
    {
        imageUtil = this;
    }

    /**
     * 设置图片显示
     * */
    public void setPicture(string url, Image image )
    {
        if (!Directory.Exists(Application.persistentDataPath + "/ImageCache/"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/ImageCache/");
        }
        // The same URL always maps to the same file name, so the second request for a URL reads
        // from disk.
        if (!File.Exists(path + url.GetHashCode()))
        {
            StartCoroutine(DownloadImage(url, image));//下载图片的IEnumerator协程
        }
        else
        {
            StartCoroutine(LoadLocalImage(url, image)); //从本地加载图片
        }
    }

    /**
     * 下载图片，存放到本地
     * 类似从一个网址读取一个资源，通常是图片
     * */
    IEnumerator DownloadImage(string url, Image image)
    {
        // An empty URL ends here before any request, so nothing is written to disk.
        if (url == "")
        {
            yield break;
        }

        WWW www = new WWW(url);
        yield return www;
        // A failed download saves and shows nothing, so the next request fetches the URL again.
        if (www.error != null)
        {
            www.Dispose();
            yield break;
        }
        Texture2D t2 = www.texture;//加载完成即获取，一张图片纹理，即一张图片对象
        www.Dispose();
        byte[] bytes = t2.EncodeToPNG();//转换为PNG格式的图片
        File.WriteAllBytes(path + url.GetHashCode(), bytes); //保存到本地，文件名为：url的hashCode
        Sprite s = Sprite.Create(t2, new Rect(0, 0, t2.width, t2.height), new Vector2(0f, 0f));
        // Unity's == treats a destroyed Image as null, so a view closed during the download is
        // skipped and its texture and sprite are released.
        if(image!=null)
        {
           ReplaceSprite(image, s);
        }
        else
        {
            Destroy(s);
            Destroy(t2);
        }
    }

    /**
     * 从本地将文件读取
     * */
    IEnumerator LoadLocalImage(string url, Image image)
    {
        string uri = "file:///" + path + url.GetHashCode();
        WWW www = new WWW(uri);
        yield return www;
        Texture2D t2 = www.texture;
        www.Dispose();
        // As in DownloadImage, a view destroyed while the file loads gets no sprite.
        if (image == null)
        {
            Destroy(t2);
            yield break;
        }
        Sprite s = Sprite.Create(t2, new Rect(0, 0, t2.width, t2.height), new Vector2(0f, 0f));
        ReplaceSprite(image, s);
    }

    /// <summary>
    /// Sprites made here, with their textures. One that an image shows is released when the image
    /// gets the next one, so showing images again and again does not keep every texture.
    /// </summary>
    static List<Sprite> LoadNetUI = new List<Sprite>();

    static void ReplaceSprite(Image image, Sprite s)
    {
        Sprite old = image.sprite;
        if (old != null && LoadNetUI.Remove(old))
        {
            Destroy(old.texture);
            Destroy(old);
        }
        LoadNetUI.Add(s);
        image.sprite = s;
    }

	void OnDestroy()
    {
        // Stops any pending download, so its file is not written and its image is not set.
        StopAllCoroutines();
    }
}
