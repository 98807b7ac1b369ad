/*
 * Keeps the first instance across scene loads and destroys the GameObject of every later
 * duplicate.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {
	public static DontDestroy request;
	// Use this for initialization
	void Awake () {
		if (request == null) {
			request = this;
			DontDestroyOnLoad (request);
		} else {
			Destroy (this.gameObject);
		}
	}

}
