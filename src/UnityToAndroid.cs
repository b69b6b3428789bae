/*
 * Forwards UI button clicks to methods on the current Android activity, which is fetched once in
 * Awake through UnityPlayer. Each handler calls one host method by name with no arguments. Any
 * exception is logged instead of rethrown.
 */
using UnityEngine;
public class UnityToAndroid : MonoBehaviour
{
    private AndroidJavaObject mainActivity;

    void Awake()
    {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    }

    // 提现
    public void onClickWithDraw()
    {
        try
        {
            // Host methods are matched by name at run time, so a rename on either side only shows
            // up as a logged error.
            mainActivity.Call("gotoWithdrawPage");
        }
        catch (System.Exception e) {
            Debug.Log("onClickWithDraw ERROR" + e.Message);
        }
    }

    // 查看排行榜
    public void onClickRanklist()
    {
        try
        {
            mainActivity.Call("ranklistClick");
        }
        catch (System.Exception e)
        {
            Debug.Log("onClickRanklist ERROR" + e.Message);
        }
    }

    // 领取每日福利
    public void onClickEveryDayWelfare()
    {
        try
        {
            mainActivity.Call("oneveryDayWelfareClick");
        }
        catch (System.Exception e)
        {
            Debug.Log("onClickEveryDayWelfare ERROR" + e.Message);
        }
    }

    // 打卡赚钱
    public void onClickClockInMakeMoney()
    {
        try
        {
            mainActivity.Call("clockInMakeMoney");
        }
        catch (System.Exception e)
        {
            Debug.Log("onClickClockInMakeMoney ERROR" + e.Message);
        }
    }
}
