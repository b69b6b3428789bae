// Stand-in for the host Android Activity behind com.unity3d.player.UnityPlayer.currentActivity.
// It answers a call on the next frame with the JSON stored under "method arg…" or else "method",
// read from the user's file; it computes nothing else. Page calls only print that a page opens.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class Activity : AndroidJavaObject
{
	public static Activity current;

	public readonly Dictionary<string, string> answers;

	private static readonly Dictionary<string, string> callbacks = new Dictionary<string, string>
	{
		{ "getHomeInfo", "onHomeSuccess" },
		{ "getListLand", "onFarmLandListSuccess" },
		{ "getCloudSpeed", "onCloudSpeedSuccess" },
		{ "getUnlockLand", "onLandUnLockSuccess" },
		{ "getUseAccelerators", "onUseAcceleratorsSuccess" },
		{ "getBuySeed", "onBuySeedSuccess" },
		{ "getVideoSeedReceive", "onIncrVideoSeedSuccess" },
		{ "getVideoAcceleratorsReceive", "onIncrVideoAcceleratorsSuccess" },
		{ "getWareHouseData", "onHomeWareListSuccess" },
		{ "getOrderData", "onOrderListSuccess" },
		{ "getOrderReceive", "onOrderReceiveSuccess" },
	};

	public Activity(string file)
	{
		answers = JObject.Parse(File.ReadAllText(file)).Properties().ToDictionary(p => p.Name, p => p.Value.ToString(Formatting.None));
	}

	public override void Call(string methodName, params object[] args)
	{
		if (!callbacks.TryGetValue(methodName, out string callback))
		{
			Debug.Log("host opens " + methodName);
			return;
		}
		AndroidJavaProxy proxy = (AndroidJavaProxy)args[0];
		string key = string.Join(" ", args.Skip(1).Prepend(methodName));
		bool found = answers.TryGetValue(key, out string json) || answers.TryGetValue(methodName, out json);
		object[] answer = { found, found ? json : "host has no answer for " + key };
		Engine.nextFrame(() => proxy.Invoke(callback, answer));
	}
}
