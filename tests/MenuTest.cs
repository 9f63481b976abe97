/*
 * Exercises the game scene's menu, mail, coupon, settings and back-button flows through TestGame
 * commands, reading balances from the _2048User singleton and UI state from screen dumps. Menu
 * opens the menu dialog, clicks one of its buttons and returns the dump. MailDot reads the mail
 * notification object on the play base dialog, and User is a shortcut to the user singleton. The
 * coupon-server test runs a local HttpListener on a port from FreePort, points the game's coupon
 * URL at it, and uses Answer to let real time pass while replies arrive.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTest
{
	static string Menu(TestGame game, string button)
	{
		return game.Run("click PlayBaseDlg(Clone)/BtnMenu", "click MenuDlg(Clone)/" + button, "show");
	}

	static bool MailDot()
	{
		// Casts the play base dialog from DlgManager and reports whether its mail notification dot
		// is active.
		return ((PlayBaseDlg)CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG)).m_objMailNoti.activeSelf;
	}

	static _2048User User { get { return CSingleton<_2048User>.Instance; } }

	[Fact]
	public void MailPaysAPostOnceAndMarksItRead()
	{
		TestGame game = StageTest.StartStage();
		// A fresh stage starts with unread mail, so the dot is lit.
		Assert.True(MailDot());
		string list = game.Run("click PlayBaseDlg(Clone)/BtnMail", "show");
		Assert.Contains("MailSubList(Clone)/LbTitle = Welcome!", list);
		Assert.Contains("MailSubList(Clone)#2/LbTitle = Thank you", list);
		Assert.DoesNotContain("First Purchase Bonus", list);
		long gem = User.m_gem.Get(), money = User.m_money.Get();
		string popup = game.Run("click MailMainDlg(Clone)/Grid/MailSubList(Clone)", "show");
		Assert.Contains("MailBoxPopupDlg(Clone)/Item1/LbValue = x50", popup);
		// Taking the post pays 50 gems and 1000 gold, shows the result, closes the popup and moves
		// the title to the read label.
		string after = game.Run("click MailBoxPopupDlg(Clone)/BtnGet", "show");
		Assert.Equal(gem + 50, User.m_gem.Get());
		Assert.Equal(money + 1000, User.m_money.Get());
		Assert.Contains("CashItemResultDlg(Clone)/Reward/Item1/LbValue = x50", after);
		Assert.Contains("MailSubList(Clone)/LbTitleRead = Welcome!", after);
		Assert.DoesNotContain("MailBoxPopupDlg", after);
		// Reopening a read post offers no Get button and pays nothing again. The dot stays lit
		// while the second post is still unread.
		Assert.DoesNotContain("MailBoxPopupDlg(Clone)/BtnGet", game.Run("click MailMainDlg(Clone)/Grid/MailSubList(Clone)", "show"));
		Assert.Equal(gem + 50, User.m_gem.Get());
		Assert.True(MailDot());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void PostOfAnOpenEventAppearsOnlyAfterItsEventAndLightsTheDot()
	{
		TestGame game = StageTest.StartStage();
		PostManager_ClientOnly post = CSingleton<PostManager_ClientOnly>.Instance;
		// Marks posts 1 and 2 read, then restarts on the same data so the stage starts with no
		// unread mail.
		post.m_saveReadPost.SetAutoOnly(1);
		post.m_saveReadPost.SetAutoOnly(2);
		game = TestGame.Start(dataPath: game.DataPath);
		game.Run("wait 7");
		post = CSingleton<PostManager_ClientOnly>.Instance;
		Assert.False(MailDot());
		// Opening the event succeeds once and returns false on a repeat. The opened event's post
		// lights the dot and appears as the third row.
		Assert.True(post.SetPostOpenEvent("FIRST_PAYMENT_BUNUS"));
		Assert.False(post.SetPostOpenEvent("FIRST_PAYMENT_BUNUS"));
		Assert.True(MailDot());
		Assert.Contains("MailSubList(Clone)#3/LbTitle = First Purchase Bonus", game.Run("click PlayBaseDlg(Clone)/BtnMail", "show"));
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void TableCouponPaysOnceThenIsRefusedAndOnePastItsEndDateNotAtAll()
	{
		TestGame game = StageTest.StartStage();
		Menu(game, "BtnCoupon");
		long gem = User.m_gem.Get(), money = User.m_money.Get();
		// The code is typed in lower case and still matched, and it pays 100 gems and 5000 gold.
		string paid = game.Run("type CouponCodeDlg(Clone)/Input welcome2048", "click CouponCodeDlg(Clone)/BtnOK", "show");
		Assert.Equal(gem + 100, User.m_gem.Get());
		Assert.Equal(money + 5000, User.m_money.Get());
		Assert.Contains("CashItemResultDlg(Clone)/Reward/Item1/LbValue = x100", paid);
		// Confirming the same code again is refused as already used, and OLDCODE is refused as
		// unavailable. Neither pays, and slot 2 of the coupon save stays unset.
		string again = game.Run("click CashItemResultDlg(Clone)/BtnOK", "click CouponCodeDlg(Clone)/BtnOK", "show");
		Assert.Contains("CouponCodeDlg(Clone)/LbResult = This coupon has already been used.", again);
		string old = game.Run("type CouponCodeDlg(Clone)/Input OLDCODE", "click CouponCodeDlg(Clone)/BtnOK", "show");
		Assert.Contains("CouponCodeDlg(Clone)/LbResult = This coupon is not available.", old);
		Assert.Equal(gem + 100, User.m_gem.Get());
		Assert.False(_2048EventManager.m_couponSave.IsSave(2));
		Assert.Empty(game.Errors);
	}

	static int FreePort()
	{
		// Port 0 lets the system pick a free loopback port, which is read back and released so the
		// listener below can take it.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>Runs the loop while the coupon server's answer comes in real time; the screen once it has.</summary>
	static string Answer(TestGame game, string expected)
	{
		string screen = "";
		// Starting from an empty dump makes the loop run at least once. Each pass sleeps 50 ms of
		// real time and runs 0.1 s of game time, for at most 100 passes. The last dump is returned
		// even if expected never appeared.
		for (int i = 0; i < 100 && !screen.Contains(expected); i++)
		{
			System.Threading.Thread.Sleep(50);
			screen = game.Run("wait 0.1", "show");
		}
		return screen;
	}

	[Fact]
	public void OtherCodesAskTheCouponServerAfterThePartner()
	{
		int port = FreePort();
		using (HttpListener server = new HttpListener())
		{
			server.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.Start();
			List<string> asked = new List<string>();
			// Answers every request on a background task until GetContext throws once the listener
			// stops. FRIEND77 gets a success paying 30 gems and 700 gold, and any other code gets
			// a failure. Every code is recorded under a lock because this thread and the test read
			// the same list.
			Task.Run(() =>
			{
				while (true)
				{
					HttpListenerContext c;
					try { c = server.GetContext(); } catch { return; }
					string code = c.Request.QueryString["coupon"];
					lock (asked) asked.Add(code);
					string body = code == "FRIEND77"
						? "{\"result\":true,\"items\":[{\"item_code\":\"GEM\",\"item_count\":30},{\"item_code\":\"GOLD\",\"item_count\":700}]}"
						: "{\"result\":false,\"error_code\":3}";
					byte[] bytes = Encoding.UTF8.GetBytes(body);
					c.Response.OutputStream.Write(bytes, 0, bytes.Length);
					c.Response.Close();
				}
			});
			TestGame game = StageTest.StartStage();
			// Set after the stage starts, so coupon requests go to the local listener.
			AllalorAppCounpon.COUPON_API_URL = "http://127.0.0.1:" + port + "/api/UseCoupon.php";
			Menu(game, "BtnCoupon");
			long gem = User.m_gem.Get(), money = User.m_money.Get();
			// YTOP10 is a special row: typed, it is not paid from the table.
			game.Run("type CouponCodeDlg(Clone)/Input ytop10", "click CouponCodeDlg(Clone)/BtnOK");
			// The server's failure shows as an invalid code and pays nothing.
			string refused = Answer(game, "LbResult");
			Assert.Contains("CouponCodeDlg(Clone)/LbResult = Invalid coupon code.", refused);
			Assert.Equal(gem, User.m_gem.Get());
			game.Run("type CouponCodeDlg(Clone)/Input friend77", "click CouponCodeDlg(Clone)/BtnOK");
			string paid = Answer(game, "CashItemResultDlg");
			Assert.Equal(gem + 30, User.m_gem.Get());
			Assert.Equal(money + 700, User.m_money.Get());
			Assert.DoesNotContain("CouponCodeDlg", paid);
			Assert.Contains("CashItemResultDlg(Clone)/Reward/Item1/LbValue = x30", paid);
			// Codes reach the server upper-cased and in typing order, and only these two were
			// sent. Two NOT_REACHABLE errors for the yTop10 check are logged across the two codes.
			Assert.Equal(new[] { "YTOP10", "FRIEND77" }, asked);
			Assert.Equal(2, game.Errors.Count(e => e.Contains("yTop10 Coupon Result : NOT_REACHABLE")));
			server.Stop();
		}
	}

	[Fact]
	public void SlashLinesRunGmCommands()
	{
		TestGame game = StageTest.StartStage();
		Menu(game, "BtnCoupon");
		// A slash line runs as a command instead of a coupon: /money 5000 leaves 5000 gold and
		// closes the dialog. The next command shows names match in any case.
		string shown = game.Run("type CouponCodeDlg(Clone)/Input /money 5000", "click CouponCodeDlg(Clone)/BtnOK", "show");
		Assert.Equal(5000, User.m_money.Get());
		Assert.DoesNotContain("CouponCodeDlg", shown);
		Menu(game, "BtnCoupon");
		game.Run("type CouponCodeDlg(Clone)/Input /HEART 2", "click CouponCodeDlg(Clone)/BtnOK");
		Assert.Equal(2, User.m_heart.Get());
		Menu(game, "BtnCoupon");
		// An unknown command or a non-numeric amount leaves the dialog open and the gold
		// unchanged.
		Assert.Contains("CouponCodeDlg(Clone)/BtnOK", game.Run("type CouponCodeDlg(Clone)/Input /fly 3", "click CouponCodeDlg(Clone)/BtnOK", "show"));
		Assert.Contains("CouponCodeDlg(Clone)/BtnOK", game.Run("type CouponCodeDlg(Clone)/Input /money lots", "click CouponCodeDlg(Clone)/BtnOK", "show"));
		Assert.Equal(5000, User.m_money.Get());
		Menu(game, "BtnCoupon");
		// /level 10 brings the hearts in the top bar to 10 / 10.
		Assert.Contains("Top/LbHeart = 10 / 10", game.Run("type CouponCodeDlg(Clone)/Input /level 10", "click CouponCodeDlg(Clone)/BtnOK", "show"));
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void SettingsSaveVolumesAndANewLanguageReloadsTheScene()
	{
		TestGame game = StageTest.StartStage();
		Menu(game, "BtnSetting");
		// Slider values are written to PlayerPrefs when the dialog closes, and they are read back
		// into the slider on reopening.
		game.Run("type SettingDlg(Clone)/SdBGM 0.3", "type SettingDlg(Clone)/SdSFX 0.6", "click SettingDlg(Clone)/BtnClose");
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("Audio_Volume[BGM]"));
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("Audio_Volume[SFX]"));
		Menu(game, "BtnSetting");
		Assert.Equal(0.3f, game.Player.FindObject("SettingDlg(Clone)/SdBGM").GetComponent<UISlider>().value);
		// Picking a new language asks first. Yes switches to Korean and reloads the scene, which
		// needs the 7 s wait, and the settings dialog is gone afterwards.
		string ask = game.Run("type SettingDlg(Clone)/PlLanguage KOREA", "show");
		Assert.Contains("MessageBoxDlg(Clone)/LbTitle = Language", ask);
		string korean = game.Run("click MessageBoxDlg(Clone)/ModeYesNo/BtnYes", "wait 7", "show");
		Assert.Equal(eLANGUAGE_TYPE.KOREA, CSingleton<LanguageManager>.Instance.GetLanguage());
		Assert.Contains("PlayBaseDlg(Clone)/Top/LbWorldName = 달", korean);
		Assert.DoesNotContain("SettingDlg", korean);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void BlockDictionaryHowToPlayRankingAndAchievements()
	{
		TestGame game = StageTest.StartStage();
		string blocks = Menu(game, "BtnBlock");
		Assert.Contains("BlockDicSubList(Clone)/LbLevel = Level 1", blocks);
		// The dictionary lists one level row per block level up to the stage's Max_Wonder. The
		// dump is split into lines to count them.
		Assert.Equal(CSingleton<_2048MapManager>.Instance.m_curStageMapInfo.Max_Wonder, blocks.Split('\n').Count(l => l.Contains("/LbLevel = Level ")));
		Assert.DoesNotContain("BlockDicDlg", game.Run("click BlockDicDlg(Clone)/BtnClose", "show"));
		Assert.Contains("TutorialDlg(Clone)/BtnOK", Menu(game, "BtnTutorial"));
		Assert.DoesNotContain("TutorialDlg", game.Run("click TutorialDlg(Clone)/BtnOK", "show"));
		// PlayGamesPlatform.calls records platform calls, and only the two made after this point
		// are compared: leaderboard first, then achievements. The menu stays open for the second
		// click.
		int calls = PlayGamesPlatform.calls.Count;
		Menu(game, "BtnRanking");
		game.Run("click MenuDlg(Clone)/BtnAchievement");
		Assert.Equal(new[] { "ShowLeaderboardUI", "ShowAchievementsUI" }, PlayGamesPlatform.calls.Skip(calls));
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void BackClosesTheTopDialogThenAsksToQuit()
	{
		TestGame game = StageTest.StartStage();
		// Back closes the topmost dialog first, so the post popup goes and the mail list stays.
		game.Run("click PlayBaseDlg(Clone)/BtnMail", "click MailMainDlg(Clone)/Grid/MailSubList(Clone)", "back");
		string shown = game.Show();
		Assert.DoesNotContain("MailBoxPopupDlg", shown);
		Assert.Contains("MailMainDlg", shown);
		// Two more backs close the mail list and then bring up the quit prompt. No closes the
		// prompt without quitting, and Yes sets Player.Quit.
		string ask = game.Run("back", "back", "show");
		Assert.DoesNotContain("MailMainDlg", ask);
		Assert.Contains("GameAppEndDlg(Clone)/LbNotify = Quit the game?", ask);
		Assert.DoesNotContain("GameAppEndDlg", game.Run("click GameAppEndDlg(Clone)/BtnNo", "show"));
		Assert.False(game.Player.Quit);
		game.Run("back", "click GameAppEndDlg(Clone)/BtnYes");
		Assert.True(game.Player.Quit);
		Assert.Empty(game.Errors);
	}
}
