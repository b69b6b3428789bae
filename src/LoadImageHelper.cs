/*
 * Loads a picture from a URL through LoadImageMgr inside a coroutine and puts the resulting
 * texture on the given RawImage.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadImageHelper : MonoBehaviour
{
    private string defaultUrl = "http://avatar.example/default/avatar.jpg";
    // 加载图片
    public void LoadImage(RawImage rawImage, string url)
    {
        // A null or empty URL is replaced by the default URL.
        if (string.IsNullOrEmpty(url))
        {
            url = defaultUrl;
        }

        StartCoroutine(this.LoadTexture(url, (tex) =>
        {
            rawImage.texture = tex;
        }));
    }

    // 加载 图片
    IEnumerator LoadTexture(string url, System.Action<Texture2D> cb)
    {
        yield return LoadImageMgr.instance.LoadImage(url, cb);
    }
}
