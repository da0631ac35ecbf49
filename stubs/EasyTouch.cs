// Stand-in for EasyTouch, the touch joystick plug-in: the host holds the stick at an axis, and each frame the
// joystick moves its target by axis times speed, x along x and y along z.
using UnityEngine;

public class EasyJoystick : MonoBehaviour {
	public Vector2 JoystickAxis;
	public Vector2 speed;
	public Transform target;

	void Update() {
		target.position += new Vector3(JoystickAxis.x * speed.x, 0, JoystickAxis.y * speed.y) * Time.deltaTime;
	}
}

public class EasyButton : MonoBehaviour {
}
