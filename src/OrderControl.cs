/*
 * Asks the Android host activity for order data, passing itself wrapped in
 * GameListenerHelper.ICallBackListener, and renders the reply. The reply sets the level and cash
 * labels, up to four order items in a grid, and the same items in a dialog list. When a host call
 * throws, getOrderData feeds in built-in sample data and getReceiveOrder reports a null result, so
 * the UI still updates. The stored status decides whether a click opens the success dialog or the
 * fail dialog. After an order is claimed, the data is requested again and the success dialog is
 * closed.
 */
using LitJson;
using System;
using UnityEngine;
using UnityEngine.UI;

public class OrderControl : MonoBehaviour, GameListenerHelper.IOrderListener
{
    public Text orderLevelTv;
    public Text getMoneyBtnTv;

    public GameObject orderGrid;
    public GameObject order_item;

    public GameObject order_List_GridDialog;
    public GameObject order_List_itemDialog;

    /// <summary>
    /// Local positions for the first four grid items, indexed by list position. There are only four
    /// entries, which is why both loops stop after index 3.
    /// </summary>
    private float[] orderItemX = { -170, -55, 60, 170 };
    private float[] orderItemY = { 20, 20, 20, 20 };

    /// <summary>
    /// Vertical positions of the up to four dialog rows; rows stack down from 150 in steps of 100.
    /// </summary>
    private float[] orderListItemY = { 150, 50, -50, -150 };

    /// <summary>
    /// A value of 1 opens the success dialog on click and any other value opens the fail dialog. It
    /// stays 1 until the first result overwrites it from order.status.
    /// </summary>
    int orderStatus = 1;

    private AndroidJavaObject mainActivity;

    void Awake()
    {
        // Every host call in this class goes through mainActivity, so it is fetched here in Awake,
        // before Start requests data.
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

       
    }

    void Start()
    {
        getOrderData();
    }

    public void onClickOrderDialog()
    {
        try
        {
            if (orderStatus == 1)
            {
                // The dialog is looked up by name on every click; a missing object or component
                // throws, and the exception is caught and logged.
                GameObject.Find("dialog").GetComponent<DialogControl>().showOrderSuccess();
            }
            else
            {
                GameObject.Find("dialog").GetComponent<DialogControl>().showOrderFailDialog();
            }
        }
        catch (Exception e) { 
            Debug.Log("onClickOrderDialog Error"+e.Message);
        }
    }


    public void getOrderData()
    {
        try
        {
            // Nothing is returned here; the data comes back through the listener that wraps this
            // object.
            mainActivity.Call("getOrderData", new GameListenerHelper.ICallBackListener(this));
        }
        catch (Exception e)
        {
            Debug.Log("getOrderData ERROR"+e.Message);
            // If the host call fails, fixed sample data is shown instead. It has no status field,
            // so orderStatus becomes 0 and a click opens the fail dialog.
            LandListEntity fakeJson = JsonUtility.FromJson<LandListEntity>("{\"orderLevel\":0,\"farmOrderDataList\":[ {\"id\":1,\"ownNum\":1,\"targetNum\":3,\"imgUrl\":null},{\"id\":2,\"ownNum\":2,\"targetNum\":1,\"imgUrl\":null},{\"id\":3,\"ownNum\":0,\"targetNum\":1,\"imgUrl\":null},{\"id\":4,\"ownNum\":3,\"targetNum\":1,\"imgUrl\":null}],\"awardCash\":5}");
            onGetOrderListResult(fakeJson);
        }
    }

    public void getReceiveOrder()
    {
        try
        {
            // If this call fails, onOrderReceiveResult(null) still runs, so the list is reloaded
            // and the success dialog is closed.
            mainActivity.Call("getOrderReceive", new GameListenerHelper.ICallBackListener(this));
        }
        catch (Exception e)
        {
            Debug.Log("getOrderReceive ERROR" + e.Message);
            onOrderReceiveResult(null);
        }
    }


    public void onGetOrderListResult(LandListEntity order)
    {
        orderStatus = order.status;
       orderLevelTv.text =  "完成" + order.orderLevel + "级订单";
        getMoneyBtnTv.text = "获得" + order.awardCash + "元";

        Debug.Log("订单 数据"+ (order.farmOrderDataList != null ? order.farmOrderDataList.Length : 0));

        // The child count is read once before the loop. Destroy is deferred to the end of the
        // frame, so GetChild(i) still reaches every old child while the loop runs.
        int number = orderGrid.transform.childCount;
        for (int i = 0; i < number; i++)
        {
            Destroy(orderGrid.transform.GetChild(i).gameObject);
        }

        if (order.farmOrderDataList != null)
        {
            for (int i = 0; i < order.farmOrderDataList.Length; i++)
            {
                // Only four positions exist, so a list of six shows items 0 to 3 and drops items 4
                // and 5.
                if (i > 3) break;
                GameObject item = GameObject.Instantiate(order_item, new Vector2(0, 0), Quaternion.identity);
                // Assigning parent this way keeps the world position, so the next line sets the
                // local position inside the grid.
                item.transform.parent = orderGrid.transform;
                item.transform.localPosition = new Vector2(orderItemX[i], orderItemY[i]);
                // The id picks the sprite, while ownNum and targetNum pick the colours and the
                // progress bar.
                item.GetComponent<Order_item>().setSeedType(order.farmOrderDataList[i].id);
                item.GetComponent<Order_item>().setOrderNum(order.farmOrderDataList[i].ownNum, order.farmOrderDataList[i].targetNum);
           }
        }

        // The dialog list is rebuilt from the same data, so the two views show the same items.
        setOrderListDialog(order);
    }

    private void setOrderListDialog(LandListEntity order)
    {
        int number = order_List_GridDialog.transform.childCount;
        for (int i = 0; i < number; i++)
        {
            Destroy(order_List_GridDialog.transform.GetChild(i).gameObject);
        }

        if (order.farmOrderDataList != null)
        {
            for (int i = 0; i < order.farmOrderDataList.Length; i++)
            {
                if (i > 3) break;
                GameObject item = GameObject.Instantiate(order_List_itemDialog, new Vector2(0, 0), Quaternion.identity);
                item.transform.parent = order_List_GridDialog.transform;
                item.transform.localPosition = new Vector2(0, orderListItemY[i]);
                item.GetComponent<Order_item>().setSeedType(order.farmOrderDataList[i].id);
                item.GetComponent<Order_item>().setOrderDialogListNum(order.farmOrderDataList[i].ownNum, order.farmOrderDataList[i].targetNum, "茄子");
            }
        }
    }

    public void onError(string message)
    {
        
    }

    public void onOrderReceiveResult(StatusEntity order)
    {
        // Reloads the orders first and then closes the success dialog. This also happens on the
        // null result that getReceiveOrder passes when the host call fails.
        getOrderData();
        GameObject.Find("dialog").GetComponent<DialogControl>().closeOrderSuccess();

        if (order != null)
        {
            Debug.Log("领取订单成功"+ order.awardCash);
        }
    }
}
