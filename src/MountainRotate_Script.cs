using UnityEngine;

/// <summary>
/// Turns the mountains about the vertical axis while a round runs; each camera view sets the speed.
/// </summary>
public class MountainRotate_Script : MonoBehaviour
{
	public static float mount_speed;

	void Update() {
		transform.Rotate(0, mount_speed, 0);
	}
}
