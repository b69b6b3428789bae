/*
 * Loads the FramGame scene asynchronously and shows the progress as an image fill.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LoadIngGame : MonoBehaviour
{
	public Image loading_index;
	private AsyncOperation async;
	private float progressValue;//进度值
	void Start()
	{
		StartCoroutine(loadScene());//开始加载
	}
	IEnumerator loadScene()
	{
		async = SceneManager.LoadSceneAsync("FramGame");
		async.allowSceneActivation = false;
		// While activation is held, progress stops at 0.9. Below that the value is shown as is, so
		// 0.45 fills 0.45. At 0.9 the bar fills to 1 and activation is allowed, after which isDone
		// turns true.
		while (async.isDone == false)
		{
			if (async.progress < 0.9f)
			{
				progressValue = async.progress;
			}
			else
			{
				progressValue = 1f;
			}
			loading_index.fillAmount = progressValue;
			if (progressValue >= 0.9f)
			{
				async.allowSceneActivation = true;

			}
		 	yield return null;
		}
	}
}
