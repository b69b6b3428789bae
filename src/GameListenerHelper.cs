/*
 * Bridges Java callbacks to C# listeners. ICallBackListener is an AndroidJavaProxy for the Java
 * interface named in callbackInterface, and each Java callback arrives as a call to the method of
 * the same name with a success flag and a string. On success the string is parsed as JSON into an
 * entity and passed to the matching listener method; on failure the string itself goes to that
 * listener's onError. Each proxy is built around exactly one of the four listener kinds, so it can
 * serve only callbacks meant for that kind.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class GameListenerHelper
{
    /// <summary>
    /// Must name the Java interface that the host calls into, since the proxy presents itself to
    /// Java under this name.
    /// </summary>
    private static string callbackInterface = "com.ym.game.IUnitySendMessageCallback";

    public interface IFarmListener
    {
        void onInitFarmResult(LandEntity[] landList);

        void onSpeedUpSuccess(StatusEntity status);

        void onUnLockLandSuccess(StatusEntity status);

        void onUseAcceleratorSuccess(StatusEntity status);

        void onBuySeedResult(StatusEntity status);

        void onVideoSeedResult(StatusEntity status);

        void onVideoAcceleratorsResult(StatusEntity status);

        void onError(string message);
    }

    public interface IHomeListener
    {
        void onCoinNumResult(int coinNum , int moneyNum,int subClockNum,int cloudNum);

        void onCloudSecondResult(int cloudSecondNum);

        void onError(string message);
    }

    public interface IHomeWareListener
    {
        void onHomeWareListResult(LandEntity[] landList);

        void onError(string message);
    }

    public interface IOrderListener
    {
        void onGetOrderListResult(LandListEntity order);

        void onOrderReceiveResult(StatusEntity order);

        void onError(string message);
    }

    /// <summary>
    /// Only the field matching the constructor used is set and the other three stay null, so a
    /// callback meant for another listener kind would throw a NullReferenceException.
    /// </summary>
    public class ICallBackListener : AndroidJavaProxy
    {
        private readonly IHomeListener titleListener;

        private readonly IFarmListener farmListener;

        private readonly IHomeWareListener wareListener;

        private readonly IOrderListener orderListener;

        public ICallBackListener(IHomeListener listener) : base(callbackInterface)
        {
            this.titleListener = listener;
        }

        public ICallBackListener(IFarmListener listener) : base(callbackInterface)
        {
            this.farmListener = listener;
        }

        public ICallBackListener(IHomeWareListener listener) : base(callbackInterface)
        {
            this.wareListener = listener;
        }

        public ICallBackListener(IOrderListener listener) : base(callbackInterface)
        {
            this.orderListener = listener;
        }

        /// <summary>
        /// These private methods are reached by AndroidJavaProxy dispatching on the Java method
        /// name and parameters, so renaming one or changing its parameters cuts it off from Java.
        /// </summary>
        void onHomeSuccess(bool isSuccess ,string result)
        { 
            if (isSuccess)
			{
				// This reply is parsed with JsonUtility, the others with LitJson's JsonMapper.
				// cents goes to the moneyNum parameter, and coin totals are delivered before the
				// cloud countdown.
				HomeInfoEntity coinObj = JsonUtility.FromJson<HomeInfoEntity>(result);
				titleListener.onCoinNumResult(coinObj.coins, coinObj.cents,coinObj.subClockNum, coinObj.cloudNum);
				titleListener.onCloudSecondResult(coinObj.cloudSecond);
			}
			else
			{
				titleListener.onError(result);
			}
        }
		void onCloudSpeedSuccess(bool isSuccess, string result)
		{
			if (isSuccess)
			{
				StatusEntity bean = JsonUtility.FromJson<StatusEntity>(result);
				farmListener.onSpeedUpSuccess(bean);
			}
			else
			{
				farmListener.onError(result);
			}
		}

		void onFarmLandListSuccess(bool isSuccess, string result)
		{
			if (isSuccess)
			{
				// LitJson maps JSON keys onto the public fields of LandListEntity, so landList
				// stays null when the key is absent; onInitFarmResult accepts null.
				LandListEntity bean = JsonMapper.ToObject<LandListEntity>(new JsonReader(result));
				farmListener.onInitFarmResult(bean.landList); 
			}
			else
			{
				farmListener.onError(result);
			}
		}

		void onLandUnLockSuccess(bool isSuccess, string result)
		{
			if (isSuccess)
			{
				StatusEntity bean = JsonMapper.ToObject<StatusEntity>(new JsonReader(result));
				farmListener.onUnLockLandSuccess(bean);
			}
			else
			{
				farmListener.onError(result);
			}
		}

		void onUseAcceleratorsSuccess(bool isSuccess, string result)
		{
			if (isSuccess)
			{
				StatusEntity bean = JsonMapper.ToObject<StatusEntity>(new JsonReader(result));
				farmListener.onUseAcceleratorSuccess(bean);
			}
			else
			{
				farmListener.onError(result);
			}
		}

		void onBuySeedSuccess(bool isSuccess, string result)
		{
			if (isSuccess)
			{
				StatusEntity bean = JsonMapper.ToObject<StatusEntity>(new JsonReader(result));
				farmListener.onBuySeedResult(bean);
			}
			else
			{
				farmListener.onError(result);
			}
		}
		void onHomeWareListSuccess(bool isSuccess, string result)
		{
			if (isSuccess)
			{
				LandListEntity bean = JsonMapper.ToObject<LandListEntity>(new JsonReader(result));
				wareListener.onHomeWareListResult(bean.landList);
			}
			else
			{
				wareListener.onError(result);
			}
		}

		void onOrderListSuccess(bool isSuccess, string result)
		{
			if (isSuccess)
			{
                // Orders reuse LandListEntity as their container type.
                LandListEntity order = JsonMapper.ToObject<LandListEntity>(new JsonReader(result));
				orderListener.onGetOrderListResult(order);
			}
			else
			{
				orderListener.onError(result);
			}
		}

		void onOrderReceiveSuccess(bool isSuccess, string result)
		{
			if (isSuccess)
			{
				StatusEntity status = JsonMapper.ToObject<StatusEntity>(new JsonReader(result));
				orderListener.onOrderReceiveResult(status);
			}
			else
			{
				orderListener.onError(result);
			}
		}
		void onIncrVideoSeedSuccess(bool isSuccess, string result)
		{
			if (isSuccess)
			{
				// Seed and accelerator video rewards both arrive as StatusEntity, and the listener
				// uses its id to pick the picture shown.
				StatusEntity bean = JsonMapper.ToObject<StatusEntity>(new JsonReader(result));
				farmListener.onVideoSeedResult(bean);
			}
			else
			{
				farmListener.onError(result);
			}
		}

		void onIncrVideoAcceleratorsSuccess(bool isSuccess, string result)
		{
			if (isSuccess)
			{
				StatusEntity bean = JsonMapper.ToObject<StatusEntity>(new JsonReader(result));
				farmListener.onVideoAcceleratorsResult(bean);
			}
			else
			{
				farmListener.onError(result);
			}
		}

    }
}
