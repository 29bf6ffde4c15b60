/*
 * Boots the game and checks its printed output: the Splash, Loading and GameScene scenes appear in
 * that order, loading progress shows 29 percent before 89 percent, and the publishing and tracking
 * settings are set.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void Boot_goes_from_Splash_through_Loading_progress_to_GameScene_with_the_publishing_settings()
	{
		Play.Boot();

		string boot = Play.Output.ToString();
		Assert.True(boot.IndexOf("scene: Splash") < boot.IndexOf("scene: Loading"));
		Assert.True(boot.IndexOf("loading: 29 %") < boot.IndexOf("loading: 89 %"));
		Assert.True(boot.IndexOf("loading: 89 %") < boot.IndexOf("scene: GameScene"));
		Assert.Equal("com.example.helisim", PublishSettingsController.publishingPlatform.bundleID);
		Assert.Equal("UA-00000000-0", Play.Find<GoogleAnalyticsV3>().androidTrackingCode);
		Assert.Empty(Host.Errors);
	}
}
