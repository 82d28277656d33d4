using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class VoiceTests : Game
{
	List<string> Heard { get { return Get<AudioSource>(gm, "audioVOICE").played; } }

	void ReadSecondFormStory()
	{
		Do("tap StoryButton", "wait 1", "tap Grid/0/Two/0", "wait 5");
	}

	[Fact]
	public void AnEvolvedCharactersTalkLinePlaysItsClipUntilVoiceIsTurnedOffAlsoAfterARelaunch()
	{
		AfterTutorial();
		Start();
		ReadSecondFormStory();
		Assert.Equal(new[] { "voice_c0_2_2" }, Heard);
		Do("tap NextButton", "wait 3");
		Assert.Equal("voice_c0_2_4", Heard[1]);
		Do("tap NextButton", "wait 3", "tap NextButton", "wait 3", "tap SettingButton", "wait 1", "tap VoiceButton");
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Host.Find("VoiceButton").GetComponent<UISprite>().color);
		Host.Quit();
		Start();
		Do("tap SettingButton", "wait 1");
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Host.Find("VoiceButton").GetComponent<UISprite>().color);
		Do("tap SettingBack", "wait 1");
		ReadSecondFormStory();
		Assert.True(Get<AudioSource>(gm, "audioVOICE").mute);
		Assert.Empty(Heard);
	}

	[Fact]
	public void FirstFormsAndTheGuideHaveNoVoice()
	{
		AfterTutorial();
		Start();
		Do("tap StoryButton", "wait 1", "tap Grid/0/One/0", "wait 3");
		Assert.Empty(Heard);
	}
}
