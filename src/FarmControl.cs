/*
 * Drives the farm screen through calls into the Android activity and the answers that come back.
 * Each user action calls a named Java method with a new ICallBackListener wrapping this object,
 * and the reply arrives through the IFarmListener methods. A land list reply is broadcast from the
 * scene root as updateLand messages, so every land handler can pick out its own entry. Most action
 * replies open a DialogControl panel for shortage codes and then ask for the land list again,
 * which keeps the land tiles in step with the host. tempSeedId carries the land last clicked to
 * the later seed-buy and seed-video actions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class FarmControl : MonoBehaviour, GameListenerHelper.IFarmListener
{

	public GameObject cloudSpeedImgBtn;
	public GameObject cloudSpeedAnim;
	/// <summary>
	/// Set in Awake from UnityPlayer.currentActivity, and every Java call goes through it; if it is
	/// null, each Call throws and lands in that method's catch.
	/// </summary>
	private AndroidJavaObject mainActivity;
	/// <summary>
	/// Id of the land last passed to onClickUnlockLand. onBuySeed and onVideoSeedReceive send it,
	/// so they act on that land.
	/// </summary>
	private int tempSeedId;
	/// <summary>
	/// True from the moment a land list is requested until a list arrives or onError runs; onError
	/// reads it to decide whether to request again.
	/// </summary>
	private bool landListAsked;
	private void Awake()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}

	void Start()
	{
		getLandList();
	}

	public void getLandList()
	{
		try
		{ 
			landListAsked = true;
			// The home info refresh is reached only if the land list call did not throw.
			mainActivity.Call("getListLand", new GameListenerHelper.ICallBackListener(this));
			GameObject.Find("TitleView").GetComponent<TitleControl>().getHomeInfo();
		}
		catch (Exception e)
		{
			Debug.Log("getListLand ERROR" + e.Message);
			// When the Java call throws, this fixed list of nine lands is parsed and passed to
			// onInitFarmResult as though the host had answered, which also clears landListAsked.
			LandListEntity fakeJson = JsonUtility.FromJson<LandListEntity>("{\"landList\":[{\"countDownSecond\":1110,\"id\":1,\"name\":\"白菜\",\"ownNum\":0,\"profit\":6,\"second\":60,\"seedNum\":0,\"seedPrice\":5,\"status\":2,\"unlockPrice\":30},{\"countDownSecond\":0,\"id\":2,\"name\":\"番茄\",\"ownNum\":0,\"profit\":14,\"second\":120,\"seedNum\":0,\"seedPrice\":10,\"status\":4,\"unlockPrice\":50},{\"countDownSecond\":0,\"id\":3,\"name\":\"南瓜\",\"ownNum\":0,\"profit\":30,\"second\":300,\"seedNum\":0,\"seedPrice\":20,\"status\":0,\"unlockPrice\":100},{\"countDownSecond\":0,\"id\":4,\"name\":\"萝卜\",\"ownNum\":0,\"profit\":60,\"second\":600,\"seedNum\":0,\"seedPrice\":40,\"status\":1,\"unlockPrice\":200},{\"countDownSecond\":0,\"id\":5,\"name\":\"玉米\",\"ownNum\":0,\"profit\":110,\"second\":1800,\"seedNum\":0,\"seedPrice\":80,\"status\":3,\"unlockPrice\":300},{\"countDownSecond\":0,\"id\":6,\"name\":\"茄子\",\"ownNum\":0,\"profit\":200,\"second\":3600,\"seedNum\":0,\"seedPrice\":160,\"status\":0,\"unlockPrice\":500},{\"countDownSecond\":0,\"id\":7,\"name\":\"西瓜\",\"ownNum\":0,\"profit\":380,\"second\":7200,\"seedNum\":0,\"seedPrice\":320,\"status\":0,\"unlockPrice\":1000},{\"countDownSecond\":0,\"id\":8,\"name\":\"葡萄\",\"ownNum\":0,\"profit\":712,\"second\":14400,\"seedNum\":0,\"seedPrice\":640,\"status\":0,\"unlockPrice\":2500},{\"countDownSecond\":0,\"id\":9,\"name\":\"草莓\",\"ownNum\":0,\"profit\":1352,\"second\":21600,\"seedNum\":0,\"seedPrice\":1280,\"status\":0,\"unlockPrice\":5000}]}");
			onInitFarmResult(fakeJson.landList);
		}
	}

	/// <summary>
	/// The reply comes back through onSpeedUpSuccess, or through onError on failure.
	/// </summary>
	public void onClickCloudSpeed()
	{
		try
		{
			mainActivity.Call("getCloudSpeed", new GameListenerHelper.ICallBackListener(this));

		}
		catch (Exception e)
		{
			Debug.Log("getCloudSpeed ERROR" + e.Message);
		} 
	}

	public void onClickUnlockLand(int id, int type)
	{
		tempSeedId = id;
		// Type 4 is the accelerator action and goes to getUseAccelerators; other types go to
		// getUnlockLand with the type passed through.
		if (type == 4)
		{
			onClickAcceleratedWater(id);
		}else
		{ 
			try
			{
				mainActivity.Call("getUnlockLand", new GameListenerHelper.ICallBackListener(this), id, type);
			}
			catch (Exception e)
			{
				Debug.Log("getUnlockLand ERROR" + e.Message);
			}
		}
	}

	private void onClickAcceleratedWater(int id)
	{
		try
		{
			mainActivity.Call("getUseAccelerators", new GameListenerHelper.ICallBackListener(this), id);
		}
		catch (Exception e)
		{
			Debug.Log("getUseAccelerators ERROR" + e.Message);
		}
	}

	/// <summary>
	/// The cloud animation instance currently on screen, if any; showCloudSpeedAnimation destroys
	/// it before making another.
	/// </summary>
	private GameObject flyCloud;

	Coroutine flyCloudControl;

	public void onBuySeed()
	{
		// The seed-shortage panel is closed before the call, so it closes even when the call
		// fails.
		GameObject.Find("dialog").GetComponent<DialogControl>().closeSeedNotEnough();
		try
		{
			mainActivity.Call("getBuySeed", new GameListenerHelper.ICallBackListener(this), tempSeedId);

		}
		catch (Exception e)
		{
			Debug.Log("getBuySeed ERROR" + e.Message);
		}
	}
	public void onVideoSeedReceive()
	{
		GameObject.Find("dialog").GetComponent<DialogControl>().closeSeedNotEnough();
		try
		{
			mainActivity.Call("getVideoSeedReceive", new GameListenerHelper.ICallBackListener(this), tempSeedId);

		}
		catch (Exception e)
		{
			Debug.Log("getVideoSeedReceive ERROR" + e.Message);
		}
	}

	/// <summary>
	/// The accelerator panel is closed before the request; the reward arrives in
	/// onVideoAcceleratorsResult.
	/// </summary>
	public void onVideoAcceleratorReceive()
	{
		GameObject.Find("dialog").GetComponent<DialogControl>().closeGetJiasu();
		try
		{
			mainActivity.Call("getVideoAcceleratorsReceive", new GameListenerHelper.ICallBackListener(this));

		}
		catch (Exception e)
		{
			Debug.Log("getVideoAcceleratorsReceive ERROR" + e.Message);
		}
	}
	public void onInitFarmResult(LandEntity[] landList)
	{
		Debug.Log("onInitFarmResult" + (landList != null ? landList.Length : 0));
		landListAsked = false;
		if (landList != null)
		{
			for (int i = 0; i < landList.Length; i++)
			{
				// BroadcastMessage calls updateLand on every component under the scene root that
				// has it, and each LandControl ignores entries whose name differs from its tag;
				// nine entries mean nine broadcasts.
				transform.root.BroadcastMessage("updateLand", landList[i]);
			}
		}
	}
	public void onSpeedUpSuccess(StatusEntity status)
	{
		// status.num becomes the remaining-use count shown in the cloud panel, and
		// status.cloudSecond starts the title's cloud countdown.
		GameObject.Find("dialog").GetComponent<DialogControl>().CloudSpeedNum = status.num;//次数
		GameObject.Find("dialog").GetComponent<DialogControl>().closeCloudSpeedDialog();
		GameObject.Find("TitleView").GetComponent<TitleControl>().onCloudSecondResult(status.cloudSecond);//秒
		// Stopping the old coroutine before starting a new one keeps a second quick speed-up from
		// running two timers; the new run destroys the previous cloud at its start.
		if (flyCloudControl != null)
		{
			StopCoroutine(flyCloudControl);
		}
		flyCloudControl = StartCoroutine(showCloudSpeedAnimation());
	}

	public void onUnLockLandSuccess(StatusEntity bean)
	{
		// Status 2 means too few coins and status 3 too few seeds. In every case the land list is
		// fetched again afterwards so the tile shows its new state.
		if (bean.status == 2)
		{ 
			Debug.Log("解锁 金币不足");
			GameObject.Find("dialog").GetComponent<DialogControl>().showCoinNotEnough();
		}
		if (bean.status == 3)
		{ 
			Debug.Log("解锁 种子不足");
			GameObject.Find("dialog").GetComponent<DialogControl>().showSeedNotEnough();
		}
		if (bean.status == 1)
		{
			Debug.Log("解锁 正常");
		}
		getLandList(); 
	}
	public void onUseAcceleratorSuccess(StatusEntity bean)
	{
		// Status 0 means no accelerator is left and opens the panel offering one; the land list is
		// refreshed either way.
		if (bean.status == 0)
		{
			Debug.Log("加速剂 不足");
			GameObject.Find("dialog").GetComponent<DialogControl>().showGetJiasu();
		}
		if (bean.status == 1)
		{
			Debug.Log("解锁 正常");
		}
		getLandList();
	}
	public void onBuySeedResult(StatusEntity bean)
	{
		// Unlike the other replies, this one does not refresh the land list; status 1 only
		// refreshes the title's counters.
		if (bean.status == 0)
		{ 
			Debug.Log("购买种子 金币不足");
			GameObject.Find("dialog").GetComponent<DialogControl>().showCoinNotEnough();
		}
		if (bean.status == 1)
		{
			Debug.Log("购买种子 正常 刷新title");
			GameObject.Find("TitleView")?.GetComponent<TitleControl>().getHomeInfo();
		}
	}

	public void onVideoSeedResult(StatusEntity status)
	{
		Debug.Log("看视频获取种子成功");
		// Type 1 makes the reward panel show a seed, and the count shown is always +1.
		GameObject.Find("dialog").GetComponent<DialogControl>().showGetSingoGoodsDialog(status.id ,1, 1); 
	}
	public void onVideoAcceleratorsResult(StatusEntity status)
	{
		Debug.Log("看视频获取加速剂成功");
		GameObject.Find("dialog").GetComponent<DialogControl>().showGetSingoGoodsDialog(status.id, 2, 1);
	}

	/// <summary>
	/// Every farm call's failure arrives here, and the cloud panel is closed whatever was asked.
	/// Any error arriving while a land list request is outstanding counts as a land list failure
	/// and is not retried, whichever call raised it; other errors trigger one new list request.
	/// </summary>
	public void onError(string message)
	{
		Debug.Log("Farm Error" + message);
		GameObject.Find("dialog").GetComponent<DialogControl>().closeCloudSpeedDialog();
		// A failed land list is not asked for again at once, so a failing host is not flooded.
		bool landListFailed = landListAsked;
		landListAsked = false;
		if (!landListFailed)
		{
			getLandList();
		}
	} 

	/// <summary>
	/// Makes a cloud under the cloud button, keeps it for two seconds of scaled time, then removes
	/// it.
	/// </summary>
	private IEnumerator showCloudSpeedAnimation()
	{
		if (flyCloud != null)
		{
			Destroy(flyCloud);
		} 
		flyCloud = Instantiate(cloudSpeedAnim, cloudSpeedImgBtn.transform.position, Quaternion.identity);
		flyCloud.transform.parent = cloudSpeedImgBtn.transform;
		yield return new WaitForSeconds(2);
		Destroy(flyCloud);
	}
}
