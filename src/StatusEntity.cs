/*
 * Reply to a single action; the meaning of status depends on the call that returned it.
 */
using System;
using UnityEngine;

[Serializable]
public class StatusEntity
{
	public int id;

	public int status;

	public int num;

	public int cloudSecond;

	public int awardCash;
}
