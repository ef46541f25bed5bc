/*
 * Checks small HUD components, each built in a fresh scene and driven by Engine frames and
 * simulated seconds: a slider label, a countdown timer, a blinking image, a spinner and items that
 * destroy themselves.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : SceneTest
{
	[Fact]
	public void SliderLabelShowsPercentage()
	{
		var label = Obj("Label");
		Text text = Add<Text>(label);
		// 0.456 is 45.6 percent, which the label is expected to round to 46.
		Add<ShowSliderValue>(label).UpdateLabel(0.456f);
		Assert.Equal("46%", text.text);
	}

	Timer Clock(float seconds)
	{
		var timer = Add<Timer>(Obj("Timer"));
		timer.timerText = Add<Text>(timer.gameObject);
		timer.Level_clockTime = seconds;
		return timer;
	}

	[Fact]
	public void TimerCountsDownAndFiresOnce()
	{
		// 125.7 seconds is 2 minutes 5 seconds, so the display reads 02:05; in both timers the
		// fraction of a second is dropped.
		Timer timer = Clock(2.5f), minutes = Clock(125.7f);
		var over = Count(timer.Time_Over);
		Engine.Frame();
		Assert.Equal("00:02", timer.timerText.text);
		Assert.Equal("02:05", minutes.timerText.text);
		// Three seconds run half a second past zero, yet the display stops at 00:00 and Time_Over
		// fires only once.
		Engine.Run(3);
		Assert.Equal("00:00", timer.timerText.text);
		Assert.Equal(1, over());
	}

	[Fact]
	public void ImageBlinksWhileEnabled()
	{
		var blink = Obj("Blink", active: false);
		Image image = Add<Image>(blink);
		Add<DisableMe>(blink);
		blink.SetActive(true);
		Engine.Run(0.52f);
		Assert.False(image.enabled);
		Engine.Run(1);
		Assert.True(image.enabled);
		Engine.Run(0.06f);
		Assert.False(image.enabled);
		blink.SetActive(false);
		Engine.Run(3);
		Assert.False(image.enabled);
	}

	[Fact]
	public void SpinnerTurnsEachFrame()
	{
		var spinner = Add<RotateLoading>(Obj("Spinner"));
		spinner.speed = 150;
		Engine.Run(0.2f);
		Assert.Equal(20f, spinner.transform.localEulerAngles.z, 2);
	}

	[Fact]
	public void ItemsRemoveThemselves()
	{
		GameObject item = Obj("Item"), cube = Obj("Cube");
		Add<DestroyItem>(item);
		Add<CubeDestroy>(cube);
		// Run times add up: the cube goes between 2.9 and 3.1 seconds, the item between 7.9 and
		// 8.1; a destroyed Unity object converts to false.
		Engine.Run(2.9f);
		Assert.True(cube);
		Engine.Run(0.2f);
		Assert.False(cube);
		Engine.Run(4.8f);
		Assert.True(item);
		Engine.Run(0.2f);
		Assert.False(item);
	}
}
