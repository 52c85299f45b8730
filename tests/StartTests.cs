/*
 * Checks startup: the Loading scene loads, a quality level is set, then MainMenu loads. Known
 * devices get a fixed level, unknown iPads are chosen by screen width (640 gives 2, 1024 gives 1,
 * 1536 gives 0), and any other device keeps level 3 without logging a change.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void GameStartLoadsTheMainMenu()
	{
		Play.Menu();
		Assert.Equal(new[] { "scene Loading loaded", "quality level 1", "scene MainMenu loaded" }, Engine.Log.GetRange(0, 3));
	}

	[Fact]
	public void KnownDeviceGetsItsQualityLevel()
	{
		Engine.Reset();
		iPhone.generation = iPhoneGeneration.iPad3Gen;
		Program.Start();
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Theory]
	[InlineData(640, 2)]
	[InlineData(1024, 1)]
	[InlineData(1536, 0)]
	public void UnknownDeviceGetsItsQualityLevelByScreenWidth(int width, int level)
	{
		Engine.Reset();
		iPhone.generation = iPhoneGeneration.iPadUnknown;
		Screen.width = width;
		Program.Start();
		Assert.Equal(level, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void OtherDeviceKeepsTheCurrentQualityLevel()
	{
		Engine.Reset();
		iPhone.generation = iPhoneGeneration.Unknown;
		Program.Start();
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.DoesNotContain("quality level 3", Engine.Log);
	}
}
