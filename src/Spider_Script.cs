using UnityEngine;

/// <summary>
/// The player's creature: taps flap it, a collision ends the round and each pipe gap passed
/// scores. The static latches are read and cleared by GameManager.
/// </summary>
public class Spider_Script : MonoBehaviour
{
	public static bool spider_hit, tap, tap_once, collision_once, camera_move_once, call_generate_once;

	public float flap_velocity = 4f;

	void Update() {
		if (spider_hit) {
			// The camera stays where the crash happened while the creature falls.
			if (camera_move_once == false) {
				GameManager.camera.transform.parent = null;
				camera_move_once = true;
			}
			return;
		}
		if (Input.GetMouseButtonDown(0)) {
			// The first tap of a round lets the creature fall and starts the mountains.
			if (tap == false) {
				tap = true;
				tap_once = true;
				gameObject.rigidbody.isKinematic = false;
				gameObject.rigidbody.useGravity = true;
				GameObject.Find("Maountain_01").GetComponent<MountainRotate_Script>().enabled = true;
			}
			gameObject.rigidbody.velocity = new Vector3(0, flap_velocity, 0);
			GameManager.floor.audio.Play();
		}
	}

	/// <summary>
	/// A pipe or the floor.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		if (collision_once == false) {
			collision_once = true;
			spider_hit = true;
		}
	}

	/// <summary>
	/// The gap between two pipes.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (spider_hit == false) {
			GameManager.score++;
		}
	}
}
