/*
 * Shows and hides the farm's popup panels on one shared backdrop. Each show method turns on the
 * `dialog` backdrop together with one panel, and each close method turns both off, so closing any
 * panel also hides the backdrop under any other panel that is still open. The cloud-speed panel
 * opens only after checking a remaining-use count, which is set from outside through
 * CloudSpeedNum, and the countdown read from TitleControl; otherwise a toast is shown instead.
 * showGetSingoGoodsDialog fills a WareItem with the received item before opening its panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class DialogControl : MonoBehaviour
{

	/// <summary>
	/// Remaining cloud-speed uses. FarmControl writes this from the server reply after each
	/// speed-up, and OnGUI prints it.
	/// </summary>
	private int cloudSpeedNum;

	public GameObject dialog;
	public GameObject get_coin;
	public GameObject jiasu;
	public GameObject jiesuodikuai;
	public GameObject coin_not_enough;
	public GameObject use_speed_water;
	public GameObject cloud_speed;
	public GameObject homeWare;
	public GameObject seed_not_enough;
	public GameObject order_success;
	public GameObject order_fail;
	public GameObject getGoodsDialog;
	public GameObject goodsSprit;
	public Text cloudSpeedNumTv;

	public int CloudSpeedNum{
		get { return cloudSpeedNum; }
		set { cloudSpeedNum = value; }
	}

	/// <summary>
	/// OnGUI runs for every GUI event, so the label is rebuilt from cloudSpeedNum several times a
	/// frame and always shows the current count.
	/// </summary>
	private void OnGUI()
	{
		cloudSpeedNumTv.text = "每天晚上0点重置视频次数(剩余"+cloudSpeedNum+"次)";
	}

	public void showGetCoin()
	{ 
		dialog.SetActive(true); 
		get_coin.SetActive(true); 
	}
	public void closeGetCoin()
	{ 
		dialog.SetActive(false); 
		get_coin.SetActive(false); 
	}

	public void showGetJiasu()
	{
		dialog.SetActive(true);
		jiasu.SetActive(true);
	}
	public void closeGetJiasu()
	{ 
		dialog.SetActive(false); 
		jiasu.SetActive(false); 
	}
	public void showJieSuoDiKuai()
	{
		dialog.SetActive(true);
		jiesuodikuai.SetActive(true);
	}
	public void closeJieSuoDiKuai()
	{
		dialog.SetActive(false);
		jiesuodikuai.SetActive(false);
	}
	public void showCoinNotEnough()
	{
		dialog.SetActive(true);
		coin_not_enough.SetActive(true);
	}
	public void closeCoinNotEnough()
	{
		dialog.SetActive(false);
		coin_not_enough.SetActive(false);
	}
	public void showSeedNotEnough()
	{
		dialog.SetActive(true);
		seed_not_enough.SetActive(true);
	}
	public void closeSeedNotEnough()
	{
		dialog.SetActive(false);
		seed_not_enough.SetActive(false);
	}
	public void showUseSpeedWater()
	{
		dialog.SetActive(true);
		use_speed_water.SetActive(true);
	}
	public void closeUseSpeedWater()
	{
		dialog.SetActive(false);
		use_speed_water.SetActive(false);
	}
	public void showCloudSpeedDialog()
	{
		int time = GameObject.Find("TitleView").GetComponent<TitleControl>().CloudSpeedTime;
		Debug.Log(cloudSpeedNum+"cloudSpeedNum"+time+"time");
		// Count 2 with time 0 opens the panel. Count 0 gives the first toast whatever the time,
		// because the count is checked first. Count 2 with time 30 gives the second toast.
		if (cloudSpeedNum > 0 && time<=0)
		{
			dialog.SetActive(true);
			cloud_speed.SetActive(true);
		}
		else
		{
			if (cloudSpeedNum <= 0)
			{ 
				GameObject.FindGameObjectWithTag("toast").GetComponent<ToastManager>().CreatToast("云朵加速已用完，明天再用吧~");
			}
			else if(time > 0)
			{ 
				GameObject.FindGameObjectWithTag("toast").GetComponent<ToastManager>().CreatToast("稍等片刻，云朵马上就来~");
			}
		}
	}

	public void closeCloudSpeedDialog()
	{
		dialog.SetActive(false);
		cloud_speed.SetActive(false);
	}

	/// <summary>
	/// Unlike the other panels, the warehouse panel is toggled without the shared backdrop.
	/// </summary>
	public void showHomeWareDialog()
	{
		homeWare.SetActive(true);
	}

	public void closeHomeWareDialog()
	{
		homeWare.SetActive(false);
	}


	public void showOrderSuccess()
	{
		dialog.SetActive(true);
		order_success.SetActive(true);
	}
	public void closeOrderSuccess()
	{
		dialog.SetActive(false);
		order_success.SetActive(false);
	}

	public void showOrderFailDialog()
	{ 
		dialog.SetActive(true);
		order_fail.SetActive(true);
	}

	public void closeOrderFailDailog()
	{
		dialog.SetActive(false);
		order_fail.SetActive(false);
	}

	/// <summary>
	/// Type 1 shows a seed picture for id and any other type shows an accelerator picture; num 1 is
	/// shown as "+1".
	/// </summary>
	public void showGetSingoGoodsDialog(int id ,int type,int num)
	{
		try
		{
			if (type == 1)
			{
				goodsSprit.GetComponent<WareItem>().setSeedType(id);
			}
			else
			{
				goodsSprit.GetComponent<WareItem>().setJsjType(id);
			}
			goodsSprit.GetComponent<WareItem>().setGoodsNum("+"+ num);

		}
		catch{ }
		// Any exception while filling the WareItem is discarded, so the panel still opens,
		// possibly with the previous item's contents.
		dialog.SetActive(true);
		getGoodsDialog.SetActive(true);
	}
	public void closeGetSingoGoodsDailog()
	{
		dialog.SetActive(false);
		getGoodsDialog.SetActive(false);
	}
}
