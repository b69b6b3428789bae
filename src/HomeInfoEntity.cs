/*
 * JSON shape of the home info read by onHomeSuccess; field names must match the reply keys.
 */
using System;
using UnityEngine;

[Serializable]
public class HomeInfoEntity
{
	public int coins;

	public int ore;

	public int cents;

	public int subClockNum;

	public int cloudSecond;

	public int cloudNum;
}
