// One short test a job, each a new game through the example host's levels and commands, then the rules
// that the jobs rest on. The engine's state is static, so the tests run one at a time.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// Clears the saved prefs so no test sees another test's progress, then saves the starting
	/// coins under "count".
	/// </summary>
	static string NewGame (int coins = 0)
	{
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("count", coins);
		return Game.Launch ();
	}
	
	static string Run (params string[] commands)
	{
		string state = null;
		foreach (string command in commands)
			state = Game.Run (command);
		return state;
	}
	
	/// <summary>
	/// Each "enter Enemy" is one hit.
	/// </summary>
	static string Hits (int count)
	{
		return Run (Enumerable.Repeat ("enter Enemy", count).ToArray ());
	}
	
	/// <summary>
	/// The words of one line of the state: the shown objects or the animation flags.
	/// </summary>
	static string[] Words (string state, string line)
	{
		// Throws if the state has no line of that name.
		return state.Split ('\n').First (text => text.StartsWith (line + ":")).Split (' ').Skip (1).ToArray ();
	}
	
	[Fact]
	public void NewGameShowsDefaultsAndASecondLaunchRestoresProgress ()
	{
		string state = NewGame ();
		Assert.Contains ("level: Class 3-4", state);
		Assert.Contains ("coins 0 | health 100 |", state);
		Assert.Equal (new[] { "JoyStick_1", "Heart_1", "Heart_2", "Heart_3", "Heart_4", "Knife", "SenpaiSlave" }, Words (state, "shown"));
		
		// The axe (Buy_2) costs 320, leaving 680. The top pants and the first gift take 530 more,
		// leaving 150.
		NewGame (1000);
		Run ("press Buy_2", "press Buypants_4", "press Heartpart_1");
		state = Game.Launch ();
		Assert.Contains ("coins 150 |", state);
		Assert.Contains ("BuyAxe", Words (state, "shown"));
		Assert.DoesNotContain ("Knife", Words (state, "shown"));
		Assert.Contains ("Sold_1", Words (state, "shown"));
		// The saved pants still apply after the relaunch: a hit costs 1, not 4.
		Assert.Contains ("health 99 |", Hits (1));
	}
	
	[Fact]
	public void TheStickWalksAlongTheFacingAndTurnsWithTheCameraBehind ()
	{
		NewGame ();
		// Speed 5 for one second moves z from -6 to -1. The camera sits 3 up and 6 behind.
		string state = Run ("stick 0 1", "wait 1");
		Assert.Contains ("player: (10.00, 1.00, -1.00) yaw 0.0; camera: (10.00, 4.00, -7.00)", state);
		Assert.Contains ("Player.Speed", Words (state, "flags"));
		// A sideways stick only turns the player: 30 degrees in ten frames. The camera sits at
		// player + rotation × (0, 3, -6): x = 10 - 6 sin 30° = 7, z = -1 - 6 cos 30° = -6.20.
		state = Run ("stick 1 0", "wait 0.2");
		Assert.Contains ("player: (10.00, 1.00, -1.00) yaw 30.0; camera: (7.00, 4.00, -6.20)", state);
		
		// A camera that starts behind a player already turned stays where it was placed.
		Run ("release");
		CameraController.Camera_1.gameObject.SendMessage ("Start");
		Assert.Contains ("yaw 30.0; camera: (7.00, 4.00, -6.20)", Run ("wait 0.02"));
	}
	
	[Fact]
	public void CoinsAndDiamondsAddTheirValueAndAreSaved ()
	{
		NewGame ();
		// A coin adds 10 and a diamond 50.
		string state = Run ("enter Coin_1", "enter Diamond_1");
		Assert.Contains ("coins 60 |", state);
		Assert.Contains ("sound: Coin", state);
		// A picked coin is no longer found.
		Assert.StartsWith ("error:", Run ("enter Coin_1"));
		Assert.Contains ("coins 60 |", Game.Launch ());
	}
	
	[Fact]
	public void ShopTabsShowOneStoreAndCloseHidesEveryTablet ()
	{
		NewGame ();
		Assert.Contains ("Weapons", Words (Run ("press WeaponStores"), "shown"));
		string[] shown = Words (Run ("press UnderpantsStore"), "shown");
		Assert.Contains ("Underpants", shown);
		Assert.DoesNotContain ("Weapons", shown);
		shown = Words (Run ("press WeddingStore", "press BuyBatBut", "press BuyPants2But", "press BuyRings"), "shown");
		Assert.Contains ("Wedding", shown);
		Assert.DoesNotContain ("Underpants", shown);
		Assert.Contains ("BatTablet", shown);
		Assert.Contains ("Pants_2", shown);
		Assert.Contains ("RingsPanel", shown);
		shown = Words (Run ("press Close"), "shown");
		Assert.Empty (shown.Intersect (new[] { "BatTablet", "Pants_2", "RingsPanel" }));
	}
	
	[Fact]
	public void WeaponShopSellsAtItsPricesAndSavesTheWeapon ()
	{
		// The bat costs 210 (700 → 490) and the axe 320 (490 → 170). The katana costs 400, more
		// than the 170 left.
		NewGame (700);
		string state = Run ("press Buy_1");
		Assert.Contains ("coins 490 |", state);
		Assert.Contains ("BuyBat", Words (state, "shown"));
		state = Run ("press Buy_2");
		Assert.Contains ("coins 170 |", state);
		Assert.Contains ("BuyAxe", Words (state, "shown"));
		Assert.DoesNotContain ("BuyBat", Words (state, "shown"));
		Assert.Contains ("NotEnoughMoney", Words (Run ("press Buy_3"), "shown"));
		Assert.DoesNotContain ("NotEnoughMoney", Words (Run ("press NotEnoughMoneyClose"), "shown"));
		Assert.Contains ("BuyAxe", Words (Game.Launch (), "shown"));
	}
	
	[Fact]
	public void PantsLowerTheDamageAtOnce ()
	{
		// 650 buys pants tiers 2 to 4 exactly. Each tier lowers a hit's cost by one: 3, then 2,
		// then 1.
		NewGame (650);
		Run ("press Buypants_2");
		Assert.Contains ("health 97 |", Hits (1));
		Run ("press Buypants_3");
		Assert.Contains ("health 95 |", Hits (1));
		Run ("press Buypants_4");
		Assert.Contains ("coins 0 | health 94 |", Hits (1));
	}
	
	[Fact]
	public void AllFourGiftsBringThePetOnTheNextLevelLoad ()
	{
		NewGame (800);
		string[] shown = Words (Run ("press Heartpart_1", "press Heartpart_2", "press Heartpart_3", "press Heartpart_4"), "shown");
		Assert.Contains ("Sold_4", shown);
		Assert.DoesNotContain ("Heart_4", shown);
		Assert.DoesNotContain ("SenpaiPet", shown);
		shown = Words (Run ("enter Hall", "press LapTop"), "shown");
		Assert.Contains ("SenpaiPet", shown);
		Assert.Contains ("SenpaiSlave", shown);
		shown = Words (Run ("enter Class 3-4", "press LapTop"), "shown");
		Assert.Contains ("SenpaiPet", shown);
		Assert.DoesNotContain ("SenpaiSlave", shown);
	}
	
	[Fact]
	public void AttackStopsThePlayerAndArmsOnlyDuringTheAttack ()
	{
		NewGame ();
		SphereCollider knife = GameObject.Find ("Knife").GetComponent<SphereCollider> ();
		Run ("press DontAttack");
		Assert.False (knife.enabled);
		// While attacking, the stick does not move the player.
		string state = Run ("press Attack", "stick 0 1", "wait 1");
		Assert.True (knife.enabled);
		Assert.Contains ("Player.Hit", Words (state, "flags"));
		Assert.Contains ("player: (10.00, 1.00, -6.00)", state);
		state = Run ("press DontAttack", "wait 1");
		Assert.False (knife.enabled);
		Assert.DoesNotContain ("Player.Hit", Words (state, "flags"));
		Assert.Contains ("player: (10.00, 1.00, -1.00)", state);
	}
	
	[Fact]
	public void AnEnemyHitCostsHealthAndLeavesBloodForFiveSeconds ()
	{
		NewGame ();
		// One hit costs 4 from 100.
		string state = Hits (1);
		Assert.Contains ("health 96 |", state);
		Assert.Contains ("sound: Attack", state);
		// The blood goes between 4.9 and 5.1 seconds after the hit.
		Assert.Contains ("Blood(Clone)", Words (Run ("wait 4.9"), "shown"));
		Assert.DoesNotContain ("Blood(Clone)", Words (Run ("wait 0.2"), "shown"));
	}
	
	[Fact]
	public void DeathShowsGameOverAndGameOverRevivesOnTheFirstLevel ()
	{
		NewGame (50);
		// The player walks 2 units first, so the respawn at z -6 shows as a move back.
		Run ("stick 0 1", "wait 0.4", "release");
		// 25 hits × 4 = 100 kills the player. Coins drop to 0 and health reads 100 again.
		string state = Hits (25);
		Assert.Contains ("coins 0 | health 100 |", state);
		Assert.Contains ("Player.Death", Words (state, "flags"));
		Assert.Contains ("GameOverTablet", Words (state, "shown"));
		Assert.DoesNotContain ("JoyStick_1", Words (state, "shown"));
		// Death slows time to a tenth.
		Assert.Equal (0.1f, Time.timeScale);
		
		state = Run ("press GameOver");
		Assert.Contains ("player: (10.00, 1.00, -6.00)", state);
		Assert.DoesNotContain ("GameOverTablet", Words (state, "shown"));
		Assert.Equal (1f, Time.timeScale);
		// The death flag clears between 2.9 and 3.1 seconds after GameOver.
		Assert.Contains ("Player.Death", Words (Run ("wait 2.9"), "flags"));
		state = Run ("wait 0.2", "stick 0 1", "wait 1");
		Assert.DoesNotContain ("Player.Death", Words (state, "flags"));
		Assert.Contains ("JoyStick_1", Words (state, "shown"));
		Assert.Contains ("player: (10.00, 1.00, -1.00)", state);
		Assert.Contains ("coins 0 |", Game.Launch ());
	}
	
	[Fact]
	public void ScoreCountsUpAndTheScoreDeskShowsTheHighScore ()
	{
		NewGame ();
		// Each UpdateScore adds 100.
		Assert.Contains ("Current Score: 100", Run ("press UpdateScore"));
		string state = Run ("enter ScoreDesk", "press LapTop");
		Assert.Contains ("ScoreResultPanel", Words (state, "shown"));
		// Nothing has been saved yet, so the high score is 0.
		Assert.Contains ("Your HighScore: 0", state);
		Assert.DoesNotContain ("ScoreResultPanel", Words (Run ("press CloseScoreTablet"), "shown"));
	}
	
	[Fact]
	public void ZonesOfferTheirActionAndDoorsLoadTheirLevel ()
	{
		NewGame ();
		string[][] zones = { new[] { "Diary", "Diary" }, new[] { "ScoreDesk", "Score" }, new[] { "ExitGame", "Exit Game" }, new[] { "ToGym", "WC" },
			new[] { "Locker room", "Locker room" }, new[] { "Hall", "Hall" }, new[] { "Class 3-4", "Class 3-4" } };
		foreach (string[] zone in zones)
		{
			string state = Run ("enter " + zone[0]);
			Assert.Contains ("interact: " + zone[1] + "\n", state);
			Assert.Contains ("InteractButton", Words (state, "shown"));
			Assert.DoesNotContain ("InteractButton", Words (Run ("leave " + zone[0]), "shown"));
		}
		Assert.Contains ("Internet", Words (Run ("enter Diary", "press LapTop"), "shown"));
		Assert.DoesNotContain ("Internet", Words (Run ("press CloseInternet", "leave Diary"), "shown"));
		
		string arrival = Run ("enter ToGym", "press LapTop");
		Assert.Contains ("level: Bathroom", arrival);
		Assert.Contains ("player: (-5.00, 1.00, 17.00)", arrival);
		Assert.DoesNotContain ("InteractButton", Words (arrival, "shown"));
		// With no zone entered, LapTop changes nothing.
		Assert.Equal (arrival, Run ("press LapTop"));
		Assert.Equal ("quit", Run ("enter ExitGame", "press LapTop"));
	}
	
	[Fact]
	public void SenpaiHealsOnePointASecondWhileThePlayerStays ()
	{
		NewGame ();
		Hits (2);
		// Two hits leave 92. One point a second gives 94 after 2.1 seconds.
		string state = Run ("enter SenpaiSlave", "wait 2.1");
		Assert.Contains ("health 94 |", state);
		Assert.Contains ("partickle", Words (state, "shown"));
		Assert.DoesNotContain ("partickle", Words (Run ("leave SenpaiSlave"), "shown"));
		string health = Run ("wait 1.5").Split ('|')[1];
		// After leaving, health no longer rises.
		Assert.Equal (health, Run ("wait 3").Split ('|')[1]);
	}
	
	[Fact]
	public void SenpaiFollowsThePlayerAndIdlesNearIt ()
	{
		string state = NewGame ();
		Assert.Contains ("senpai: SenpaiSlave (13.00, 1.00, -3.00)", state);
		Assert.DoesNotContain ("SenpaiSlave.Idle", Words (Run ("wait 0.5"), "flags"));
		state = Run ("wait 1");
		// Senpai starts 3 right of and 3 ahead of the player and reaches the player's spot within
		// 1.5 seconds.
		Assert.Contains ("senpai: SenpaiSlave (10.00, 1.00, -6.00)", state);
		Assert.Contains ("SenpaiSlave.Idle", Words (state, "flags"));
		Assert.DoesNotContain ("SenpaiSlave.Idle", Words (Run ("stick 0 1", "wait 2"), "flags"));
	}
	
	[Fact]
	public void PlayerCameraAndMenuSurviveLevelLoadsOnce ()
	{
		NewGame ();
		PlayerController player = PlayerController.Player_1;
		// Coins, the open shop tab and the player itself carry over into Hall.
		Run ("enter Coin_1", "press WeaponStores", "enter Hall", "press LapTop");
		string state = Run ("wait 0.02");
		Assert.Contains ("level: Hall", state);
		Assert.Contains ("coins 10 |", state);
		Assert.Contains ("Weapons", Words (state, "shown"));
		Assert.Contains ("player: (-3.00, 1.00, -28.00) yaw 0.0; camera: (-3.00, 4.00, -34.00)", state);
		Assert.Same (player, PlayerController.Player_1);
		// The rebuilt level adds its own player, camera and menu; only one of each may remain.
		foreach (string name in new[] { "Player", "Main Camera", "Shop Menu" })
			Assert.Single (Engine.Scene, go => go.name == name);
	}
	
	[Fact]
	public void ExactlyEnoughCoinsBuysAndOneShortKeepsThem ()
	{
		NewGame (399);
		string state = Run ("press Buy_3");
		Assert.Contains ("coins 399 |", state);
		Assert.Contains ("NotEnoughMoney", Words (state, "shown"));
		NewGame (400);
		state = Run ("press Buy_3");
		Assert.Contains ("coins 0 |", state);
		Assert.Contains ("Buykatana", Words (state, "shown"));
		Assert.DoesNotContain ("NotEnoughMoney", Words (state, "shown"));
	}
	
	[Fact]
	public void EachSavedPantsTierGivesItsDamage ()
	{
		// Each pair is a saved tier and the health after one hit. Tier 7 is past the pants tiers
		// and costs the base 4.
		int[][] tiers = { new[] { 0, 96 }, new[] { 1, 97 }, new[] { 2, 98 }, new[] { 3, 99 }, new[] { 7, 96 } };
		foreach (int[] tier in tiers)
		{
			NewGame ();
			// This is set after NewGame's launch, so the next launch reads it.
			PlayerPrefs.SetInt ("PantsInt", tier[0]);
			Game.Launch ();
			Assert.Contains ("health " + tier[1] + " |", Hits (1));
		}
	}
	
	[Fact]
	public void TheHighScoreIsKeptOnlyWhenBeaten ()
	{
		NewGame ();
		Run ("press UpdateScore", "press UpdateScore");
		// Two UpdateScore presses make 200, and dying records it.
		Assert.Contains ("Your HighScore: 200", Hits (25));
		Game.Launch ();
		// A score of 100 in the next run does not replace the 200.
		Run ("press UpdateScore");
		Hits (25);
		Assert.Contains ("Your HighScore: 200", Run ("enter ScoreDesk", "press LapTop"));
	}
	
	[Fact]
	public void HealingStopsAtAHundred ()
	{
		NewGame ();
		Hits (1);
		// One hit leaves 96. Healing stops at 100 and hides the particle.
		string state = Run ("enter SenpaiSlave", "wait 10");
		Assert.Contains ("health 100 |", state);
		Assert.DoesNotContain ("partickle", Words (state, "shown"));
	}
	
	[Fact]
	public void TheWalkingFlagDropsAtRest ()
	{
		NewGame ();
		Run ("stick 0 1", "wait 0.1");
		Assert.DoesNotContain ("Player.Speed", Words (Run ("release", "wait 0.1"), "flags"));
	}
	
	[Fact]
	public void EachDoorPutsThePlayerAtItsLevelsSpawnPoint ()
	{
		NewGame ();
		string[][] doors = { new[] { "Locker room", "Lockerroom", "(-6.00, 2.00, 7.00)" }, new[] { "Hall", "Hall", "(-3.00, 1.00, -28.00)" },
			new[] { "Class 3-4", "Class 3-4", "(10.00, 1.00, -6.00)" } };
		foreach (string[] door in doors)
		{
			string state = Run ("enter " + door[0], "press LapTop");
			Assert.Contains ("level: " + door[1] + "\n", state);
			Assert.Contains ("player: " + door[2], state);
		}
	}
}
