/*
 * These tests cover the _LE main menu, its save file, the mission flow and the ad rewards. They
 * load scenes, click drawn GUI textures, tap keys and run frames, then read the managers, the
 * draws recorded in Host.Draws and the save file. The lookup properties search by name on every
 * access, so after a scene change they find the new scene's objects. MenuWithSave writes the save
 * file while MissionEnding_LE is loaded and only then loads MainMenu_LE, so the menu starts with
 * exactly that file. Registered and NewFlak count the planes and flak bursts that the reward
 * checks compare against.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The _LE main menu, its save data, the mission flow and the ad rewards, run through the scenes
// of examples/Scenes (MainMenu_LE, Mission_NN_LE, MissionEnding_LE).
public class MenuAndMissionTests_LE
{
	static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	static MissionPlayManager_LE Play { get { return Get<MissionPlayManager_LE>("MissionPlayManager_LE"); } }
	static MissionClientManager_LE Client { get { return Get<MissionClientManager_LE>("MissionClientManager_LE"); } }
	static Ctrl_Aircraft_LE Player { get { return Get<Ctrl_Aircraft_LE>("PlayerAircraft_LE"); } }
	static UnityAds_LE Ads { get { return Get<UnityAds_LE>("UnityAds_LE"); } }
	/// <summary>
	/// The save file sits under the host's persistent data path, and the menu and the mission
	/// confirm both use it.
	/// </summary>
	static string SaveFile { get { return Host.PersistentDataPath + "/playerInfo.dat"; } }

	/// <summary>
	/// Spaces are stripped so the JSON comparisons ignore how the writer spaces its output.
	/// </summary>
	static string Saved() { return File.ReadAllText(SaveFile).Replace(" ", ""); }
	/// <summary>
	/// Draws hold only what recent frames drew, so this shows current visibility and not whether
	/// the object exists.
	/// </summary>
	static bool Drawn(string texture) { return Host.Draws.Exists(d => d.Texture == texture); }

	static void Click(string texture)
	{
		Assert.True(Host.ClickButton(texture), texture + " not drawn");
		// One frame lets the click's effects run before the test checks them.
		Host.Run(1);
	}

	// A mission past its 5 s start, HUD and controls up.
	static void ReadyMission(string scene = "Mission_01_LE")
	{
		SceneLoader.Load(scene);
		Host.RunSeconds(5.1f);
	}

	// The menu after reading a save file with this text (null: no file).
	static void MenuWithSave(string text)
	{
		SceneLoader.Load("MissionEnding_LE");
		// With null nothing is written, so the menu starts with no file at all.
		if (text != null) File.WriteAllText(SaveFile, text);
		Host.LoadScene("MainMenu_LE");
		// Two frames let the menu read the save and draw its buttons.
		Host.Run(2);
	}

	// Continue's rect overlaps Start's, which is drawn first: click the part above Start.
	static void ClickContinue()
	{
		GuiDraw b = Host.Draws.Find(d => d.Texture == "Continue_LE");
		Assert.NotNull(b);
		// Clicks 20% down from the button's top edge, which lies outside Start's rect.
		Host.Click(b.Rect.center.x, b.Rect.y + b.Rect.height * 0.2f);
		Host.Run(1);
	}

	static void Finish(KeyCode key)
	{
		Host.Tap(key);
		Host.Run(30); // the confirm button grows to full size in 0.4 s
	}

	// ---------------------------------------------------------------- menu

	[Fact]
	public void Start_LoadsMissionOneAndMutes()
	{
		// A save at mission 7 shows that Start resets to mission 1 in memory and leaves the file
		// unchanged.
		MenuWithSave("{\"missionNumInfo_LE\":7}");
		MainClientManager_LE menu = Get<MainClientManager_LE>("MainClientManager_LE");
		Assert.True(menu.soundOn);

		Click("Start_LE");

		Assert.False(menu.soundOn);
		Assert.Equal("Mission_01_LE", Host.ActiveScene);
		// A new campaign starts in memory only: the save still holds the old mission.
		Assert.Equal(1, MainDataManager_LE.mainData.currentMissionNum);
		Assert.Equal("{\"missionNumInfo_LE\":7}", Saved());
	}

	[Fact]
	public void SoundButtons_Toggle_AndBgmFollows()
	{
		SceneLoader.Load("MainMenu_LE");
		Host.Run(1);
		AudioSource bgm = Get<AudioSource>("MainBGM_LE");
		// 0.3 is the BGM volume while sound is on; with sound off it drops to 0.
		Assert.Equal(0.3f, bgm.volume);
		Assert.False(Drawn("SoundOff_LE"));

		Click("SoundOn_LE");
		// The extra frame lets the menu redraw with the other button.
		Host.Run(1);
		Assert.Equal(0f, bgm.volume);
		Assert.True(Drawn("SoundOff_LE"));
		Assert.False(Drawn("SoundOn_LE"));

		Click("SoundOff_LE");
		Host.Run(1);
		Assert.Equal(0.3f, bgm.volume);
	}

	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer, false)]
	[InlineData(RuntimePlatform.Android, true)]
	[InlineData(RuntimePlatform.WindowsEditor, true)]
	public void ExitButton_OnlyOnAndroidAndWindowsEditor(RuntimePlatform platform, bool drawn)
	{
		SceneLoader.Load("MainMenu_LE");
		// The platform is set before the first frame so that the first draw already uses it.
		Host.Platform = platform;
		Host.Run(1);
		Assert.Equal(drawn, Drawn("Exit_LE"));
	}

	[Fact]
	public void Continue_ShowsPastMissionOne_AndLoadsTheSavedMission()
	{
		MenuWithSave("{\"missionNumInfo_LE\":7}");
		// Loading the menu read 7 from the file into mainData.
		Assert.Equal(7, MainDataManager_LE.mainData.currentMissionNum);

		ClickContinue();

		Assert.Equal("Mission_07_LE", Host.ActiveScene);
		Assert.Equal(7, Play.thisMissionNum);
	}

	// ---------------------------------------------------------------- save data

	// After the final mission the ending follows and the save stays on it.
	[Theory]
	[InlineData(3, "Mission_04_LE", 4)]
	[InlineData(10, "MissionEnding_LE", 10)]
	public void VictoryConfirm_SavesTheMissionItLoads_AndTheMenuContinuesIt(int mission, string next, int saved)
	{
		MenuWithSave("{\"missionNumInfo_LE\":" + mission + "}");
		ClickContinue();
		// F9 wins the mission at once, without waiting for the 5 s start.
		Finish(KeyCode.F9);

		Click("Confirm_LE");

		Assert.Equal(next, Host.ActiveScene);
		// The save holds the next mission, for example 3 becomes 4. After mission 10 the ending
		// loads and 10 stays in the save.
		Assert.Equal("{\"missionNumInfo_LE\":" + saved + "}", Saved());
		Host.LoadScene("MainMenu_LE");
		Host.Run(2);
		// Coming back to the menu must not leave a second data manager behind.
		Assert.Single(Host.Objects(), o => o.name == "MainDataManager_LE");
		ClickContinue();
		// The "00" format pads the number, so 4 loads Mission_04_LE.
		Assert.Equal("Mission_" + saved.ToString("00") + "_LE", Host.ActiveScene);
	}

	[Theory]
	[InlineData(null)]
	[InlineData("{not json")]
	public void MissingOrBadFile_LeavesTheNumber(string text)
	{
		MenuWithSave(text);

		Assert.Equal(1, MainDataManager_LE.mainData.currentMissionNum);
		Assert.False(Drawn("Continue_LE"));
		// A missing file stays missing and bad text stays as it was written: nothing is written
		// back.
		Assert.Equal(text, File.Exists(SaveFile) ? File.ReadAllText(SaveFile) : null);
	}

	[Fact]
	public void StoredZero_BecomesOne_AndIsWrittenBack()
	{
		MenuWithSave("{\"missionNumInfo_LE\":0}");

		Assert.Equal(1, MainDataManager_LE.mainData.currentMissionNum);
		// 0 is raised to 1 and saved again, so the next read finds 1.
		Assert.Equal("{\"missionNumInfo_LE\":1}", Saved());
		Assert.False(Drawn("Continue_LE"));
	}

	[Fact]
	public void F12_ResetsProgressToOne()
	{
		MenuWithSave("{\"missionNumInfo_LE\":9}");
		Assert.True(Drawn("Continue_LE"));

		Host.Tap(KeyCode.F12);
		Host.Run(1);

		Assert.Equal(1, MainDataManager_LE.mainData.currentMissionNum);
		Assert.Equal("{\"missionNumInfo_LE\":1}", Saved());
		Assert.False(Drawn("Continue_LE"));
	}

	// ---------------------------------------------------------------- mission

	[Fact]
	public void Mission_HudAmmoAndControlsAppearAfterFiveSeconds()
	{
		SceneLoader.Load("Mission_01_LE");
		// Before 5 s the ammo reads 0 and the controls are hidden. Just after 5 s they are filled
		// to 1500 bullets and 8 rockets.
		Host.RunSeconds(4.9f);
		Assert.False(Drawn("Info_Bullet_LE"));
		Assert.Equal(0, Play.num_Bullets);
		Assert.False(GameObject.Find("Controls_LE").GetComponent<ControlOnOff_LE>().fireButton.activeSelf);

		Host.RunSeconds(0.2f);

		Assert.True(Drawn("Info_Bullet_LE"));
		Assert.Equal(1500, Play.num_Bullets);
		Assert.Equal(8, Play.num_Rockets);
		Assert.Contains(Host.Draws, d => d.Kind == "Label" && d.Text == "1500");
		ControlOnOff_LE controls = GameObject.Find("Controls_LE").GetComponent<ControlOnOff_LE>();
		Assert.True(controls.joystick.activeSelf && controls.fireButton.activeSelf && controls.rocketButton.activeSelf
			&& controls.turnLeftButton.activeSelf && controls.turnRightButton.activeSelf);
	}

	[Fact]
	public void Caption_IsDrawnCentred_FadesAndItsObjectGoes()
	{
		SceneLoader.Load("Mission_01_LE");
		Host.Run(1);
		GuiDraw caption = Host.Draws.Find(d => d.Owner is MissionIntro_LE);
		Assert.Equal("Mission 1: Eastern Dunkirk, May 5th 1940", caption.Text);
		// The caption is centred across the width, to within two decimals.
		Assert.Equal(Screen.width * 0.5f, caption.Rect.center.x, 2);

		// One frame plus 16 s: the caption is still drawn. By 17 s its object has been destroyed.
		Host.RunSeconds(16f);
		Assert.NotNull(GameObject.Find("MissionIntro_LE"));
		Assert.Contains(Host.Draws, d => d.Owner is MissionIntro_LE);

		Host.RunSeconds(1f);
		Assert.Null(GameObject.Find("MissionIntro_LE"));
	}

	[Fact]
	public void MissionsPastTen_HaveNoCaption()
	{
		SceneLoader.Load("Mission_12_LE");
		Host.Run(1);
		// Mission 12 still draws the intro owner, but with no text.
		Assert.Null(Host.Draws.Find(d => d.Owner is MissionIntro_LE).Text);
	}

	[Theory]
	[InlineData(0, 2, 1)]
	[InlineData(2, 0, -1)]
	[InlineData(0, 0, -1)]
	public void MissionPoints_DecideTheOutcome_OnlyAfterFiveSeconds(int enemy, int player, int status)
	{
		SceneLoader.Load("Mission_01_LE");
		Host.Run(1);
		Assert.Equal(2, Play.missionPoints_Enemy);
		Assert.Equal(2, Play.missionPoints_Player);

		// Enemy points at 0 gives victory and player points at 0 gives defeat. When both are 0 the
		// result is defeat.
		Play.missionPoints_Enemy = enemy;
		Play.missionPoints_Player = player;
		// One frame plus 4.8 s stays under 5 s, so no outcome yet. Another 0.3 s passes the start.
		Host.RunSeconds(4.8f);
		Assert.False(Play.missionFinished);
		Host.RunSeconds(0.3f);

		Assert.True(Play.missionFinished);
		Assert.Equal(status, Play.missionStatus);
		Assert.True(Drawn(status == 1 ? "Victory_LE" : "Defeat_LE"));
		Assert.False(Drawn("Info_Bullet_LE"));
	}

	[Theory]
	[InlineData(KeyCode.F9, 1)]
	[InlineData(KeyCode.F10, -1)]
	public void F9AndF10_EndTheMission(KeyCode key, int status)
	{
		SceneLoader.Load("Mission_01_LE");
		Host.Run(1);

		Host.Tap(key);
		Host.Run(1);

		Assert.True(Play.missionFinished);
		Assert.Equal(status, Play.missionStatus);
	}

	[Fact]
	public void PauseMenu_StopsTime_AndReturnResumes()
	{
		ReadyMission();
		Click("Menu_LE");
		Host.Run(1);
		Assert.True(Client.menuOn);
		// Time scale 0 stops the simulation, so the next ten frames leave the player where it was.
		Assert.Equal(0f, Time.timeScale);
		Vector3 player = GameObject.Find("PlayerAircraft_LE").transform.position;
		Host.Run(10);
		Assert.Equal(player, GameObject.Find("PlayerAircraft_LE").transform.position);
		Assert.True(Drawn("Restart_LE") && Drawn("Home_LE"));
		Assert.False(Drawn("ExitMission_LE"));
		Assert.False(Drawn("Info_Bullet_LE"));
		Assert.DoesNotContain(Host.Draws, d => d.Owner is MissionIntro_LE);

		Click("Return_LE");

		Assert.False(Client.menuOn);
		Assert.Equal(1f, Time.timeScale);
		Host.Run(1);
		Assert.True(Drawn("Menu_LE"));
	}

	[Theory]
	[InlineData("Restart_LE", "Mission_04_LE")]
	[InlineData("Home_LE", "MainMenu_LE")]
	public void PauseMenu_RestartOrHome(string button, string scene)
	{
		ReadyMission("Mission_04_LE");
		Click("Menu_LE");
		Host.Run(1);

		Click(button);
		Host.Run(1);

		// Restart loads the same mission again and Home loads the menu. Either way, time runs at
		// normal speed again.
		Assert.Equal(new[] { "Mission_04_LE", scene }, Host.LoadedScenes);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void DefeatConfirm_ReturnsToTheMenu()
	{
		SceneLoader.Load("Mission_05_LE");
		Host.Run(1);
		Finish(KeyCode.F10);

		Click("Confirm_LE");

		Assert.Equal("MainMenu_LE", Host.ActiveScene);
	}

	[Fact]
	public void Ending_ReturnsToTheMenuAfterFiveSeconds()
	{
		SceneLoader.Load("MissionEnding_LE");
		Host.RunSeconds(4.9f);
		Assert.Equal("MissionEnding_LE", Host.ActiveScene);

		Host.RunSeconds(0.2f);

		Assert.Equal("MainMenu_LE", Host.ActiveScene);
	}

	// ---------------------------------------------------------------- rewards (ads)

	[Theory]
	[InlineData("Ads_ChargingAmmo_LE")]
	[InlineData("Ads_ExtendingGun_LE")]
	[InlineData("Ads_CallAAGun_LE")]
	[InlineData("Ads_Reinforcements_LE")]
	public void AdButton_WithFailedAd_GrantsNothingAndClearsItsFlag(string button)
	{
		ReadyMission();
		// Bullets are set below full so that a refill would show.
		Play.num_Bullets = 300;
		Host.Run(1);
		int players = Registered(false);

		Click(button);
		// No result is set for the ad, so the reward test expects nothing to be granted. 1.5 s
		// leaves time for any delayed effect, such as flak.
		Host.RunSeconds(1.5f);

		UnityAds_LE ads = Ads;
		Assert.False(ads.action_ChargingAmmo || ads.action_ExtendingGun || ads.action_CallAAGun || ads.action_Reinforcements);
		Assert.Equal(300, Play.num_Bullets);
		Assert.False(Play.hide_ExtendingGun);
		Assert.False(Player.gunBarrelLExtended.activeSelf);
		Assert.Null(GameObject.Find("FlakExplosion_LE(Clone)"));
		Assert.Equal(0, Play.count_Reinforcements);
		Assert.Equal(players, Registered(false));
	}

	[Theory]
	[InlineData(ShowResult.Finished)]
	[InlineData(ShowResult.Skipped)]
	public void Refill_SetsFullAmmo_AndItsButtonHides(ShowResult result)
	{
		ReadyMission();
		Play.num_Bullets = 1200;
		Play.num_Rockets = 2;
		Host.Run(1);

		// Skipped grants the refill in the same way as Finished.
		Advertisement.SetNextResultForTest(result);
		Click("Ads_ChargingAmmo_LE");

		Assert.Equal(1500, Play.num_Bullets);
		Assert.Equal(8, Play.num_Rockets);
		Assert.False(Ads.action_ChargingAmmo);
		Host.Run(1);
		// The button is gone from the next frame's draws.
		Assert.False(Drawn("Ads_ChargingAmmo_LE"));
	}

	[Fact]
	public void ExtendedGun_IsFitted_ThenItsButtonHides()
	{
		ReadyMission();

		Advertisement.SetNextResultForTest(ShowResult.Skipped);
		Click("Ads_ExtendingGun_LE");
		Host.Run(1);

		Assert.True(Player.gunBarrelLExtended.activeSelf);
		Assert.True(Player.gunBarrelRExtended.activeSelf);
		Assert.True(Play.hide_ExtendingGun);
		Assert.False(Drawn("Ads_ExtendingGun_LE"));
	}

	[Fact]
	public void AAStrike_SpawnsFlakOnEachLiveEnemy_Until19Seconds()
	{
		ReadyMission();
		// Enemy slot 1 is marked dead, and it is taken off the expected count of flak targets.
		Get<CombatManager_LE>("CombatManager_LE").isLive_Enemy[1] = false;
		int live = Registered(true) - 1;

		Advertisement.SetNextResultForTest(ShowResult.Finished);
		Click("Ads_CallAAGun_LE");
		// No flak comes in the first second. Exactly one burst per live enemy comes in the next
		// 0.1 s, and more follow until the 19 s mark (1 + 0.1 + 17.9). After that, none come.
		Assert.Equal(0, NewFlak(1f));
		Assert.Equal(live, NewFlak(0.1f));
		Assert.NotEqual(0, NewFlak(17.9f));

		Assert.Equal(0, NewFlak(2f));
		// The strike does not end the mission on its own.
		Assert.False(Play.missionFinished);
	}

	[Fact]
	public void Reinforcements_FourPerAd_AndTheButtonGoesAfterFour()
	{
		ReadyMission();
		int players = Registered(false);

		for (int ad = 1; ad <= 4; ad++)
		{
			Advertisement.SetNextResultForTest(ShowResult.Finished);
			Click("Ads_Reinforcements_LE");
			Host.Run(1);
			Assert.Equal(ad, Play.count_Reinforcements);
			// Each ad adds four player planes: after ad n the count is the starting count plus 4n.
			Assert.Equal(players + 4 * ad, Registered(false));
		}

		Assert.False(Drawn("Ads_Reinforcements_LE"));
	}

	[Fact]
	public void Keys1To4_GrantTheRewardsWithoutAnAd()
	{
		ReadyMission();
		Play.num_Bullets = 10;
		int players = Registered(false);

		Host.Tap(KeyCode.Alpha1);
		Host.Tap(KeyCode.Alpha2);
		Host.Tap(KeyCode.Alpha3);
		Host.Tap(KeyCode.Alpha4);
		// 1.2 s covers the roughly 1 s delay before the first flak.
		Host.RunSeconds(1.2f);

		Assert.Equal(1500, Play.num_Bullets);
		Assert.True(Player.gunBarrelLExtended.activeSelf);
		Assert.NotNull(GameObject.Find("FlakExplosion_LE(Clone)"));
		Assert.Equal(players + 4, Registered(false));
		// Rewards from the keys do not count against the reinforcement limit.
		Assert.Equal(0, Play.count_Reinforcements);
	}

	// Flak bursts that appear while running these seconds.
	static int NewFlak(float seconds)
	{
		// Snapshot of the objects, so that only bursts created during the run are counted.
		HashSet<GameObject> before = new HashSet<GameObject>(Host.Objects());
		Host.RunSeconds(seconds);
		return Host.Objects().Count(o => !before.Contains(o) && o.GetComponent<FlakExplosion_LE>() != null);
	}

	// Planes registered with CombatManager_LE on one side.
	static int Registered(bool enemy)
	{
		CombatManager_LE combat = Get<CombatManager_LE>("CombatManager_LE");
		bool[] on = enemy ? combat.unitOn_Enemy : combat.unitOn_Player;
		int n = 0;
		// Index 0 is skipped because the slots start at 1.
		for (int i = 1; i < on.Length; i++) if (on[i]) n++;
		return n;
	}
}
