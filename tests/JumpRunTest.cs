using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JumpRunTest
{
	static Vector3 Pos() { return JumpRunPlayer.Instance.transform.localPosition; }

	/// <summary>Runs the loop for that long and returns the player's highest point (or furthest x) in it.</summary>
	static float Peak(TestGame game, float seconds, bool x = false)
	{
		float peak = float.MinValue;
		for (float t = 0; t < seconds; t += GamePlayer.FrameTime) { game.Player.Frame(); peak = Mathf.Max(peak, x ? Pos().x : Pos().y); }
		return peak;
	}

	static string MapObjects()
	{
		return string.Join(",", ObjectManager.ObjObjectManager.GetComponentsInChildren<MapObject>().Select(o => o.name + "@" + o.transform.localPosition.x));
	}

	[Fact]
	public void RunsJumpsSpringsAndFinishes()
	{
		TestGame game = TestGame.Start("Scenes/PlayScene");
		game.Run("wait 0.5");
		Assert.True(Pos().x > -190 && Pos().y == -300);
		game.Run("wait 2.3", "press BackGroundButton");
		float jump = Peak(game, 1.2f);
		Assert.True(jump > -200 && Pos().x > 800 && Pos().y == -300);
		// The star and the gold on the way each put up a notice.
		Assert.Matches("notice: STAR\\s+notice: GOLD", game.Show());
		float spring = Peak(game, 2);
		Assert.True(spring > jump + 300);
		// The finish ends the run: the stage starts again from the start point.
		Assert.InRange(Peak(game, 2.5f, true), 2140, 2160);
		Assert.True(Pos().x < 500);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void WallKillsThenTheStageRestartsAfterTheDeathAnimation()
	{
		TestGame game = TestGame.Start("Scenes/PlayScene");
		game.Run("wait 3");
		float hit = Pos().x;
		Assert.InRange(hit, 640, 690);
		game.Run("wait 0.5");
		Assert.Equal(hit, Pos().x);
		game.Run("wait 1");
		Assert.True(Pos().x < 0 && Pos().x > -200);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void OnlyLandingLetsItJumpAgain()
	{
		TestGame game = TestGame.Start("Scenes/PlayScene");
		game.Run("press BackGroundButton", "wait 0.1", "press BackGroundButton");
		float pressedTwice = Peak(game, 1.2f);
		Assert.Equal(-300, Pos().y);
		game.Run("press BackGroundButton");
		Assert.Equal(pressedTwice, Peak(game, 1.2f));
	}

	[Fact]
	public void EditorStopsStartsChangesSavesAndLoadsStages()
	{
		TestGame game = TestGame.Start("Scenes/PlayScene");
		game.Run("wait 1", "click BtnStop");
		float x = Pos().x;
		game.Run("wait 0.5");
		Assert.Equal(x, Pos().x);
		game.Run("click BtnStart");
		Assert.InRange(Pos().x, -200, -160);
		game.Run("wait 0.5");
		Assert.True(Pos().x > -150);

		string stage1 = MapObjects();
		game.Run("type InputStage 2", "click BtnLoad", "wait 0.1");
		Assert.Equal("StartPoint@-100,Wall@500,Wall@1000,EndPoint@1600", MapObjects());
		ObjectManager.ObjObjectManager.GetComponentsInChildren<MapObject>()[1].transform.localPosition = new Vector3(450, -310, 0);

		// The editor writes to Assets/... under the working folder: a test folder, not the repository.
		string repoFile = Path.Combine(Resources.root, "GameData/DataTable/Map/StageMapObject.txt");
		string dir = Path.Combine(game.DataPath, "editor");
		Directory.CreateDirectory(Path.Combine(dir, "Assets/Resources/GameData/DataTable/Map"));
		string cwd = Directory.GetCurrentDirectory();
		Directory.SetCurrentDirectory(dir);
		try { game.Run("click BtnSave"); }
		finally { Directory.SetCurrentDirectory(cwd); }
		string saved = File.ReadAllText(Path.Combine(dir, "Assets/Resources/GameData/DataTable/Map/StageMapObject.txt"));
		Assert.Equal(File.ReadAllText(repoFile).Replace("2\tNORMAL\t2\tDIE_BLOCK\t500", "2\tNORMAL\t2\tDIE_BLOCK\t450"), saved);

		game.Run("type InputStage 1", "click BtnLoad", "wait 0.1", "press BackGroundButton");
		Assert.Equal(stage1, MapObjects());
		// The old runners, detached before their Destroy, keep their world size and push no new one.
		Assert.True(Peak(game, 1.2f) > -200);
		Assert.InRange(Peak(game, 2, true), 640, 690);
		game.Run("type InputStage 2", "click BtnLoad", "wait 0.1");
		Assert.Equal("StartPoint@-100,Wall@450,Wall@1000,EndPoint@1600", MapObjects());
		Assert.Empty(game.Errors);
	}
}
