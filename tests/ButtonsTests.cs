/*
 * Checks the Buttons component by feeding it mouse or touch frames through SceneTest, then reading
 * its scale, sprite and click event. The constructor builds a HUD camera and a textured button at
 * the world origin, which sits at screen point (400, 240). It records the clicked object in
 * clicked and runs one frame, so Start has run before any test. Five 0.1-second frames follow each
 * press, giving the scale tween time to finish before the asserts.
 */
using System;
using UnityEngine;
using Xunit;

public class ButtonsTests : SceneTest {

	readonly GameObject camera;
	readonly Buttons button;
	readonly SpriteRenderer render;
	GameObject clicked;

	public ButtonsTests() {
		camera = MakeCamera();
		button = MakeButton(0f, 0f);
		render = button.GetComponent<SpriteRenderer>();
		button.hasTexture = true;
		button.texture1 = render.sprite = new Sprite();
		button.texture2 = new Sprite();
		button.TouchDown_Click_Event += g => clicked = g;
		Frames(1);
	}

	void AssertScale(float x, float y) {
		Assert.Equal(x, button.transform.localScale.x, 3);
		Assert.Equal(y, button.transform.localScale.y, 3);
	}

	[Fact]
	public void MouseClickShrinksWhilePressedAndFiresOnReleaseOverTheButton() {
		Mouse(400f, 240f, true, true, false);
		Frames(5);
		// Held down, the button is at half size and shows texture2, and no click has fired yet.
		AssertScale(0.5f, 0.5f);
		Assert.Same(button.texture2, render.sprite);
		Assert.Null(clicked);

		// (410, 250) is ten pixels off the centre. That is inside the 24-pixel half-width of the
		// unit box, so the release still counts as over the button.
		Mouse(410f, 250f, false, false, true);
		Frames(5);
		AssertScale(1f, 1f);
		Assert.Same(button.texture1, render.sprite);
		Assert.Same(button.gameObject, clicked);

		clicked = null;
		MakeButton(-6f, -3f);
		Frames(1);
		Mouse(400f, 240f, true, true, false);
		// Screen (112, 96) is world (-6, -3), where the second button sits. A press on one button
		// released over another fires no click, and the scale returns to 1.
		Mouse(112f, 96f, false, false, true);
		Frames(5);
		AssertScale(1f, 1f);
		Assert.Null(clicked);
	}

	[Fact]
	public void TouchTapOnAndroidShrinksAndFires() {
		Application.platform = RuntimePlatform.Android;
		Touch(400f, 240f, TouchPhase.Began);
		Frames(5);
		AssertScale(0.5f, 0.5f);
		Touch(400f, 240f, TouchPhase.Ended);
		Frames(5);
		AssertScale(1f, 1f);
		Assert.Same(button.gameObject, clicked);
	}

	[Theory]
	[InlineData(true, true, false, 1.0667f, 1f, 5.3333f)]
	[InlineData(true, true, true, 1.0667f, 1.0667f, 5.3333f)]
	[InlineData(false, true, false, 1f, 1f, 5.3333f)]
	[InlineData(true, false, false, 1.0667f, 1f, 5f)]
	public void MultiresolutionAtStartFollowsTheScreenAspect(bool scale, bool position, bool keepAspect, float scaleX, float scaleY, float x) {
		Screen.width = 1920;
		Screen.height = 1080;
		Buttons other = MakeButton(5f, 2f);
		other.MultiresScale = scale;
		other.MultiresPosition = position;
		other.maintainAspectRation = keepAspect;
		Frames(1);
		Assert.Equal(scaleX, other.transform.localScale.x, 3);
		Assert.Equal(scaleY, other.transform.localScale.y, 3);
		Assert.Equal(x, other.transform.localPosition.x, 3);
		Assert.Equal(2f, other.transform.localPosition.y);
	}

	[Fact]
	public void InactiveControlIgnoresPresses() {
		button.SetActive(false);
		Mouse(400f, 240f, true, true, false);
		Mouse(400f, 240f, false, false, true);
		Frames(5);
		Assert.False(button.GetActive());
		AssertScale(1f, 1f);
		Assert.Null(clicked);
	}

	[Fact]
	public void DisabledControlSkipsTheEffectsAndTheClick() {
		button.SetDisable(true);
		Mouse(400f, 240f, true, true, false);
		Frames(5);
		Assert.True(button.isDisabled());
		AssertScale(1f, 1f);
		Assert.Same(button.texture1, render.sprite);
		Mouse(400f, 240f, false, false, true);
		// The touch pair runs on Android with the control still disabled, so neither input path
		// may fire a click.
		Application.platform = RuntimePlatform.Android;
		Touch(400f, 240f, TouchPhase.Began);
		Touch(400f, 240f, TouchPhase.Ended);
		Assert.Null(clicked);
	}

	[Fact]
	public void NormalAndSelectedSwapTheSpriteOnlyWithATexture() {
		button.Selected();
		Assert.Same(button.texture2, render.sprite);
		button.Normal();
		Assert.Same(button.texture1, render.sprite);
		button.hasTexture = false;
		button.Selected();
		Assert.Same(button.texture1, render.sprite);
	}

	[Fact]
	public void WithoutACameraTheHudCameraIsUsedElseStartThrows() {
		Assert.Same(camera.GetComponent<Camera>(), button.cam);
		camera.SetActive(false);
		MakeButton(0f, 0f);
		// With no active HUDCamera, the new button's Start throws on the next frame.
		Assert.Throws<NullReferenceException>(() => Frames(1));
	}
}
