// Stand-in for iTween, the tween plug-in: the hunter turns it on and off, and as its paths live in the scenes,
// it moves nothing.
using UnityEngine;

public class iTween : MonoBehaviour {
}
