using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class OptionsTests : TestBase
{
	// An option button stores its value; the group greys out the stored value's button only.
	[Fact]
	public void OptionButtonStoresItsValueAndGreysItself()
	{
		var group = Add<SelectedButtonInt>(Make("Group", null, false));
		group.prefsName = "controls";
		group.buttons = new[] { Make("B0"), Make("B1"), Make("B2") };
		foreach (GameObject b in group.buttons) b.AddComponent<UIButton>();
		var s = group.buttons[2].AddComponent<SettingsButton>();
		(s.parent, s.prefName, s.value) = (group, "controls", 2);
		group.gameObject.SetActive(true);
		group.buttons[2].SendMessage("OnClick");
		Frames(1);
		Assert.Equal(2, PlayerPrefs.GetInt("controls"));
		Assert.Equal(new[] { true, true, false }, group.buttons.Select(b => b.GetComponent<UIButton>().isEnabled));
	}

	// 450 s by default is noon on clock, label and slider; the slider sets them, padded to two digits.
	[Theory]
	[InlineData(0.2955f, "07:05")]
	[InlineData(0.4066f, "09:45")]
	[InlineData(0.7712f, "18:30")]
	public void TimeOfDayStartsAtTheSavedTimeAndFollowsTheSlider(float value, string text)
	{
		GameObject go = Make("TimeSlider", null, false);
		UISlider slider = go.AddComponent<UISlider>();
		var t = go.AddComponent<TrackTimeCustomize>();
		var clock = Add<GameTime>(Make("Time"));
		var label = Add<UILabel>(Make("Label"));
		(t.gameTime, t.timeLable) = (clock.gameObject, label.gameObject);
		go.SetActive(true);
		Frames(1, 0);
		Assert.Equal((450, "12:00", 0.5f), (clock._timeOfDay, label.text, slider.value));
		slider.value = value;
		t.TimeChange();
		Assert.Equal(value * 900, PlayerPrefs.GetFloat("gametime"));
		Assert.Equal((value * 900, text), (clock._timeOfDay, label.text));
	}

	// 5 by default, a stored count kept through Start's slider, the slider's count: 3..9, to every track.
	[Theory]
	[InlineData(0, -1, 5)]
	[InlineData(1, -1, 3)]
	[InlineData(12, -1, 9)]
	[InlineData(0, 0.43f, 6)]
	[InlineData(0, 1, 9)]
	public void TrafficVolumeIsClampedStoredAndSentToEveryTrack(int stored, float slider, int count)
	{
		if (stored > 0) PlayerPrefs.SetInt("trafficvolume", stored);
		GameObject go = Make("VolumeSlider", null, false);
		var v = go.AddComponent<TrafficVolumeCustomize>();
		var list = Add<tracks>(Make("Tracks"));
		list.track = new[] { new tracks.Track(), new tracks.Track() };
		foreach (var track in list.track) track.trafficGO = Add<CreateTraffic>(Make("Traffic", null, false)).gameObject;
		v.trackSelector = list.gameObject;
		UISlider s = go.AddComponent<UISlider>();
		go.SetActive(true);
		Frames(1);
		if (slider < 0) Assert.Equal(count / 7f - 0.429f, s.value, 3);
		else
		{
			s.value = slider;
			v.TrafficVolumeChange();
		}
		Assert.Equal(new[] { count, count, count }, list.track.Select(t => t.trafficGO.GetComponent<CreateTraffic>().trafficNumber).Prepend(PlayerPrefs.GetInt("trafficvolume")));
	}

	// The countdown runs on unscaled time and is stored once per 5 seconds.
	[Fact]
	public void CountdownRunsUnscaledAndIsStoredEveryFiveSeconds()
	{
		PlayerPrefs.SetFloat("countdown", 20);
		Add<CountdownStatic>(Make("Countdown"));
		Time.timeScale = 0;
		Frames(4, 1);
		Assert.Equal(19, PlayerPrefs.GetFloat("countdown"));
		Frames(2, 1);
		Assert.Equal(14, PlayerPrefs.GetFloat("countdown"));
	}

	static GameObject At<T>(float y) where T : Component
	{
		GameObject g = Make("S" + y);
		g.transform.position = new Vector3(0, y, 0);
		g.AddComponent<T>();
		return g;
	}

	// Tab moves down the selectables (from none to the first), focusing an input field until Tab leaves it, and wraps to the first at the bottom.
	[Fact]
	public void TabMovesDownAndWrapsAtTheBottom()
	{
		GameObject top = At<Selectable>(0), bottom = At<Selectable>(-2), field = At<InputField>(-1);
		var system = Add<EventSystem>(Make("EventSystem", null, false));
		system.firstSelectedGameObject = top;
		system.gameObject.SetActive(true);
		Add<InputNavigator>(Make("Navigator"));
		system.SetSelectedGameObject(null, null);
		foreach (GameObject next in new[] { top, field, bottom, top })
		{
			Input.PressKey(KeyCode.Tab);
			Frames(1);
			Assert.Same(next, system.currentSelectedGameObject);
			Assert.Equal(next == field, field.GetComponent<InputField>().isFocused);
		}
	}
}
