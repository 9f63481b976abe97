/*
 * Runs the real start sequence on a TestGame. The timed waits step through the company logo, the
 * game logo with its sound and the loading dialog to the world map. A second game started on the
 * same DataPath checks that PlayerPrefs values survive a restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTest
{
	[Fact]
	public void BootShowsLogosLoadingThenWorldMap()
	{
		TestGame game = TestGame.Start();
		Assert.Contains("CompanyLogoDlg", game.Show());
		game.Run("wait 2");
		Assert.Contains("GameLogoDlg", game.Show());
		Assert.Contains(PlayerLoop.Roots().SelectMany(r => r.GetComponentsInChildren<AudioSource>()), a => a.isPlaying && a.clip.name == "sfx_logo_sound");
		game.Run("wait 1.5");
		Assert.Contains("LoadingDlg", game.Show());
		game.Run("wait 3");
		string screen = game.Show();
		Assert.DoesNotContain("LoadingDlg", screen);
		Assert.Contains("WorldMapSubDlg(Clone)/LbWorldName = Moon", screen);
		Assert.Contains("Grid/3_Star/StageImg/LbStageNum = 3", screen);
		Assert.Contains("LbGold = ", screen);
		Assert.Contains("LbHeart = 5 / 5", screen);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void StartingAgainKeepsWhatWasSaved()
	{
		TestGame game = TestGame.Start();
		game.Run("wait 7");
		// The first boot leaves 3 upgrade items. The value is changed to 7, and booting again on
		// game.DataPath must keep 7 rather than reset it.
		Assert.Equal(3, PlayerPrefs.GetInt("UPGRADE_BUILDING_ITEM"));
		PlayerPrefs.SetInt("UPGRADE_BUILDING_ITEM", 7);
		TestGame.Start(dataPath: game.DataPath).Run("wait 7");
		Assert.Equal(7, PlayerPrefs.GetInt("UPGRADE_BUILDING_ITEM"));
	}
}
