using UnityEngine;

/// <summary>
/// Scales a size in pixels made for the default 800x480 screen to the current screen.
/// </summary>
public class Utils1 {

	public static float getX(float x) {
		return x * Screen.width / 800f;
	}

	public static float getY(float y) {
		return y * Screen.height / 480f;
	}
}
