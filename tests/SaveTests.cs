/*
 * Checks PlayerPrefsX array storage. Int, float and bool arrays that are written and saved read
 * back unchanged after Player.Reset. An empty int array is refused and no key is created. A
 * missing key yields the given default repeated to the given length, or an empty float array.
 */
using UnityEngine;
using Xunit;

public class SaveTests : Game
{
	[Fact]
	public void ProgressSavedWithPlayerPrefsXReadsBackAfterReload()
	{
		Player.Reset();
		PlayerPrefsX.SetIntArray("ints", 3, 10, -2);
		PlayerPrefsX.SetFloatArray("floats", 0.25f, 1f);
		PlayerPrefsX.SetBoolArray("bools", true, false, true);
		PlayerPrefs.Save();
		Player.Reset();
		Assert.Equal(new[] { 3, 10, -2 }, PlayerPrefsX.GetIntArray("ints"));
		Assert.Equal(new[] { 0.25f, 1f }, PlayerPrefsX.GetFloatArray("floats"));
		Assert.Equal(new[] { true, false, true }, PlayerPrefsX.GetBoolArray("bools"));
	}

	[Fact]
	public void EmptyArraysAreRefusedAndMissingKeysGiveTheDefaults()
	{
		Player.Reset();
		Assert.False(PlayerPrefsX.SetIntArray("ints"));
		Assert.False(PlayerPrefs.HasKey("ints"));
		Assert.Equal(new[] { -1, -1, -1 }, PlayerPrefsX.GetIntArray("ints", -1, 3));
		Assert.Equal(new[] { false, false }, PlayerPrefsX.GetBoolArray("bools", false, 2));
		Assert.Empty(PlayerPrefsX.GetFloatArray("floats"));
	}
}
