using UnityEngine;
using Xunit;

/// <summary>
/// The screens and what ends, saves or guides a run (PLAN.md section 6, items 15-28): each starts the game as
/// the host does and plays it with keys, clicks and frames.
/// </summary>
public class ScreenJobTests
{
	// Map block with a pit (Prefabs.RandomBlocks[1]) and one with the anvil and missile that warn (2).
	private const int PitBlock = 1;
	private const int WarnBlock = 2;

	private static GameFrame Frame
	{
		get { return GameManager.UICamera.UIFrame; }
	}

	private static string Anim
	{
		get { return Harness.Runner.AnimationSprite.AnimName; }
	}

	/// <summary>A run on the pit block with no revive and no DNA, so the first death is final.</summary>
	private static void startFinalRun()
	{
		PlayerData.DNACount = 0;
		Harness.StartRun(PitBlock);
		StatePlayer.ReviveCount = 0;
	}

	private static DangerUI shownWarning()
	{
		foreach (GameObject go in EngineHost.SceneObjects)
			if (go.activeInHierarchy && go.GetComponent<DangerUI>() != null)
				return go.GetComponent<DangerUI>();
		return null;
	}

	private static void noException()
	{
		Assert.DoesNotContain(Harness.Log, line => line.Contains("Exception"));
	}

	// J20: running into the pit kills the runner, who rises, then sinks out of view; with no DNA the game goes on to game over.
	[Fact]
	public void PitFallKillsTheRunner()
	{
		startFinalRun();
		Assert.True(Harness.WaitFor(() => Anim == "kill_fall", 12f), "the runner never fell into the pit");
		Assert.Equal(CharaState.Die, Harness.Runner.State);
		Assert.False(StatePlayer.Enable);
		Assert.True(Harness.WaitFor(() => GameManager.Player.position.y < -10f, 5f), "the body did not sink");
		Assert.True(Harness.WaitFor(() => Frame.ReviveMenu.gameObject.activeSelf || Frame.GameoverMenu.gameObject.activeSelf, 5f));
		Assert.True(Frame.GameoverMenu.gameObject.activeSelf, "a revive was offered with no DNA");
		noException();
	}

	// J20 rule: a supercharge saves a pit fall: energy spent, the runner lifted and set running again ahead.
	[Fact]
	public void SuperchargeSavesAPitFall()
	{
		startFinalRun();
		CharacterManager manager = GameManager.Player.GetComponent<CharacterManager>();
		manager.addEnergy(StatePlayer.MaxEnergy / 2f);
		Harness.Type("wait 0.3");
		manager.addEnergy(StatePlayer.MaxEnergy / 2f);
		Assert.True(Harness.WaitFor(() => StatePlayer.IsEnergyBoosted, 3f), "no supercharge");
		Assert.True(Harness.WaitFor(() => Harness.Runner.State == CharaState.Die, 10f), "the runner never fell");
		Assert.Equal(0f, StatePlayer.CurrentEnergy);
		Assert.True(Harness.WaitFor(() => StatePlayer.Enable && Harness.Runner.State == CharaState.Run, 10f), "not set running again");
		Assert.True(GameManager.Player.position.x > 60f);
		Assert.False(Frame.ReviveMenu.gameObject.activeSelf);
		noException();
	}

	// J21: a dropped anvil off screen shows its DangerUI inside the UI frame with the alarm; it hides once the anvil is seen.
	[Fact]
	public void DangerWarningPointsAtAnOffscreenHazard()
	{
		Harness.StartRun(WarnBlock);
		DangerUI danger = null;
		Assert.True(Harness.WaitFor(() => (danger = shownWarning()) != null, 10f), "no warning");
		Rect frame = Frame.Rectangle;
		Harness.Type("wait 0.1");
		Vector3 at = danger.transform.position;
		Assert.InRange(at.x, frame.x, frame.x + frame.width);
		Assert.InRange(at.y, frame.y, frame.y + frame.height);
		Assert.True(danger.GetComponent<AudioSource>().isPlaying);
		Assert.True(Harness.WaitFor(() => !danger.gameObject.activeSelf, 5f), "the warning stayed after the hazard came into view");
		noException();
	}

	// J21: a fixed-position warning (the giant feet's) takes the frame edge beyond its hazard, measured from the frame's
	// centre, and turns its pointer to that side: above, right, then left.
	[Fact]
	public void FixedWarningTakesTheEdgeOfItsHazard()
	{
		Harness.StartRun();
		Harness.Type("wait 1");
		DangerObject hazard = new GameObject("Hazard").AddComponent<DangerObject>();
		hazard.DangerTemplate = EngineHost.Prefab<DangerUI>("DangerUI");
		hazard.spawnDangerUI();
		DangerUI warning = hazard.UIDanger;
		warning.FixedPosition = true;
		warning.show();
		Transform pointer = warning.transform.FindChild("pointer");
		Vector3[] sides = { Vector3.up, Vector3.right, Vector3.left };
		float[] angles = { 270f, 180f, 0f };
		for (int i = 0; i < sides.Length; i++) {
			hazard.transform.position = Frame.transform.position + sides[i] * 20f;
			Harness.Type("wait 0.02");
			Vector3 offset = warning.transform.position - Frame.transform.position;
			Assert.True(Vector3.Dot(offset, sides[i]) > 3f, "the warning is not at the hazard's edge: " + offset);
			Assert.Equal(angles[i], pointer.eulerAngles.z, 1);
		}
		noException();
	}

	// J22: with a revive left the runner comes back at the next spawn point and runs on.
	[Fact]
	public void AutoReviveContinuesTheRun()
	{
		startFinalRun();
		StatePlayer.ReviveCount = 1;
		Assert.True(Harness.WaitFor(() => Harness.Runner.State == CharaState.Die, 12f));
		float deathx = GameManager.MapManager.DeathPosition;
		Assert.True(Harness.WaitFor(() => StatePlayer.Enable && Harness.Runner.State == CharaState.Run, 10f), "no revive");
		Assert.Equal(0, StatePlayer.ReviveCount);
		Assert.True(GameManager.Player.position.x > deathx);
		Assert.False(Frame.ReviveMenu.gameObject.activeSelf);
		noException();
	}

	// J22: with no revive left the revive menu offers a DNA revive; a click spends the DNA, otherwise game over.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ReviveMenuSpendsDnaOrEndsTheRun(bool click)
	{
		startFinalRun();
		PlayerData.DNACount = 3;
		Assert.True(Harness.WaitFor(() => Harness.Runner.State == CharaState.Die, 12f));
		Assert.True(Harness.WaitFor(() => Frame.ReviveMenu.gameObject.activeSelf, 5f), "no revive offered");
		if (click) {
			Harness.Type("click ReviveMenu");
			Assert.True(Harness.WaitFor(() => StatePlayer.Enable && Harness.Runner.State == CharaState.Run, 10f), "no revive");
			Assert.Equal(2, PlayerData.DNACount);
			Assert.False(Frame.GameoverMenu.gameObject.activeSelf);
		}
		else {
			Assert.True(Harness.WaitFor(() => Frame.GameoverMenu.gameObject.activeSelf, 5f), "no game over");
			Assert.Equal(3, PlayerData.DNACount);
		}
		noException();
	}

	// J23, J1, J2: a final death leads to the count, which adds the run's coins to the total and saves; then the buttons
	// leave, and the next boot reads the total back.
	[Theory]
	[InlineData("RestartButton", "level Transition")]
	[InlineData("MainMenuButton", "Main Menu")]
	public void GameOverCountsCoinsSavesAndLeaves(string button, string scene)
	{
		startFinalRun();
		PlayerData.CoinCount = 1000;
		Assert.True(Harness.WaitFor(() => Frame.GameoverMenu.gameObject.activeSelf, 15f), "no game over");
		int coins = StatePlayer.Coin;
		Assert.True(coins > 0, "no coin picked up on the way");
		// The buttons wait for the count.
		Harness.Type("click " + button, "wait 0.5");
		Assert.Equal("Level 1", EngineHost.SceneName);
		Assert.True(Harness.WaitFor(() => Frame.GameoverMenu.Finished, 10f), "the count never finished");
		Assert.Equal(1000 + coins, PlayerData.CoinCount);
		Harness.Type("click " + button);
		Assert.True(Harness.WaitFor(() => EngineHost.SceneName == scene, 3f), "stayed in " + EngineHost.SceneName);
		Assert.Equal(0, StatePlayer.Coin);
		noException();
		PlayerData.CoinCount = 0;
		Startup.Boot(1, "level Transition", -1);
		Assert.Equal(1000 + coins, PlayerData.CoinCount);
	}

	// J24: Escape pauses; Restart asks, No (or Escape) goes back to the panel; Resume restores the time scale.
	[Fact]
	public void PauseMenuConfirmsAndResumes()
	{
		Harness.StartRun();
		MenuPause pause = Frame.PauseMenu;
		Harness.Type("esc");
		Assert.True(pause.PausePanel.activeSelf);
		Assert.Equal(0.001f, Time.timeScale);
		float x = GameManager.Player.position.x;
		Harness.Type("click Restart", "wait 0.5");
		Assert.True(pause.Dialog.activeSelf);
		Assert.False(pause.PausePanel.activeSelf);
		Harness.Type("click No", "wait 0.5");
		Assert.True(pause.PausePanel.activeSelf);
		Harness.Type("click MainMenu", "wait 0.5", "esc", "wait 0.5");
		Assert.True(pause.PausePanel.activeSelf);
		Assert.False(pause.Dialog.activeSelf);
		Assert.True(GameManager.Player.position.x - x < 0.1f, "the runner moved while paused");
		Harness.Type("click Resume", "wait 0.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(pause.PausePanel.activeSelf);
		Assert.False(pause.ShowFlag);
		Harness.Type("wait 0.5");
		Assert.True(GameManager.Player.position.x - x > 2f, "the run did not go on");
		noException();
	}

	// J24, J31: the level fades out from black at load; Yes after Restart fades in, shows the loading screen and leaves
	// the paused level for the transition (Main menu: MainMenuComesBackFromARunAndPlays).
	[Fact]
	public void PauseMenuYesFadesAndLeaves()
	{
		Harness.StartRun();
		FaderBehaviour fader = GameManager.UICamera.Fader;
		Assert.Equal("OUT", fader.GetComponent<Animator>().GetState(0));
		Assert.Equal(CameraClearFlags.Depth, fader.camera.clearFlags);
		Assert.False(fader.LoadingObject.gameObject.activeSelf);
		Harness.Type("esc", "click Restart", "wait 0.5", "click Yes");
		Assert.True(Harness.WaitFor(() => fader.LoadingObject.gameObject.activeSelf, 2f), "no loading screen");
		Assert.Equal("Level 1", EngineHost.SceneName);
		Assert.Equal("IN", fader.GetComponent<Animator>().GetState(0));
		Assert.Equal(CameraClearFlags.SolidColor, fader.camera.clearFlags);
		Assert.True(Harness.WaitFor(() => EngineHost.SceneName == "level Transition", 3f), "stayed in " + EngineHost.SceneName);
		Assert.Equal(1f, Time.timeScale);
		noException();
	}

	// J25: the green hole completes the level, unlocks the next one and loads the transition to it.
	[Fact]
	public void GreenHoleUnlocksTheNextLevel()
	{
		PlayerData.LevelDatas[0].CompleteFlag = false;
		PlayerData.LevelDatas[1].Status = ItemStatus.Locked;
		PlayerData.GreenHoleCount = 0;
		Harness.StartRun();
		Harness.PlaceAhead("Block/Finish/0", 2f, -GameManager.Player.position.y);
		Assert.True(Harness.WaitFor(() => EngineHost.SceneName == "level Transition", 10f), "the level did not end");
		Assert.True(PlayerData.LevelDatas[0].CompleteFlag);
		Assert.Equal(ItemStatus.Unlocked, PlayerData.LevelDatas[1].Status);
		Assert.Equal(1, StatePlayer.SelectedLevel);
		Assert.Equal(1, PlayerData.GreenHoleCount);
		Assert.True(Harness.WaitFor(() => EngineHost.SceneName == "Level 2", 3f));
		noException();
	}

	// J26: the tutorial stops the run at each prompt and goes on once it is answered with w, d, d, s.
	[Fact]
	public void TutorialPromptsAreAnswered()
	{
		Harness.Boot("Level 1", true);
		MenuTutorial menu = GameManager.MapManager.GetComponent<TutorialManager>().TutorialMenu;
		string[] prompts = { "swipe up to jump", "swipe right to air-dash", "tap to dash", "swipe down to roll" };
		string[] keys = { "w", "d", "d", "s" };
		for (int i = 0; i < keys.Length; i++) {
			Assert.True(Harness.WaitFor(() => menu.Command != TutorialCommand.None, 20f), "no prompt " + prompts[i]);
			Assert.Equal(prompts[i], menu.TutorialText.text);
			Assert.Equal(0.001f, Time.timeScale);
			Harness.Type(keys[i]);
			Assert.Equal(TutorialCommand.None, menu.Command);
			Assert.Equal(1f, Time.timeScale);
		}
		Harness.Type("wait 1");
		Assert.True(Harness.Runner.Controllable);
		Assert.True(StatePlayer.Enable);
		Assert.False(PlayerData.TutorialFlag);
		noException();
	}

	// J27: a death that meets an achievement's requirement makes it New and shows its name in the notification.
	[Fact]
	public void AchievementUnlocksAndIsAnnounced()
	{
		Achievement old = PlayerData.Achievements[27];
		PlayerData.Achievements[27] = new Achievement(old.ID, old.AchievementType, old.Name, AchievementStatus.Locked) {
			Requirement = old.Requirement, Reward = old.Reward, Description = old.Description };
		PlayerData.DeathCount = old.Requirement.Amount - 1;
		startFinalRun();
		Assert.True(Harness.WaitFor(() => Frame.Notification.GetComponent<TextMesh>().text == old.Name, 15f), "no notification");
		Assert.Equal(AchievementStatus.New, PlayerData.Achievements[27].Status);
		Assert.True(PlayerData.Achievements[27].ShowFlag);
		noException();
	}

	// J28: the daily challenge counts where the game does it (run start, a jump, a pit death) and turns New at its cap.
	[Theory]
	[InlineData(0, "")]
	[InlineData(9, "w")]
	[InlineData(30, "pit")]
	public void DailyChallengeCountsToNew(int id, string action)
	{
		DailyChallenge challenge = PlayerData.generateDailyChallenge(id, -1);
		challenge.CurrentValue = challenge.MaxValue - 1;
		PlayerData.DailyChallenge = challenge;
		startFinalRun();
		if (action == "w")
			Harness.Type("w", "wait 0.1");
		if (action == "pit")
			Harness.WaitFor(() => Anim == "kill_fall", 12f);
		Assert.Equal(challenge.MaxValue, challenge.CurrentValue);
		Assert.Equal(DailyChallengeStatus.New, challenge.Status);
		noException();
	}

	// J29: the runner's SCML pose moves while "run" loops; the one-shot "roll" ends and its listener goes back to "run".
	[Fact]
	public void ScmlAnimationPlaysAndEnds()
	{
		Harness.StartRun();
		SCMLSprite sprite = Harness.Runner.AnimationSprite;
		Assert.Equal("run", sprite.AnimName);
		Vector3 pose = sprite.Bones[0].localPosition;
		Harness.Type("wait 0.15");
		Assert.NotEqual(pose, sprite.Bones[0].localPosition);
		Harness.Type("s", "wait 0.05");
		Assert.Equal("roll", sprite.AnimName);
		Assert.False(sprite.IsLooping);
		Assert.True(Harness.WaitFor(() => sprite.AnimName == "run", 1f), "the roll never ended");
		noException();
	}

	// J29: an AnimationSprite object hidden at a key with zero alpha shows again at a later key with alpha
	[Fact]
	public void ScmlObjectShowsAgainAfterZeroAlpha()
	{
		const string scml = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<spriter_data scml_version=""1.0"">
	<folder id=""0"" name=""fx""><file id=""0"" name=""glow.png"" width=""10"" height=""10""/></folder>
	<entity id=""0"" name=""fx"">
		<animation id=""0"" name=""fade"" length=""600"">
			<mainline>
				<key id=""0"" time=""0""><object_ref id=""0"" timeline=""0"" key=""0"" z_index=""0""/></key>
				<key id=""1"" time=""300""><object_ref id=""0"" timeline=""0"" key=""1"" z_index=""0""/></key>
			</mainline>
			<timeline id=""0"" name=""glow"">
				<key id=""0"" time=""0""><object folder=""0"" file=""0"" a=""0""/></key>
				<key id=""1"" time=""300""><object folder=""0"" file=""0""/></key>
			</timeline>
		</animation>
	</entity>
</spriter_data>";
		Harness.Boot("Level 1");
		GameObject go = new GameObject("Fx");
		go.SetActive(false);
		AnimationSprite sprite = go.AddComponent<AnimationSprite>();
		sprite.SCMLSource = new TextAsset(System.Text.Encoding.UTF8.GetBytes(scml));
		sprite.UnitPixel = 100f;
		sprite.Speed = 1000f;
		sprite.AnimName = "fade";
		go.SetActive(true);
		Renderer glow = go.transform.FindChild("glow").GetChild(0).renderer;
		Assert.False(glow.enabled);
		Harness.Type("wait 0.4");
		Assert.True(glow.enabled);
		noException();
	}

	// J30: the level music follows the BGM toggle, the runner's and the biogel's sounds the SFX toggle.
	[Theory]
	[InlineData(true, true)]
	[InlineData(false, false)]
	[InlineData(false, true)]
	public void SoundTogglesAreObeyed(bool bgm, bool sfx)
	{
		Harness.Boot("Level 1");
		PlayerData.EnableBGM = bgm;
		PlayerData.EnableSFX = sfx;
		Assert.True(Harness.WaitFor(() => Harness.Runner != null && Harness.Runner.State == CharaState.Run, 10f));
		Harness.PlaceAhead("Pickup/Biogel", 2f);
		Harness.Type("wait 0.3", "w", "wait 0.1");
		SFXManagerPlayer player = Harness.Runner.SFXManager;
		GameSoundManager sound = GameManager.GameCamera.GetComponent<GameSoundManager>();
		Assert.Equal(bgm, sound.BGM.isPlaying);
		Assert.Equal(sfx, player.JumpSFX.playCount > 0);
		Assert.Equal(sfx, player.StepSFX.playCount > 0);
		Assert.Equal(sfx, sound.BioSound.playCount > 0);
	}

	// J3: the main menu shows the level, coins and daily challenge; the currency opens the DNA page, Back returns, Close opens the exit dialog.
	[Fact]
	public void MainMenuPanelsRespondToClicks()
	{
		PlayerData.CoinCount = 123;
		PlayerData.CurrentLevel = 7;
		PlayerData.DailyChallenge = PlayerData.generateDailyChallenge(0, -1);
		PlayerData.DailyChallenge.CurrentValue = 1;
		Harness.Boot("Main Menu");
		Harness.Type("wait 0.1");
		MainMenu menu = EngineHost.Find("MainMenu").GetComponent<MainMenu>();
		Assert.Equal(MenuState.Front, menu.State);
		Assert.Equal("123", EngineHost.Find("CoinText").GetComponent<TextMesh>().text);
		Assert.Equal("7", EngineHost.Find("LevelText").GetComponent<TextMesh>().text);
		Assert.Equal("1 / 3", EngineHost.Find("Count").GetComponent<TextMesh>().text);
		Harness.Type("click Currency", "wait 0.2");
		Assert.Equal(MenuState.Laboratory, menu.State);
		Assert.NotNull(EngineHost.Find("LabDNAScroll"));
		Assert.Null(EngineHost.Find("LabPowerUpScroll"));
		Assert.Equal(new Vector3(60f, 0f, -10f), EngineHost.Find("LabCamera").transform.localPosition);
		Harness.Type("wait 0.5", "click BackButton", "wait 0.2");
		Assert.Equal(MenuState.MainMenu, menu.State);
		Harness.Type("wait 0.5", "click CloseButton");
		Assert.True(menu.DialogFlag);
		Assert.Null(EngineHost.Find("UIClose"));
		Assert.Equal("exit", menu.Animator.GetState(4));
		Harness.Type("click BackButton", "wait 0.2");
		Assert.Equal(MenuState.MainMenu, menu.State);
		noException();
	}

	// J3: back from a run the menu opens on its main screen, whose Play button starts the next run.
	[Fact]
	public void MainMenuComesBackFromARunAndPlays()
	{
		PlayerData.DailyChallenge = PlayerData.generateDailyChallenge(0, -1);
		Harness.StartRun();
		Harness.Type("esc", "click MainMenu", "wait 0.5", "click Yes");
		Assert.True(Harness.WaitFor(() => EngineHost.SceneName == "Main Menu", 3f), "stayed in " + EngineHost.SceneName);
		Assert.Equal(MenuState.MainMenu, EngineHost.Find("MainMenu").GetComponent<MainMenu>().State);
		Assert.False(StatePlayer.MenuFlag);
		Harness.Type("wait 0.5", "click PlayButton");
		Assert.True(Harness.WaitFor(() => EngineHost.SceneName == "level Transition", 1f), "Play did not start a run");
		Assert.True(Harness.WaitFor(() => Harness.Runner != null && Harness.Runner.State == CharaState.Run, 10f));
		noException();
	}

	// J28: a challenge just completed (New) opens its dialog over the main menu and blocks the buttons; its button
	// pays the reward once, counts the completion, saves, and gives the buttons back.
	[Fact]
	public void DailyChallengeRewardIsClaimedInTheMainMenu()
	{
		PlayerData.DailyChallenge = PlayerData.generateDailyChallenge(0, -1);
		PlayerData.DailyChallenge.addValue(PlayerData.DailyChallenge.MaxValue);
		PlayerData.CoinCount = 0;
		PlayerData.DNACount = 0;
		PlayerData.DailyCompleteCount = 0;
		Harness.Boot("Main Menu");
		Harness.Type("wait 0.1");
		MainMenu menu = EngineHost.Find("MainMenu").GetComponent<MainMenu>();
		Assert.True(menu.DialogFlag);
		Harness.Type("click Currency", "wait 0.2", "click PlayButton", "wait 0.2");
		Assert.Equal(MenuState.Front, menu.State);
		Assert.Equal("Main Menu", EngineHost.SceneName);
		Harness.Type("click ClaimButton");
		Assert.Null(EngineHost.Find("DialogDailyChallenge"));
		Assert.Equal(PlayerData.DailyChallenge.RwrdAmount, PlayerData.CoinCount + PlayerData.DNACount);
		Assert.Equal(DailyChallengeStatus.Completed, PlayerData.DailyChallenge.Status);
		Assert.Equal(1, PlayerData.DailyCompleteCount);
		PlayerData.DailyCompleteCount = 0;
		XMLManager.readData();
		Assert.Equal(1, PlayerData.DailyCompleteCount);
		Harness.Type("click Currency", "wait 0.2");
		Assert.Equal(MenuState.Laboratory, menu.State);
		noException();
	}

	// J32: a purchased product read from the save unlocks its character at boot, and the run is played with it.
	[Fact]
	public void PurchasedProductUnlocksItsCharacter()
	{
		Harness.Boot("level Transition");
		IAPProduct product = PlayerData.IAPProductDatas.Find(p => p.ProductKey == "character_vexa");
		product.IsActivated = true;
		StatePlayer.SelectedCharacter = 2;
		XMLManager.writeData();
		product.IsActivated = false;
		PlayerData.CharacterDatas[2].Status = ItemStatus.Unbought;
		StatePlayer.SelectedCharacter = 0;
		Startup.Boot(1, "Level 1", -1);
		try {
			Assert.True(product.IsActivated);
			Assert.Equal(ItemStatus.Unlocked, PlayerData.CharacterDatas[2].Status);
			Assert.Equal(2, StatePlayer.SelectedCharacter);
			// Vexa's AutoRevive skill
			Assert.Equal(1, StatePlayer.ReviveCount);
			Assert.True(Harness.WaitFor(() => Harness.Runner != null, 5f));
			Assert.StartsWith("Chara_2", Harness.Runner.AnimationSprite.name);
			noException();
		}
		finally {
			product.IsActivated = false;
			PlayerData.CharacterDatas[2].Status = ItemStatus.Unbought;
		}
	}
}
