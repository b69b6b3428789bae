/*
 * Fills the warehouse grid for the selected tab. setContentList asks the host for items of one
 * type, and onHomeWareListResult replaces the grid's children with one WareItem per entry. The tab
 * type is kept in clickType between request and reply, and it decides whether items show as fruit,
 * seed or accelerator.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class HomeWareControl : MonoBehaviour, GameListenerHelper.IHomeWareListener
{
	public GameObject wareGrid;
	public GameObject wareGrid1;
	public GameObject wareGrid2;
	public GameObject wareItem;
	/// <summary>
	/// Fixed slots in rows of four, four and one, so at most nine items fit. Entry 5 goes to (-70,
	/// 20), and a tenth entry would index past the arrays.
	/// </summary>
	private float[] wareItemX = new float[] { -220, -70, 70, 220, -220, -70, 70, 220, -220 };
	private float[] wareItemY = new float[] { 190, 190, 190, 190, 20, 20, 20, 20, -160 };
	private int clickType;
	private AndroidJavaObject mainActivity;
	void Awake()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}

	void Start()
	{
		setContentList(1);
	}

	public void setContentList(int type)
	{
		// Only a tab whose Toggle is on loads; a toggle switching off does nothing here.
		if (GetComponent<Toggle>().isOn)
		{
			wareGrid.SetActive(true);
			wareGrid1.SetActive(false);
			wareGrid2.SetActive(false);
			clickType = type;
			Debug.Log("tab" + type);
			try
			{
				mainActivity.Call("getWareHouseData", new GameListenerHelper.ICallBackListener(this), type);
			}
			catch (System.Exception e)
			{
				Debug.Log("getWareHouseData ERROR" + e.Message);
				// If the Java call throws, a fixed nine-entry list is used instead, so the grid
				// still fills.
				LandListEntity fakeJson = JsonMapper.ToObject<LandListEntity>(new JsonReader("{\"landList\":[{\"id\":1,\"ownNum\":1},{\"id\":2,\"ownNum\":33},{\"id\":3,\"ownNum\":33},{\"id\":4,\"ownNum\":33},{\"id\":5,\"ownNum\":33},{\"id\":6,\"ownNum\":33},{\"id\":7,\"ownNum\":33},{\"id\":8,\"ownNum\":33},{\"id\":9,\"ownNum\":33}]}"));

				onHomeWareListResult(fakeJson.landList);
			}
		}
	}
	public void onHomeWareListResult(LandEntity[] landList)
	{
		Debug.Log("onHomeWareListResult" + (landList != null ? landList.Length : 0));
		// Destroy takes effect at the end of the frame, so the child count read here stays valid
		// while the loop removes children by index.
		int childWareNum = wareGrid.transform.childCount;
		for (int i = 0; i < childWareNum; i++)
		{
			Destroy(wareGrid.transform.GetChild(i).gameObject);
		}
		if (landList != null)
		{
			for (int i = 0; i < landList.Length; i++)
			{
				GameObject obj = Instantiate(wareItem, new Vector2(0, 0), Quaternion.identity);
				obj.transform.parent = wareGrid.transform;
				obj.transform.localPosition = new Vector2(wareItemX[i], wareItemY[i]);
				// clickType 1 shows fruit, 2 seeds and 3 accelerators. Any other value leaves the
				// item's picture unset but still sets its count.
				switch (clickType)
				{
					case 1:
						obj.GetComponent<WareItem>().setFruitType(landList[i].id);
						break;
					case 2:
						obj.GetComponent<WareItem>().setSeedType(landList[i].id);
						break;
					case 3:
						obj.GetComponent<WareItem>().setJsjType(landList[i].id);
						break;
				}
				obj.GetComponent<WareItem>().setWareNum(landList[i].ownNum);
			}
		}
	}

	public void onError(string message)
	{
		Debug.Log("tab" + message);
	}
}
