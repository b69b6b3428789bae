using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the start as the player does: Game.start, then typed lines.
public class GameTests
{
	/// <summary>
	/// Activity reads this through File.ReadAllText, so it is resolved against the current working
	/// directory.
	/// </summary>
	const string host = "activity.json";

	static void begin(string file)
	{
		// Output from the start goes to a throwaway writer, so a test captures only its own lines.
		Console.SetOut(new StringWriter());
		Game.start(file);
	}

	// What the lines print.
	static string run(params string[] lines)
	{
		// Each call gets a fresh writer, so the returned text covers only these lines; Debug.Log
		// writes here too.
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		foreach (string line in lines)
		{
			Game.run(line);
		}
		return output.ToString();
	}

	static bool shown(string name)
	{
		// True only when the object is active in the hierarchy, because Find searches active trees
		// only.
		return GameObject.Find(name) != null;
	}

	[Fact]
	public void loadingBarFillsAndOpensTheFarm()
	{
		begin(null);
		// Loading the loading scene again after the start replaces FramGame, so the bar is watched
		// from its first frame.
		SceneManager.LoadScene("LoadIngGame");
		List<float> fills = new List<float>();
		while (!shown("Form_land"))
		{
			Engine.frame();
			// The stub's AsyncOperation raises progress by 0.25 a frame up to 0.9; -1 is recorded
			// once loading_index has gone because FramGame has replaced the loading scene.
			fills.Add(GameObject.Find("loading_index")?.GetComponent<Image>().fillAmount ?? -1);
		}
		// One value per frame: four partial fills, a full bar, then the frame where the farm
		// opened.
		Assert.Equal(new[] { 0, 0.25f, 0.5f, 0.75f, 1, -1 }, fills);
	}

	[Fact]
	public void titleShowsTheHomeInfo()
	{
		begin(host);
		string shownTitle = run("show");
		Assert.Contains("coinNumTv \"1280\"", shownTitle);
		Assert.Contains("moneyNumTv \"35\"", shownTitle);
		Assert.Contains("subClockNumTv \"2\"", shownTitle);
		// After getHomeInfo is replaced with subClockNum 0 and a seed purchase is pressed, five
		// frames let the host answers arrive, and the check-in counter is expected to show the
		// text asserted instead of a number.
		Assert.Contains("subClockNumTv \"已打卡\"", run("answer getHomeInfo {\"coins\":5,\"cents\":1,\"subClockNum\":0}", "Form_land onBuySeed", "wait 0.1", "show"));
	}

	[Fact]
	public void cloudSpeedUpCountsDownInTheTitleAndHides()
	{
		begin(host);
		// Pressing cloud speed-up is expected to start a three-second countdown on the title,
		// printed in hours:minutes:seconds.
		Assert.Contains("cloudSpeedTimeTv \"00:00:03\"", run("Form_land onClickCloudSpeed", "wait 0.1", "show"));
		run("dialog showCloudSpeedDialog");
		// While the countdown runs, opening the cloud dialog is expected to be refused, with a
		// toast instead.
		Assert.False(shown("cloud_speed"));
		Assert.Equal("稍等片刻，云朵马上就来~", GameObject.Find("Toast").GetComponent<ToastHandler>().text.text);
		Assert.Contains("cloudSpeedTimeTv \"00:00:02\"", run("wait 1", "show"));
		// Three seconds later the countdown text is expected to be hidden, so show omits it.
		Assert.DoesNotContain("cloudSpeedTimeTv", run("wait 3", "show"));
	}

	[Fact]
	public void musicSwitchIsStoredForTheNextTitle()
	{
		begin(host);
		run("TitleView onClickMusic 1");
		// The second begin rebuilds the title from nothing, so only state that outlives the scene,
		// such as PlayerPrefs, can carry the choice across.
		begin(host);
		string title = run("show");
		// Switching music back makes musicOpenImg show, which the last assertion checks.
		run("TitleView onClickMusic 0");
		Assert.Contains("musicCloseImg", title);
		Assert.DoesNotContain("musicOpenImg", title);
		Assert.True(shown("musicOpenImg"));
	}

	[Fact]
	public void titlePictureLoadsFromUrlAndAFailureOnlyLogs()
	{
		begin(host);
		// The expected 69 is the length of title.png as read, since the stub keeps the file bytes
		// as the texture data.
		Assert.Contains("  image texture=69 bytes", run("show"));
		TitleControl title = GameObject.Find("TitleView").GetComponent<TitleControl>();
		title.url = "file:///missing.png";
		title.image.texture = null;
		// Sending Start again reloads from the changed url; the missing file makes WWW keep an
		// error, so LoadImage logs it and never calls back.
		string output = run("TitleView Start", "wait 0.1");
		Assert.Contains("LoadImage ERROR file:///missing.png", output);
		Assert.Null(title.image.texture);
	}

	[Fact]
	public void farmShowsEachLandByStatus()
	{
		begin(host);
		// Each land's children print four spaces deep, in the order they were made under the land,
		// so every assertion pins both which children are active and their order.
		string farm = run("wait 1", "show");
		Assert.Contains("    pipe_fruit sprite=fruit_LAND_BAI_CAI\n    coinView", farm);
		Assert.Contains("    pipe_fruit sprite=fruit_LAND_FAN_QIE\n    waterView\n    fruit_timeTv \"00:18:29\"", farm);
		Assert.Contains("  land3\n    acceleratedWaterParentObj\n    unPlantLand sprite=seed_NAN_GUA\n  land4", farm);
		Assert.Contains("      paiziView\n        unLock_nameTv \"解锁萝卜\"\n        unLock_priceTv \"200\"", farm);
		// land5 shows only greenLand and acceleratedWaterParentObj, so its sign and pictures are
		// expected to be hidden.
		Assert.Contains("  land5\n    greenLand\n    acceleratedWaterParentObj\n  land6", farm);
	}

	[Fact]
	public void landPressAsksTheHostAndRefreshes()
	{
		begin(host);
		// With the stored plain getUnlockLand answer, the land is expected to log a normal unlock
		// and open no dialog.
		Assert.Contains("解锁 正常", run("land3 onClickLandType 1", "wait 0.1"));
		Assert.False(shown("mask"));
		run("answer getUnlockLand {\"status\":3}", "land3 onClickLandType 1", "wait 0.1");
		Assert.True(shown("seed_not_enough"));
		Assert.False(shown("coin_not_enough"));
		// Call tries the method name plus its arguments before the plain name, so the key
		// "getUnlockLand 3 1" is chosen over the plain answer set just before and tells which
		// arguments land3 passes.
		string output = run("answer getUnlockLand 3 1 {\"status\":2}", "land3 onClickLandType 1", "wait 0.1");
		Assert.Contains("解锁 金币不足", output);
		Assert.Contains("onInitFarmResult9", output);
		Assert.True(shown("coin_not_enough"));
	}

	[Fact]
	public void acceleratorWaterPlaysThenAsksTheHost()
	{
		begin(host);
		// After 1.4 seconds a water clone is expected under land2's water parent, and the
		// accelerator dialog must not be open yet.
		Assert.Contains("acceleratedWaterParentObj\n      acceleratedWater", run("land2 onClickLandType 4", "wait 1.4", "show"));
		Assert.False(shown("jiasu"));
		// Within 0.2 seconds more the animation is expected to end, removing the clone and opening
		// jiasu.
		run("wait 0.2");
		Assert.True(shown("jiasu"));
		Assert.False(shown("acceleratedWater"));
	}

	[Fact]
	public void buySeedOpensCoinNotEnoughOrRefreshesTheTitle()
	{
		begin(host);
		Assert.Contains("coin_num1280", run("Form_land onBuySeed", "wait 0.1"));
		Assert.False(shown("coin_not_enough"));
		// A status of 0 from getBuySeed is expected to open coin_not_enough.
		run("answer getBuySeed {\"status\":0}", "Form_land onBuySeed", "wait 0.1");
		Assert.True(shown("coin_not_enough"));
	}

	[Fact]
	public void videoRewardsShowTheGotItem()
	{
		begin(host);
		// The received item is expected to use the seed sprite with the text +1 under it, then an
		// accelerator sprite in a second case.
		Assert.Contains("goodsSprit sprite=seed_NAN_GUA\n      wareNumTv \"+1\"", run("Form_land onVideoSeedReceive", "wait 0.1", "show"));
		Assert.Contains("goodsSprit sprite=jsj_2\n      wareNumTv \"+1\"", run("Form_land onVideoAcceleratorReceive", "wait 0.1", "show"));
		run("dialog closeGetSingoGoodsDailog");
		Assert.False(shown("getGoodsDialog") || shown("mask"));
	}

	[Fact]
	public void cloudSpeedUpClosesTheDialogAndFliesTheCloudForTwoSeconds()
	{
		begin(host);
		run("dialog showCloudSpeedDialog");
		Assert.True(shown("cloud_speed"));
		// The flying cloud is a clone of cloudSpeedAnim placed right after cloudSpeedImgBtn, and
		// it is expected to vanish after two seconds.
		Assert.Contains("cloudSpeedImgBtn\n    cloudSpeedAnim", run("Form_land onClickCloudSpeed", "wait 0.1", "show"));
		Assert.False(shown("cloud_speed"));
		// The remaining speed-up count is expected to drop to 2.
		Assert.Equal(2, GameObject.Find("dialog").GetComponent<DialogControl>().CloudSpeedNum);
		Assert.DoesNotContain("cloudSpeedAnim", run("wait 2", "show"));
	}

	[Fact]
	public void toastFadesMovesAndIsDestroyed()
	{
		begin(host);
		// A cloudNum of 0 makes opening the cloud dialog show the used-up toast.
		run("answer getHomeInfo {\"cloudNum\":0}", "Form_land onBuySeed", "wait 0.1", "dialog showCloudSpeedDialog", "wait 1");
		ToastHandler toast = GameObject.Find("Toast").GetComponent<ToastHandler>();
		Assert.Equal("云朵加速已用完，明天再用吧~", toast.text.text);
		// One second into a two-second toast, its alpha and its rise towards moveY 100 should both
		// be partway.
		Assert.InRange(toast.text.color.a, 0.1f, 0.9f);
		Assert.InRange(toast.transform.localPosition.y, 10, 90);
		run("wait 2");
		// Two more seconds end the tweens, and the toast is expected to be destroyed.
		Assert.False(shown("Toast"));
	}

	[Fact]
	public void warehouseTabsShowTheirTiles()
	{
		begin(host);
		// Tiles are positioned in a grid; the fruit tab is open at start, and other tabs replace
		// its tiles.
		Assert.Contains("wareItem sprite=fruit_LAND_FAN_QIE at (-70, 190)\n      wareNumTv \"3\"", run("show"));
		string seeds = run("HomeWare setContentList 2", "wait 0.1", "show");
		Assert.Contains("wareItem sprite=seed_NAN_GUA at (-220, 190)\n      wareNumTv \"2\"", seeds);
		Assert.DoesNotContain("wareItem sprite=fruit", seeds);
		Assert.Contains("wareItem sprite=jsj_1 at (-220, 190)\n      wareNumTv \"4\"", run("HomeWare setContentList 3", "wait 0.1", "show"));
	}

	[Fact]
	public void ordersShowTilesBarsAndTheDialogListInOrder()
	{
		begin(host);
		string orders = run("show");
		Assert.Contains("orderLevelTv \"完成2级订单\"\n  getMoneyBtnTv \"获得8元\"", orders);
		Assert.Contains("order_item at (-170, 20)\n      spriteCompent sprite=seed_BAI_CAI\n      orderNumTv \"<color=#46CD81>3</color><color=#B9622A>/3</color>\"\n      orderProGreed\n", orders);
		// Progress bars are expected to switch from the green bar to the red one when the order is
		// short, with a fill of 1/4 = 0.25 for 1 of 4.
		Assert.Contains("order_item at (-55, 20)\n      spriteCompent sprite=seed_FAN_QIE\n      orderNumTv \"<color=#DB3D3D>1</color><color=#B9622A>/4</color>\"\n      orderProRed fill=0.25\n", orders);
		int row = 0;
		foreach (string y in new[] { "(0, 150)", "(0, 50)", "(0, -50)", "(0, -150)" })
		{
			// Each search starts where the previous row was found, so the four dialog rows must
			// appear top to bottom in this order.
			row = orders.IndexOf("order_item at " + y, row);
			Assert.True(row > 0, y);
		}
		Assert.Contains("orderNumDialogTv \"6/5\"\n      orderProDialogGreed\n", orders);
	}

	[Fact]
	public void orderClickOpensSuccessOrFailAndReceivingRefreshes()
	{
		begin(host);
		run("Order onClickOrderDialog");
		Assert.True(shown("order_success"));
		// Receiving the order with status 0 is expected to log success and close the success
		// dialog, and the level-3 data then makes a second click open order_fail.
		string output = run("answer getOrderData {\"status\":0,\"orderLevel\":3}", "Order getReceiveOrder", "wait 0.1");
		Assert.Contains("领取订单成功8", output);
		Assert.False(shown("order_success"));
		Assert.Contains("完成3级订单", run("Order onClickOrderDialog", "show"));
		Assert.True(shown("order_fail"));
	}

	[Fact]
	public void buttonsOpenTheHostPages()
	{
		begin(host);
		string output = run("Buttons onClickWithDraw", "Buttons onClickRanklist", "Buttons onClickEveryDayWelfare", "Buttons onClickClockInMakeMoney");
		// Activity prints "host opens" for every method outside its callback table, so each button
		// is expected to call exactly one page method.
		Assert.Equal("host opens gotoWithdrawPage\nhost opens ranklistClick\nhost opens oneveryDayWelfareClick\nhost opens clockInMakeMoney\n", output);
	}

	[Fact]
	public void eachDialogOpensAndCloses()
	{
		begin(host);
		string[][] pairs =
		{
			new[] { "showGetCoin", "closeGetCoin", "get_coin" },
			new[] { "showGetJiasu", "closeGetJiasu", "jiasu" },
			new[] { "showJieSuoDiKuai", "closeJieSuoDiKuai", "jiesuodikuai" },
			new[] { "showCoinNotEnough", "closeCoinNotEnough", "coin_not_enough" },
			new[] { "showSeedNotEnough", "closeSeedNotEnough", "seed_not_enough" },
			new[] { "showUseSpeedWater", "closeUseSpeedWater", "use_speed_water" },
			new[] { "showCloudSpeedDialog", "closeCloudSpeedDialog", "cloud_speed" },
			new[] { "showHomeWareDialog", "closeHomeWareDialog", "homeWare" },
			new[] { "showOrderSuccess", "closeOrderSuccess", "order_success" },
			new[] { "showOrderFailDialog", "closeOrderFailDailog", "order_fail" },
		};
		foreach (string[] pair in pairs)
		{
			run("dialog " + pair[0]);
			// Every dialog but homeWare is expected to open over the mask.
			Assert.True(shown(pair[2]) && (shown("mask") || pair[2] == "homeWare"), pair[0]);
			run("dialog " + pair[1]);
			Assert.False(shown(pair[2]) || shown("mask"), pair[1]);
		}
		// The cloud dialog text is expected to show the daily video count with 3 remaining.
		Assert.Contains("cloudSpeedNumTv \"每天晚上0点重置视频次数(剩余3次)\"", run("dialog showCloudSpeedDialog", "show"));
	}

	[Fact]
	public void unknownIdsFallBackToTheFirstCrop()
	{
		begin(host);
		// Ids 12 and 0 lie outside 1–9, so the lands and order tiles are expected to fall back to
		// the first crop's pictures.
		string shownAll = run("answer getListLand {\"landList\":[{\"id\":12,\"name\":\"番茄\",\"status\":2},{\"id\":0,\"name\":\"南瓜\",\"status\":1}]}",
			"answer getOrderData {\"farmOrderDataList\":[{\"id\":0,\"ownNum\":1,\"targetNum\":1}]}", "Form_land getLandList", "Order getOrderData", "wait 0.1", "show");
		Assert.Contains("pipe_fruit sprite=fruit_LAND_BAI_CAI\n    waterView", shownAll);
		Assert.Contains("  land3\n    acceleratedWaterParentObj\n    unPlantLand sprite=seed_BAI_CAI", shownAll);
		Assert.Contains("order_item at (-170, 20)\n      spriteCompent sprite=seed_BAI_CAI", shownAll);
	}

	[Fact]
	public void hostFailuresReachEachListener()
	{
		begin(host);
		Activity.current.answers.Remove("getHomeInfo");
		Activity.current.answers.Remove("getCloudSpeed");
		Activity.current.answers.Remove("getWareHouseData 2");
		Activity.current.answers.Remove("getOrderData");
		// Each removed key makes Call answer false with a "host has no answer for" message, which
		// every listener is expected to log or handle.
		string output = run("dialog showCloudSpeedDialog", "Form_land onClickCloudSpeed", "wait 0.1", "HomeWare setContentList 2", "Order getOrderData", "wait 0.1", "show");
		Assert.Matches("Farm Errorhost has no answer for getCloudSpeed\n(.*\n)*onInitFarmResult9", output);
		Assert.False(shown("cloud_speed"));
		Assert.Contains("moneyNumTv \"0元\"\n  coinNumTv \"0\"\n  subClockNumTv \"0\"", output);
		Assert.Contains("tabhost has no answer for getWareHouseData 2", output);
		Assert.Contains("orderLevelTv \"完成2级订单\"", output);
		Activity.current.answers.Remove("getListLand");
		// Splitting on the marker gives two parts exactly when "Farm Error" appears once.
		Assert.Equal(2, run("Form_land getLandList", "wait 1").Split("Farm Error").Length);
	}

	[Fact]
	public void withoutHostTheScriptsShowTheirSampleData()
	{
		begin(null);
		// Without a host the scripts are expected to fill lands, warehouse and orders from their
		// own sample data.
		string shownAll = run("wait 1", "show", "Order onClickOrderDialog");
		Assert.Contains("land1\n    acceleratedWaterParentObj\n    yellowLand\n    pipe_fruit sprite=fruit_LAND_BAI_CAI\n    waterView\n    fruit_timeTv \"00:18:29\"", shownAll);
		Assert.Contains("unLock_nameTv \"解锁番茄\"\n        unLock_priceTv \"50\"", shownAll);
		Assert.Contains("wareItem sprite=fruit_LAND_BAI_CAI at (-220, 190)\n      wareNumTv \"1\"", shownAll);
		Assert.Contains("wareItem sprite=fruit_LAND_CAO_MEI at (-220, -160)\n      wareNumTv \"33\"", shownAll);
		Assert.Contains("orderLevelTv \"完成0级订单\"\n  getMoneyBtnTv \"获得5元\"", shownAll);
		Assert.True(shown("order_fail"));
	}
}
