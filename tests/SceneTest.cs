using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new scene with a HUDCamera, a desktop 800x480 screen, no input and no prefs.
/// At that size, world point (0, 0) is screen point (400, 240), and one world unit is 48 pixels.
/// </summary>
public abstract class SceneTest {

	protected SceneTest() {
		Application.LoadLevel("Test");
		Application.platform = RuntimePlatform.LinuxPlayer;
		Screen.width = 800;
		Screen.height = 480;
		PlayerPrefs.DeleteAll();
	}

	protected static GameObject MakeCamera() {
		GameObject camera = new GameObject("Camera");
		camera.tag = "HUDCamera";
		camera.AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
		return camera;
	}

	protected static Buttons MakeButton(float x, float y) {
		GameObject go = new GameObject("Button");
		go.transform.position = new Vector3(x, y, 0f);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider>();
		return go.AddComponent<Buttons>();
	}

	protected static void Frames(int count) {
		for (int i = 0; i < count; i++)
			Application.RunFrame(0.1f);
	}

	protected static void Mouse(float x, float y, bool down, bool held, bool up) {
		Input.mousePosition = new Vector3(x, y, 0f);
		Input.mouseButtonDown = down;
		Input.mouseButton = held;
		Input.mouseButtonUp = up;
		Frames(1);
		Input.mouseButtonDown = Input.mouseButton = Input.mouseButtonUp = false;
	}

	protected static void Touch(float x, float y, TouchPhase phase) {
		Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase } };
		Frames(1);
		Input.touches = new Touch[0];
	}
}
