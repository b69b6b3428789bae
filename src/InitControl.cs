using UnityEngine;
using UnityEngine.SceneManagement;

public class InitControl : MonoBehaviour
{
	void Start()
	{
	}
	// Update is called once per frame
	void Update() { }
}
