// Stand-in for NGUI, the UI plug-in: a button's click listener, a text label and a filled sprite. Nothing is drawn;
// the host's click calls the listener of an active button.
using UnityEngine;

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	// Attaches the listener to the object, or returns the one it has.
	public static UIEventListener Get(GameObject go) {
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISprite : MonoBehaviour {
	public float fillAmount;
}
