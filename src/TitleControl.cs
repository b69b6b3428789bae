/*
 * Drives the home title bar. Awake restores the music switch from SaveData and asks the Android
 * host for home info. Replies are handled by onCoinNumResult, which fills the coin, money and
 * check-in labels and hands the cloud count to DialogControl, and by onError, which resets the
 * labels to zero. Start loads the background picture by adding a LoadImageHelper.
 * onCloudSecondResult runs a one-second countdown coroutine over cloudSpeedTime, which other code
 * can also read and change through CloudSpeedTime.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TitleControl : MonoBehaviour, GameListenerHelper.IHomeListener
{
    // 背景图
    public RawImage image;

    // tollbar 金额数量文本
    public Text moneyNumTv;
    public Text coinNumTv;
    public Text subClockNumTv;

    // 云速时间文本
    public Text cloudSpeedTimeTv;

    // 音乐开关
    public Image musicOpenImg;
    public Image musicCloseImg;

    private AndroidJavaObject mainActivity;

    public string url;

    private string moneyValue;
    private string coinValue;
    private string subClockValue;


    /// <summary>
    /// Handle to the running countdown, kept so that a new countdown can stop the old one.
    /// </summary>
    private Coroutine timeControl;// 计时器

    /// <summary>
    /// Seconds left. Changing it through CloudSpeedTime also changes what the running countdown
    /// shows next.
    /// </summary>
    private int cloudSpeedTime = 0;// 云速倒计时



    void Awake()
    {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // mainActivity must be set before getHomeInfo below uses it.
        mainActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        // Reapplies the saved value and, as a side effect, writes the same value back to
        // PlayerPrefs.
        onClickMusic(SaveData.GetIns().isOpenMusic());

        getHomeInfo();


    }

    void Start()
    {
        if (null == image)
        {
            image = GetComponent<RawImage>();
        }

        // A null URL becomes empty, and LoadImageHelper replaces an empty URL with its default.
        if (url == null)
        {
            url = "";
        }
        try
        {
            LoadImage();
        }
        catch
        {
            Debug.Log("LoadImage ERROR");
        }
    }

    void OnGUI()
    {

    }

    void LoadImage()
    {
        // A new LoadImageHelper is added to this object on each call, and its coroutine runs on
        // that component.
        gameObject.AddComponent<LoadImageHelper>().LoadImage(image, url);
    }

    /// <summary>
    /// 开关音乐
    /// </summary>
    public void onClickMusic(int isOpen)
    {
        // 0 shows the open icon and hides the close icon; any other value does the opposite. The
        // value is saved either way.
        if(isOpen == 0)
        {
            musicCloseImg.gameObject.SetActive(false);
            musicOpenImg.gameObject.SetActive(true);
        }
        else
        {
            musicCloseImg.gameObject.SetActive(true);
            musicOpenImg.gameObject.SetActive(false);
        }

        SaveData.GetIns().setMusicTag(isOpen);
    }


    public void getHomeInfo()
    {
        try
        {
            mainActivity.Call("getHomeInfo", new GameListenerHelper.ICallBackListener(this));
        }
        catch (System.Exception e)
        {
            Debug.Log("getTitleData ERROR" + e.Message);
        }
    }

    public void onCoinNumResult(int coinNum, int moneyNum, int subClockNum,int cloudNum)
    {
        Debug.Log("coin_num" + coinNum);
        coinValue = coinNum.ToString();
        Debug.Log("moneyNum" + moneyNum);
        moneyValue = moneyNum.ToString();
        Debug.Log("subClockNum" + subClockNum);
        // Zero or a negative count shows the checked-in text instead of a number.
        if (subClockNum <= 0) { 
            subClockValue = "已打卡";
        }
        else
        {
            subClockValue = subClockNum.ToString();
        }

        coinNumTv.text = coinValue;
        moneyNumTv.text = moneyValue;
        subClockNumTv.text = subClockValue;

        Debug.Log("cloudNum" + cloudNum);
        // The dialog is looked up by name on every call; a missing object throws here, and nothing
        // in this method catches it.
        GameObject.Find("dialog").GetComponent<DialogControl>().CloudSpeedNum = cloudNum;

    }

    public void onCloudSecondResult(int cloudSecondNum)
    {
        // Stops the previous countdown so two coroutines never decrement cloudSpeedTime together.
        if (timeControl != null)
        {
            StopCoroutine(timeControl);
        }

        cloudSpeedTime = cloudSecondNum;

        // A value of 0 or less hides the label and starts no coroutine.
        if (cloudSecondNum > 0)
        {
            cloudSpeedTimeTv.text = UnityUtil.getCountdown(cloudSpeedTime);
            cloudSpeedTimeTv.gameObject.SetActive(true);

            timeControl = StartCoroutine(cloudSpeedCountDown());
        }
        else
        {
            cloudSpeedTimeTv.gameObject.SetActive(false);
        }
    }

    public int CloudSpeedTime
    {
        get { return cloudSpeedTime; }
        set { cloudSpeedTime = value; }
    }

    IEnumerator cloudSpeedCountDown()
    {
        // Example starting at 3: each tick shows 2, then 1, then 0. On the fourth tick the time is
        // 0, so the label is hidden and StopCoroutine is called on timeControl.
        while (cloudSpeedTime >= 0)
        {
            // A realtime wait keeps the countdown running even while Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(1f);
            if (cloudSpeedTime <= 0)
            {
                cloudSpeedTimeTv.gameObject.SetActive(false);
                StopCoroutine(timeControl);
            }
            else
            {
                cloudSpeedTime--;
            }

            cloudSpeedTimeTv.text = UnityUtil.getCountdown(cloudSpeedTime);

        }
    }

    public void onError(string message)
    {
        // These fallback values are shown when the host reports an error.
        moneyNumTv.text = "0元";
        coinNumTv.text = "0";
        subClockNumTv.text = "0";
    }
}
