/*
 * Drives one farm plot. updateLand takes an entry from FarmControl's broadcast, keeps only the one
 * whose name equals this object's tag, and shows the ground, sign, water, coin and timer objects
 * for its status. Clicks go back to FarmControl with the stored crop id, and the accelerator click
 * first plays a water animation. Growing plots run a once-a-second countdown coroutine, which is
 * restarted on each update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class LandControl : MonoBehaviour
{
	public GameObject greenLand;
	public GameObject yellowLand;
	public GameObject unPlantLand;
	public GameObject paiziView;
	public GameObject pipe_fruit;
	public GameObject waterView;
	public GameObject coinView;
	public Text unLock_priceTv;
	public Text unLock_nameTv; 
	public Text fruit_timeTv;
	public GameObject acceleratedWaterObj;
	public GameObject acceleratedWaterParentObj;
	private int fruit_id;//该地块作物 id
	Coroutine fruitTimeControl;
	Coroutine acceleratedWaterControl;
	GameObject acceleratedWater;

	public void onClickLandType(int type)
	{
		// Type 4 waits for the 1.5 s water animation, which then sends the same request; other
		// types go to FarmControl at once.
		if (type == 4)
		{ 
			if (acceleratedWaterControl != null)
			{
				StopCoroutine(acceleratedWaterControl);
			}
			waterView.SetActive(false);
			acceleratedWaterControl = StartCoroutine(showAcceleratedWaterAnimation());
		}
		else
			GameObject.Find("Form_land").GetComponent<FarmControl>().onClickUnlockLand(this.fruit_id, type);
	}

	#region "接口方法"
	public void updateLand(LandEntity land)
	{
		// Each plot receives every land entry, so the name-to-tag match is what ties a plot to its
		// data.
		if (land.name.Equals(transform.tag))
		{
			fruit_id = land.id; 
			try
			{
				gameObject.GetComponent<seed>().setSeedType(fruit_id);
			}
			catch(Exception e){
				Debug.Log("Seed ERROR" + e.Message);
			}
			try
			{
				gameObject.GetComponent<RipeFruit>().setFruitType(fruit_id); 
			}
			catch (Exception e)
			{
				Debug.Log("RipeFruit ERROR" + e.Message);
			}
			// These views are hidden before the switch, so only the ones the status turns on stay
			// visible.
			pipe_fruit.SetActive(false);
			waterView.SetActive(false);
			coinView.SetActive(false);
			fruit_timeTv.gameObject.SetActive(false);
			// Status 0 shows green ground without the sign, and status 1 shows unPlantLand. Status
			// 2 shows yellow ground, pipe, water and countdown, and status 3 shows yellow ground,
			// pipe and coin. Status 4 shows green ground with the sign carrying name and price;
			// other values fall back to the status 0 look.
			switch (land.status)
			{
				case 0:
					greenLand.SetActive(true);
					paiziView.SetActive(false);
					yellowLand.SetActive(false);
					unPlantLand.SetActive(false);
					break;
				case 1:
					unPlantLand.SetActive(true);
					greenLand.SetActive(false);
					yellowLand.SetActive(false);
					break;
				case 2:
					yellowLand.SetActive(true);
					unPlantLand.SetActive(false);
					greenLand.SetActive(false);
					pipe_fruit.SetActive(true);
					waterView.SetActive(true);
					setFruitTime(land.countDownSecond);
					break;
				case 3:
					yellowLand.SetActive(true);
					unPlantLand.SetActive(false);
					greenLand.SetActive(false);
					coinView.SetActive(true);
					pipe_fruit.SetActive(true); 
					break;
				case 4:
					greenLand.SetActive(true);
					paiziView.SetActive(true);
					yellowLand.SetActive(false);
					unPlantLand.SetActive(false);
					unLock_nameTv.text = "解锁" + land.name;
					unLock_priceTv.text = land.unlockPrice.ToString();
					break;
				default:
					greenLand.SetActive(true);
					paiziView.SetActive(false);
					yellowLand.SetActive(false);
					unPlantLand.SetActive(false);
					break;
			}
		}
	}

	#endregion

	private void setFruitTime(int second)
	{
		Debug.Log("second" + second);
		// Stopping the previous countdown before starting keeps two coroutines from writing the
		// same label after a refresh.
		if (fruitTimeControl != null)
		{
			StopCoroutine(fruitTimeControl);
		}
		fruit_timeTv.gameObject.SetActive(true);
		fruitTimeControl = StartCoroutine(fruitCountDown(second));
	}
	IEnumerator fruitCountDown(int second)
	{
		int fruitTime = second;
		// Starting from 3, the label reads 2, 1 and 0 after one, two and three real seconds and is
		// hidden on the fourth. WaitForSecondsRealtime ignores Time.timeScale.
		while (fruitTime >= 0)
		{
			yield return new WaitForSecondsRealtime(1);
			if (fruitTime <= 0)
			{
				fruit_timeTv.gameObject.SetActive(false);
				StopCoroutine(fruitTimeControl);
			}
			else
			{
				fruitTime--;
			}
			fruit_timeTv.text = UnityUtil.getCountdown(fruitTime);
		}
	}

	IEnumerator showAcceleratedWaterAnimation()
	{
		if (acceleratedWater != null)
		{
			Destroy(acceleratedWater);
		}
		acceleratedWater = Instantiate(acceleratedWaterObj, acceleratedWaterParentObj.transform.position, Quaternion.identity);
		acceleratedWater.transform.parent = acceleratedWaterParentObj.transform;
		yield return new WaitForSeconds(1.5f);
		Destroy(acceleratedWater);
		// Sent only after the animation, with type 4, which FarmControl routes to the accelerator
		// call.
		GameObject.Find("Form_land").GetComponent<FarmControl>().onClickUnlockLand(this.fruit_id, 4);
	}

}
