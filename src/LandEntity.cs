/*
 * One land or item row from the host JSON, used for farm lands and warehouse items; LandControl
 * reads status, countDownSecond, name and unlockPrice.
 */
using System;
using UnityEngine;

[Serializable]
public class LandEntity
{
	public int id;

	public string name;

	public int unlockPrice;

	public int seedPrice;

	public int profit;

	public int second;

	public int countDownSecond;

	public int status;

	public int seedNum;

	public int ownNum;

	public int targetNum;

	public int imgUrl;
}
