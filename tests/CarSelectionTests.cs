/*
 * Tests CarSelectionScript by calling its button handlers directly and reading its objects,
 * PlayerPrefs and the loaded level. The constructor wires the screen to three car views, with only
 * the first active (the view the asserts treat as index 0). It also adds dialogue, canvas and
 * button objects, hiding the loading image and both dialogues. Most tests run one frame first so
 * the screen's Start has read PlayerPrefs, then step to a car with SwitchCar through GoTo. A load
 * shows as Application.loadedLevelName changing from the "Test" level set by SceneTest.
 */
using UnityEngine;
using Xunit;

public class CarSelectionTests : SceneTest {

	readonly CarSelectionScript screen;
	readonly GameObject[] views;

	public CarSelectionTests() {
		screen = new GameObject("CarSelection").AddComponent<CarSelectionScript>();
		views = screen.CarSelectionCamra = new[] { new GameObject("Car"), new GameObject("LionBlack"), new GameObject("Carotourus") };
		views[1].SetActive(false);
		views[2].SetActive(false);
		screen.Loading_image = new GameObject("Loading_image");
		screen.Dailouge = new GameObject("Dailouge");
		screen.Dialouge2 = new GameObject("Dialouge2");
		screen.MainCanves = new GameObject("MainCanves");
		screen.Btn1 = new GameObject("Btn1");
		screen.LockDialogues_Btn = new GameObject("LockDialogues_Btn");
		screen.Loading_image.SetActive(false);
		screen.Dailouge.SetActive(false);
		screen.Dialouge2.SetActive(false);
	}

	/// <summary>
	/// Exactly the view at index must be active, so a switch that leaves two views on fails.
	/// </summary>
	void AssertView(int index) {
		for (int i = 0; i < views.Length; i++)
			Assert.Equal(i == index, views[i].activeSelf);
	}

	void GoTo(int index) {
		// One frame first, so Start runs before the steps.
		Frames(1);
		for (int i = 0; i < index; i++)
			screen.SwitchCar();
	}

	[Theory]
	[InlineData(2, false)]
	[InlineData(3, true)]
	[InlineData(4, true)]
	public void StartUnlocksLionBlackFromProgressThree(int progress, bool unlocked) {
		PlayerPrefs.SetInt("unlocking_no_pref", progress);
		Frames(1);
		Assert.Equal(unlocked ? "unlocked" : "", PlayerPrefs.GetString("lion_black"));
		Assert.Equal(!unlocked, screen.Btn1.activeSelf);
	}

	[Fact]
	public void NextButtonStepsTheViewsAndWrapsPastTheLast() {
		MakeCamera();
		Buttons next = MakeButton(0f, 0f);
		next.TouchDown_Click_Event += g => screen.SwitchCar();
		Frames(1);
		screen.Dailouge.SetActive(true);
		screen.Dialouge2.SetActive(true);
		// This click goes through Buttons: a press and release at (400, 240) hit the button at the
		// world origin, stepping to view 1 and closing both dialogues.
		Mouse(400f, 240f, true, true, false);
		Mouse(400f, 240f, false, false, true);
		AssertView(1);
		Assert.False(screen.Dailouge.activeSelf);
		Assert.False(screen.Dialouge2.activeSelf);
		// From view 1, two more steps reach view 2 and then wrap to view 0.
		screen.SwitchCar();
		screen.SwitchCar();
		AssertView(0);
	}

	[Fact]
	public void ReverseStepsBackAndStopsAtTheFirst() {
		GoTo(2);
		screen.ReversSwitchCar();
		AssertView(1);
		// At view 0, a further step back stays at 0 rather than wrapping.
		screen.ReversSwitchCar();
		screen.ReversSwitchCar();
		AssertView(0);
	}

	[Fact]
	public void LockButtonShowsOnLockedLionBlackOnly() {
		GoTo(1);
		Assert.True(screen.LockDialogues_Btn.activeSelf);
		PlayerPrefs.SetString("lion_black", "unlocked");
		screen.Lock_Btn_State();
		Assert.False(screen.LockDialogues_Btn.activeSelf);
		PlayerPrefs.SetString("lion_black", "");
		screen.SwitchCar();
		Assert.False(screen.LockDialogues_Btn.activeSelf);
	}

	[Fact]
	public void SelectingTheFirstCarLoadsTheLevelAfterTheDelay() {
		Frames(1);
		screen.Next_Car_Selection();
		// Selecting the first car writes 0 as SelectedCArs and "0" as SelectedLion, and swaps the
		// main canvas for the loading image.
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedCArs"));
		Assert.Equal("0", PlayerPrefs.GetString("SelectedLion"));
		Assert.True(screen.Loading_image.activeSelf);
		Assert.False(screen.MainCanves.activeSelf);
		// The load waits: after three 0.1-second frames the level is still "Test", and after two
		// more it is "Levels 1".
		Frames(3);
		Assert.Equal("Test", Application.loadedLevelName);
		Frames(2);
		Assert.Equal("Levels 1", Application.loadedLevelName);
	}

	[Fact]
	public void SelectingLionBlackNeedsItsUnlock() {
		GoTo(1);
		screen.Next_Car_Selection();
		Assert.True(screen.Dailouge.activeSelf);
		// While locked, LionBlack opens Dailouge and records its index in SelectedLion. It leaves
		// SelectedCArs unset, and no level loads.
		Assert.Equal("", PlayerPrefs.GetString("SelectedCArs"));
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedLion"));
		Frames(5);
		Assert.Equal("Test", Application.loadedLevelName);

		PlayerPrefs.SetString("lion_black", "unlocked");
		screen.Next_Car_Selection();
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedCArs"));
		Frames(5);
		Assert.Equal("Levels 1", Application.loadedLevelName);
	}

	[Fact]
	public void ModeAndBackButtonsLoadTheirScenes() {
		// The stub's LoadLevel acts at once, so each handler's scene is checked right after its
		// call. The loading image shows for free mode.
		screen.Goes_Free_Mode();
		Assert.Equal("FreeMode", Application.loadedLevelName);
		Assert.True(screen.Loading_image.activeSelf);
		screen.Goes_Career_Mode();
		Assert.Equal("SceneChooseScreen", Application.loadedLevelName);
		screen.backebtn();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(1, "Comp_Lock", "Comp_Azad")]
	[InlineData(2, "Carotourus_Lock", "carotourus_azad")]
	public void LockDialogueOpensUnlessTheCarIsBought(int index, string key, string bought) {
		GameObject dialogue = index == 1 ? screen.Dailouge : screen.Dialouge2;
		GoTo(index);
		PlayerPrefs.SetString(key, bought);
		screen.LockDialogue_Btn();
		Assert.False(dialogue.activeSelf);
		PlayerPrefs.SetString(key, "");
		screen.LockDialogue_Btn();
		Assert.True(dialogue.activeSelf);
		Assert.False((index == 1 ? screen.Dialouge2 : screen.Dailouge).activeSelf);
	}

	[Fact]
	public void CancelSetsBothDialoguesActive() {
		// Starting from both dialogues hidden, Cancel_Btn leaves both active.
		screen.Cancel_Btn();
		Assert.True(screen.Dailouge.activeSelf);
		Assert.True(screen.Dialouge2.activeSelf);
	}
}
