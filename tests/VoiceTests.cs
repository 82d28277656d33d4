/*
 * Tests check which voice clips play by reading the played list of the audioVOICE AudioSource,
 * reached through Get.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class VoiceTests : Game
{
	/// <summary>
	/// The list is read again on each access, so counts taken at different times come from the same
	/// source.
	/// </summary>
	List<string> Heard { get { return Get<AudioSource>(gm, "audioVOICE").played; } }

	void ReadSecondFormStory()
	{
		Do("tap StoryButton", "wait 1", "tap Grid/0/Two/0", "wait 5");
	}

	[Fact]
	public void AnEvolvedCharactersTalkLinePlaysItsClipUntilVoiceIsTurnedOff()
	{
		AfterTutorial();
		Start();
		ReadSecondFormStory();
		Assert.Equal(new[] { "voice_c0_2_2" }, Heard);
		Do("tap NextButton", "wait 3");
		Assert.Equal("voice_c0_2_4", Heard[1]);
		Do("tap NextButton", "wait 3", "tap NextButton", "wait 3", "tap SettingButton", "wait 1", "tap VoiceButton", "tap SettingBack", "wait 1");
		// This count is taken after voice is turned off, so reading the story again must add no
		// clips to it.
		int heard = Heard.Count;
		Do("tap Grid/0/Two/0", "wait 5");
		Assert.Equal(heard, Heard.Count);
	}

	[Fact]
	public void FirstFormsAndTheGuideHaveNoVoice()
	{
		AfterTutorial(510, "PlayerPrefsCharaStage", Slots(2, 0, 2));
		Start();
		Do("tap HomeContent/Eve", "wait 4");
		Assert.NotEqual("", Text("HomeBalloon/Label"));
		Do("tap HomeBalloon", "wait 3", "tap StoryButton", "wait 1", "tap Grid/0/One/0", "wait 3");
		Assert.Empty(Heard);
	}
}
