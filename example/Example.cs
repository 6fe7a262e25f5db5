// Plays Unity's part for the car selection screen: builds its objects as the scene would, runs the
// frames and feeds mouse (or, with "touch", touch) input from lines "click X Y [X2 Y2]".
using System;
using System.Collections.Generic;
using UnityEngine;

public class Example {

	/// <summary>
	/// Every button made by Button, in creation order, so that after the first frame Main can print
	/// where each one lands on the screen.
	/// </summary>
	static readonly List<Buttons> buttons = new List<Buttons>();
	static CarSelectionScript screen;

	public static void Main(string[] args) {
		// at is the index of the first size argument. A leading "touch" moves it to 1 and switches
		// the platform to Android, so "touch 1920 1080" and "1920 1080" set the same screen.
		int at = args.Length > 0 && args[0] == "touch" ? 1 : 0;
		if (at == 1)
			Application.platform = RuntimePlatform.Android;
		// Width and height are read only as a pair. A lone number, or none, leaves the stub's
		// 800x480, and a size that is not a number makes int.Parse throw.
		if (args.Length >= at + 2) {
			Screen.width = int.Parse(args[at]);
			Screen.height = int.Parse(args[at + 1]);
		}

		GameObject camera = new GameObject("HUDCamera");
		camera.tag = "HUDCamera";
		camera.AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
		screen = new GameObject("CarSelection").AddComponent<CarSelectionScript>();
		// Only the first view starts active. Print reports the first active view as the current
		// car.
		screen.CarSelectionCamra = new[] { Make("Car", true), Make("LionBlack", false), Make("Carotourus", false) };
		screen.Loading_image = Make("Loading_image", false);
		screen.Dailouge = Make("Dailouge", false);
		screen.Dialouge2 = Make("Dialouge2", false);
		screen.MainCanves = Make("MainCanves", true);
		screen.Btn1 = Make("Btn1", true);
		Button("Back", -6f, 3f, screen.backebtn);
		Button("FreeMode", -2f, 3f, screen.Goes_Free_Mode);
		Button("Career", 2f, 3f, screen.Goes_Career_Mode);
		Button("Cancel", 6f, 3f, screen.Cancel_Btn);
		Button("Previous", -6f, -3f, screen.ReversSwitchCar);
		Button("Select", 0f, -3f, screen.Next_Car_Selection);
		Button("Next", 6f, -3f, screen.SwitchCar);
		screen.LockDialogues_Btn = Button("LockDialogues_Btn", 0f, 0f, screen.LockDialogue_Btn);
		screen.LockDialogues_Btn.SetActive(false);

		// This first frame runs Start on every MonoBehaviour before any input arrives, so the
		// printed button positions and the opening Print show the screen after its setup.
		Application.RunFrame(0.05f);
		foreach (Buttons b in buttons) {
			// With the camera at the origin and a 480-pixel-high screen, one world unit is 48
			// pixels. So Back at (-6, 3) prints at 400 - 288 = 112 and 240 + 144 = 384.
			Vector3 p = camera.GetComponent<Camera>().WorldToScreenPoint(b.transform.position);
			Console.WriteLine("{0} at {1:0} {2:0}", b.gameObject.name, p.x, p.y);
		}
		Print();

		string line;
		// Loading a level clears the scene, so the loop stops at the first load as well as at the
		// end of input.
		while (Application.loadedLevelName == null && (line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float[] p = new float[w.Length];
			// A line is a click only with two or four numbers after "click". "click 112 384"
			// presses and releases in place, while "click 400 240 112 96" presses at the first
			// point and releases at the second.
			bool read = (w.Length == 3 || w.Length == 5) && w[0] == "click";
			for (int i = 1; read && i < w.Length; i++)
				read = float.TryParse(w[i], out p[i]);
			if (read) {
				Vector2 up = w.Length == 5 ? new Vector2(p[3], p[4]) : new Vector2(p[1], p[2]);
				// Each Press is one frame that carries the same point as both a touch and the
				// mouse, so one line serves either platform: press, move to the release point
				// while held, then release.
				Press(new Vector2(p[1], p[2]), TouchPhase.Began, true, true, false);
				Press(up, TouchPhase.Moved, false, true, false);
				Press(up, TouchPhase.Ended, false, false, true);
				// Up to twelve 0.05-second frames (0.6 seconds) let delayed effects settle before
				// printing. The loop stops early if a level loads.
				for (int i = 0; i < 12 && Application.loadedLevelName == null; i++)
					Application.RunFrame(0.05f);
				Print();
			} else {
				Console.WriteLine("usage: click X Y | click X Y X2 Y2");
			}
		}
	}

	static GameObject Make(string name, bool active) {
		GameObject go = new GameObject(name);
		go.SetActive(active);
		return go;
	}

	// A sprite button whose click calls the screen's handler, as the scene's event wiring does.
	static GameObject Button(string name, float x, float y, Action onClick) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0f);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite();
		go.AddComponent<BoxCollider>();
		Buttons button = go.AddComponent<Buttons>();
		// The handler's GameObject argument is dropped, so each button calls just its own screen
		// method.
		button.TouchDown_Click_Event += g => onClick();
		buttons.Add(button);
		return go;
	}

	// One frame of input: a touch in the given phase, or the mouse button's down, held and up states.
	static void Press(Vector2 point, TouchPhase phase, bool down, bool held, bool up) {
		Input.touches = new[] { new Touch { position = point, phase = phase } };
		Input.mousePosition = point;
		Input.mouseButtonDown = down;
		Input.mouseButton = held;
		Input.mouseButtonUp = up;
		Application.RunFrame(0.05f);
		// Input is cleared after the frame, so a later RunFrame sees no press or touch left over.
		Input.touches = new Touch[0];
		Input.mouseButtonDown = Input.mouseButton = Input.mouseButtonUp = false;
	}

	static void Print() {
		string shown = "";
		// Only activeSelf is read, so an object counts as shown from its own flag alone.
		foreach (GameObject go in new[] { screen.Loading_image, screen.MainCanves, screen.Btn1, screen.Dailouge, screen.Dialouge2, screen.LockDialogues_Btn })
			if (go.activeSelf)
				shown += " " + go.name;
		// loadedLevelName stays null until a LoadLevel call, and is printed as "none".
		Console.WriteLine("car: {0}; shown:{1}; level: {2}", Array.Find(screen.CarSelectionCamra, v => v.activeSelf).name, shown, Application.loadedLevelName ?? "none");
	}
}
