/*
 * Each CreatToast clones the toast prefab under this manager, sets its text and starts its move of
 * moveY.
 */
using UnityEngine;

public class ToastManager : MonoBehaviour
{
	public ToastHandler toast;

	public void CreatToast(string str)
	{
		ToastHandler handler = Instantiate(toast, transform.position, Quaternion.identity);
		handler.transform.parent = transform;
		handler.InitToast(str, delegate { });
		handler.Move(2f, handler.moveY);
	}
}
