/*
 * Holds an item id, its owned and target counts, and an imgUrl string.
 */
using System;
using UnityEngine;

[Serializable]
public class OrderEntity
{
	public int id;

	public int ownNum;

	public int targetNum;

	public string imgUrl;
}
