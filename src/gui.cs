using UnityEngine;

public class gui
{
	/// <summary>
	/// Whether the single touch lies in the rect, in the 1024x768 space that OnGUI draws in. Touch y
	/// counts up from the bottom of the screen, so it is flipped first.
	/// </summary>
	public static bool Contains_POS(Rect rect) {
		if (Input.touchCount != 1) {
			return false;
		}
		Vector2 position = Input.touches[0].position;
		return rect.Contains(new Vector2(position.x * 1024f / Screen.width, (Screen.height - position.y) * 768f / Screen.height));
	}
}
