/*
 * Shows a message in a toast, then waits 0.2 seconds and fades the image and text out over 2
 * seconds with DOTween. When the image fade completes, the callback runs and the toast's
 * GameObject is destroyed.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ToastHandler : MonoBehaviour
{
    public Image image;
    public Text text;

    public int moveY;


    public void InitToast(string str, System.Action callback)
    {
        text.text = str;
        FadeOut(callback);
    }

    /// <summary>
    /// 渐隐效果
    /// </summary>
    /// <param name="callback"></param>
    public void FadeOut(Action callback)
    {
        Tweener imageTween = image.DOFade(0, 2f).OnComplete(delegate
        {
            // A null callback throws here, before Destroy runs.
            callback.Invoke();
            Destroy(this.gameObject);
        });
        Tweener textTween = text.DOFade(0, 2f);
        imageTween.SetDelay(0.2f);
        textTween.SetDelay(0.2f);
    }

    /// <summary>
    /// 移动效果
    /// </summary>
    /// <param name="speed"></param>
    public void Move(float speed, int targetPos)
    {
        transform.DOLocalMoveY(this.moveY, speed).SetDelay(0.2f);
    }
}
