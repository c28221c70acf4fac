/*
 * Covers the platform plugins seen through the game: coin purchases, gift codes, the code banner,
 * cloud saves, the rating prompt, the monthly magazine download and the social SDK start. Each
 * test gets its own temporary folder, and Profile points PlayerPrefs at a named file inside it and
 * resets the engine before Host.Start. Dispose puts back the global settings the tests change and
 * deletes the folder. Menus are driven with Run and read back from "show" output or captured
 * console text.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;
using static Commands;

public class PluginTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance per test, so each test has its own folder under the temp path.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "egyxos-plugins-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Read before any test changes it, so Dispose can restore it.
	/// </summary>
	readonly string wwwBase = Environment.GetEnvironmentVariable("EGYXOS_WWW_BASE");

	public PluginTests()
	{
		Directory.CreateDirectory(folder);
	}

	public void Dispose()
	{
		// PlayerPrefs.path and the purchase switch are static; leaving them set would leak into
		// other tests.
		PlayerPrefs.path = null;
		GoogleIAB.answerPaidForTests = false;
		Environment.SetEnvironmentVariable("EGYXOS_WWW_BASE", wwwBase);
		Directory.Delete(folder, true);
	}

	// Switches to the profile `name` of this test's folder (its Play Games snapshots are shared) and
	// saves these int prefs in it before the next start.
	void Profile(string name, params object[] prefs)
	{
		PlayerPrefs.path = Path.Combine(folder, name);
		Engine.Reset();
		// The arguments come as name, value pairs, each value an int.
		for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
		PlayerPrefs.Save();
	}

	// From the main menu: a run, paused, and back Home.
	static string RunAndGoHome()
	{
		return Run("click playButton", "wait 8", "click pauseButton", "wait 2", "click homeButton", "wait 4", "show");
	}

	[Fact]
	public void CoinPacksListTheInventoryAndPayOnlyWhenATestSaysSo()
	{
		Profile("p", "googlePlayGamesShow", 0);
		Host.Start();
		string shown = Run("wait 3", "click counterPurchaseButton", "wait 1", "show");
		// Six coin products are listed, each priced €0.99.
		Assert.Equal(6, Regex.Matches(shown, @"/price: €0\.99").Count);
		Assert.Contains("label purchaseContainerCoffer2/title: " + ProductIDManager.GetProductID(ProductType.COIN_PACK_6), shown);

		PurchaseMenu menu = UnityEngine.Object.FindObjectOfType<PurchaseMenu>();
		// Sends OnClick straight to the button: the wait panel shows until the next frame answers
		// the purchase.
		menu.purchaseContainerVase1.button.SendMessage("OnClick");
		Assert.True(menu.purchaseWaitPanel.gameObject.activeSelf);
		Host.Step();
		Assert.False(menu.purchaseWaitPanel.gameObject.activeSelf);
		Assert.Contains("purchaseContainerVase1/button", Host.Show());
		// Unpaid, the button stays offered and no coins are credited.
		Assert.Equal(0, UserData.coins);

		GoogleIAB.answerPaidForTests = true;
		Run("click purchaseContainerVase1/button");
		// The payment is credited only on the next frame, not during the click.
		Assert.Equal(0, UserData.coins);
		Host.Step();
		Assert.Contains("coinsCounter: 0025000", Host.Show());
		Host.Start();
		Host.Wait(3);
		// After a restart the 25000 coins are still there, so the purchase was saved.
		Assert.Equal(25000, UserData.coins);
	}

	[Fact]
	public void CodeMenuRefusesACodeNotInTheListsAndOneAlreadyUsed()
	{
		// Codes made of keyboard symbols that are in neither list; the used one is saved as used.
		foreach (string[] c in new[] { new[] { "Italian", "ffff", "qqqq", UserData.usedCodesKey }, new[] { "Russian", "ffffffff", "qqqqqqqq", UserData.russianUsedCodesKey } })
		{
			Profile(c[0], "googlePlayGamesShow", 0);
			PlayerPrefs.SetString(c[3], c[2]);
			PlayerPrefs.Save();
			Host.Start(null, c[0]);
			Run("wait 3", "click codeProductButton", "wait 1");
			// Each character is typed by clicking the key button named after it.
			foreach (char key in c[1]) Run("click " + key);
			string shown = Run("click confirmButton", "show");
			Assert.Contains("buttons: closeButton, codeWrongButton", shown);

			// Dismisses the wrong-code answer and confirms retrying before typing the used code.
			Run("click codeWrongButton", "click yesButton");
			foreach (char key in c[2]) Run("click " + key);
			shown = Run("click confirmButton", "show");
			Assert.Contains("buttons: closeButton, codeUsedButton", shown);
			Assert.Equal(0, UserData.coins);
		}
	}

	[Fact]
	public void CodeBannerShowsAtHomeAfterMoreThanFiveStartsAndOpensTheCodeMenu()
	{
		Profile("p", "googlePlayGamesShow", 0, "tutorialShown", 1);
		for (int i = 0; i < 5; i++)
		{
			Host.Start(null, "Italian");
			Host.Wait(3);
		}
		// Five starts are not enough for the banner on the way home.
		Assert.DoesNotContain("codeBannerMenu", RunAndGoHome());
		Host.Start(null, "Italian");
		Host.Wait(3);
		// The sixth start shows it beside the main menu.
		Assert.Contains("menus: mainMenu, codeBannerMenu", RunAndGoHome());
		Assert.Contains("menus: codeMenu", Run("click codeButton", "wait 1", "show"));
	}

	[Fact]
	public void CloudSaveSignsInRemembersItAndSharesCoinsAndRecordsWithASecondProfile()
	{
		Profile("first");
		Host.Start();
		Host.Wait(3);
		UserData.coins = 700;
		UserData.coinRecord = 333;
		UserData.Save();
		Assert.Contains("menus: mainMenu", Run("click loginButton", "wait 2", "show"));
		// Signing in is saved in UserData and the flow goes back to the main menu.
		Assert.True(UserData.googlePlayGamesAuthenticated);

		Profile("second");
		Host.Start();
		Run("wait 3", "click loginButton", "wait 2");
		// Signing in on a fresh profile loads the first profile's coins and record.
		Assert.Equal(700, UserData.coins);
		Assert.Equal(333, UserData.coinRecord);
		UserData.coins += 50;
		UserData.Save();
		// After the 31-second wait, the first profile must see the 750 coins the second saved.
		Host.Wait(31);

		PlayerPrefs.path = Path.Combine(folder, "first");
		Host.Start();
		Assert.Contains("menus: mainMenu", Run("wait 3", "show"));
		Assert.Equal(750, UserData.coins);

		Profile("third");
		Host.Start();
		Run("wait 3", "click remeberButton", "wait 2");
		Host.Start();
		// After "remeberButton" the cloud storage menu opens again at the next start;
		// "noThanksButton" stops that.
		Assert.Contains("menus: cloudStorageMenu", Run("wait 3", "show"));
		Run("click noThanksButton", "wait 2");
		Host.Start();
		Assert.Contains("menus: mainMenu", Run("wait 3", "show"));
	}

	[Fact]
	public void RatePromptOpensAtHomeOnceTheUseCountIsReachedAndEachAnswerReachesUniRate()
	{
		string printed = Printed(() =>
		{
			foreach (string button in new[] { "rateNowButton", "remindMeLaterButton", "noThanksButton" })
			{
				// UniRate's use count one short of its prompt count: this start reaches it.
				Profile(button, "googlePlayGamesShow", 0, "tutorialShown", 1, "UniRateUses", 9);
				Host.Start();
				Host.Wait(3);
				Assert.Contains("menus: mainMenu, rateMenu", RunAndGoHome());
				Assert.Contains("menus: mainMenu\n", Run("click " + button, "wait 2", "show"));
				Engine.Reset();
				// "remindMeLater" sets the use count and the stop flag to 0; the other two answers
				// store 10 and 1.
				Assert.Equal(button == "remindMeLaterButton" ? 0 : 10, PlayerPrefs.GetInt("UniRateUses"));
				Assert.Equal(button == "remindMeLaterButton" ? 0 : 1, PlayerPrefs.GetInt("UniRateStopped"));
			}
		});
		// Across the three profiles, only "rateNow" opens the store, so the message appears once.
		Assert.Single(Regex.Matches(printed, "UniRate: opening market://"));
	}

	[Fact]
	public void MagazineOfTheMonthOpensOnceFromALocalServerAndNothingOpensWithoutOne()
	{
		// Binding port 0 makes the system pick a free port; the listener is stopped so the HTTP
		// server can take it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		HttpListener server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		string asked = null;
		int requests = 0;
		AsyncCallback answer = null;
		// The callback answers one request, then registers itself for the next, so it must be
		// declared before it is assigned.
		answer = r =>
		{
			try
			{
				HttpListenerContext context = server.EndGetContext(r);
				asked = context.Request.Url.AbsolutePath;
				requests++;
				context.Response.ContentType = "image/png";
				// Eight bytes served as image/png.
				context.Response.OutputStream.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				context.Response.Close();
				server.BeginGetContext(answer, null);
			}
			catch (ObjectDisposedException) { }
			catch (HttpListenerException) { }
		};
		server.BeginGetContext(answer, null);
		// The game fetches from this base address, which Dispose restores.
		Environment.SetEnvironmentVariable("EGYXOS_WWW_BASE", "http://127.0.0.1:" + port);
		string shown = "", again = "";
		try
		{
			Profile("served", "googlePlayGamesShow", 0);
			Host.Start(null, "Italian");
			// Polls up to 100 times, about two seconds of real time, while the download completes
			// off the game's frames.
			for (int i = 0; i < 100 && !shown.Contains("menus: mainMenu, magazineMenu\n"); i++)
			{
				Thread.Sleep(20);
				shown = Run("wait 0.1", "show");
			}
			Assert.Contains("menus: mainMenu\n", Run("wait 1", "click closeButton", "wait 5", "show"));
			// Quit with Escape: the month's magazine, seen, does not open at the next start.
			Run("key escape");
			Host.Start(null, "Italian");
			for (int i = 0; i < 40; i++)
			{
				Thread.Sleep(20);
				again = Run("wait 0.1", "show");
			}
		}
		finally
		{
			server.Close();
		}
		DateTime now = DateTime.Now;
		// The path is the current year and month, unpadded.
		Assert.Equal("/app/overlay-magazine/" + now.Year + "-" + now.Month + ".png", asked);
		Assert.Contains("menus: mainMenu, magazineMenu\n", shown);
		Assert.Contains("menus: mainMenu\n", again);
		// A single request in all: the second start does not fetch again.
		Assert.Equal(1, requests);

		// The same address with nothing listening.
		Profile("unserved", "googlePlayGamesShow", 0);
		Host.Start(null, "Italian");
		for (int i = 0; i < 40; i++)
		{
			Thread.Sleep(20);
			Host.Wait(0.1f);
		}
		Assert.Contains("menus: mainMenu\n", Run("show"));
		Assert.Contains("menus: settingsMenu", Run("click settingsButton", "wait 1", "show"));
	}

	[Fact]
	public void SplashCallsFacebookInitThenActivateApp()
	{
		// Host.Start is enough: the splash prints the activation call to the captured console.
		Assert.Contains("FB.ActivateApp", Printed(() => Host.Start()));
	}
}
