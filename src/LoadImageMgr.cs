/*
 * Keeps the last-awoken instance in a static field and offers a coroutine that downloads an image
 * and passes its texture to a callback, logging failures.
 */
using System;
using System.Collections;
using UnityEngine;

public class LoadImageMgr : MonoBehaviour
{
	public static LoadImageMgr instance;

	void Awake()
	{
		instance = this;
	}

	// 下载图片，失败时只打印错误
	public IEnumerator LoadImage(string url, Action<Texture2D> cb)
	{
		WWW www = new WWW(url);
		// Yielding the WWW resumes the coroutine on a later frame.
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			cb(www.texture);
		}
		else
		{
			Debug.Log("LoadImage ERROR " + url + " " + www.error);
		}
	}
}
