/*
 * Container for host replies that carry land, warehouse or order lists.
 */
using System;
using UnityEngine;

[Serializable]
public class LandListEntity
{
	public int status;

	public int orderLevel;

	public int awardCash;

	public LandEntity[] farmOrderDataList;

	public LandEntity[] landList;
}
