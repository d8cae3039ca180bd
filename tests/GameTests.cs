// One short test a job of shared/jobs.md, then the rules that the jobs rest on. Each builds its scene with the
// example's builders and runs frames on a seeded track; the stand-in engine is static, so all stay in this class,
// which runs its tests one at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameTests
{
	/// <summary>
	/// attackTiles lies inside enemyTiles, and Fit checks it first, so tile 22 gets RightArrow
	/// while tile 21 gets DownArrow.
	/// </summary>
	static readonly int[] jumpTiles = { 2, 8, 16, 17, 18, 19, 20, 30, 40, 56, 57 };
	static readonly int[] slideTiles = { 7, 58 };
	static readonly int[] enemyTiles = { 21, 22, 23, 24, 31, 32, 33, 34, 41, 42, 43, 44, 59, 60 };
	static readonly int[] attackTiles = { 22, 32, 42 };

	static camscript cam => stat.cams;
	static playerscr linda => stat.pcs;
	static float Z => linda.transform.position.z;

	// Scene 1 after its first frame: the menu.
	static void Menu(int seed)
	{
		// Seeding the shared generator before the scene is built gives a seed the same track every
		// time.
		UnityEngine.Random.InitState(seed);
		Scenes.Register();
		// Engine.Start resets time scale, input, the ad skip and pending end-of-frame calls, so no
		// test sees state left by another.
		Engine.Start(1);
		Engine.Frame();
	}

	static void Run(int seed)
	{
		Menu(seed);
		// gRun is called as its button would be, and one frame passes before the caller checks
		// anything.
		cam.gRun();
		Engine.Frame();
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Engine.Frame();
	}

	// The key that the tile takes: Up to jump, Down to slide, Right to attack.
	static KeyCode Fit(int tile) =>
		jumpTiles.Contains(tile) ? KeyCode.UpArrow : attackTiles.Contains(tile) ? KeyCode.RightArrow
		: slideTiles.Concat(enemyTiles).Contains(tile) ? KeyCode.DownArrow : KeyCode.None;

	/// <summary>
	/// A strategy that never presses, used to end a run at the first tile that needs an action.
	/// </summary>
	static KeyCode Nothing(int tile) => KeyCode.None;

	// Runs up to n frames while Linda runs, pressing the key that press gives for the tile she nears.
	static void Play(int n, Func<int, KeyCode> press)
	{
		// n is only an upper bound: the loop ends as soon as the run is left, so callers check
		// cam.scene themselves.
		for (int i = 0; i < n && cam.scene == 2; i++)
		{
			// Presses only when cam.apos is 5 or more units into its tile: apos 13.2 gives 5.2 and
			// presses, apos 10 gives 2 and does not.
			if (cam.apos % 8 >= 5)
				Input.pressed = press(cam.tID(0));
			Engine.Frame();
		}
	}

	static void PlayUntil(Func<bool> done)
	{
		// The 5000 cap ends the loop if done never comes, and a run that ends first makes the
		// assert below fail.
		for (int i = 0; i < 5000 && !done() && cam.scene == 2; i++)
			Play(1, Fit);
		Assert.True(done());
	}

	[Fact]
	public void TouchOnTheLogoLoadsTheGame()
	{
		Scenes.Register();
		Engine.Start(0);
		// The lamp's intensity is expected to follow the logo's x scale, here 0.4.
		Scenes.logo.transform.localScale = new Vector3(0.4f, 1, 1);
		Engine.Frame();
		Assert.Equal(0.4f, Scenes.lamp.intensity);
		Assert.False(Scenes.logo.loadingbar.activeSelf);
		Input.touchCount = 1;
		Engine.Frame();
		Assert.True(Scenes.logo.loadingbar.activeSelf);
		Frames(5);
		Assert.True(Scenes.logo.pbar.rectTransform.localScale.x > 0);
		// The load's progress grows 0.05 a frame and the scene loads at 0.9, after about 18
		// frames; loading marks every old object destroyed, which makes Scenes.logo false.
		Frames(25);
		Assert.False(Scenes.logo);
		Assert.True(Scenes.cam);
	}

	[Fact]
	public void TheMenuCyclesTheFireLogoAndPlaysItsMusic()
	{
		Menu(1);
		var logo = cam.firelogo.sprite;
		Frames(10);
		Assert.NotSame(logo, cam.firelogo.sprite);
		var sound = linda.GetComponent<AudioSource>();
		Assert.Same(linda.aclip[7], sound.clip);
		Assert.True(sound.isPlaying);
	}

	[Fact]
	public void LindaSpeedsUpToHerTopSpeedAndShowsHerDistance()
	{
		Run(1);
		while (Z < 20)
		{
			// Read before the frame: the text after it must show the whole units of this value, so
			// apos 12.7 shows 12.
			int distance = (int)cam.apos;
			Engine.Frame();
			Assert.InRange(linda.Lindaspeed, 1, linda.MaxLindaspeed);
			Assert.Equal(distance.ToString(), linda.distancetext.text);
		}
		Assert.Equal(7, linda.Lindaspeed);
	}

	[Fact]
	public void TilesAreLaidEightApartAheadAndRemovedTwentyBehind()
	{
		Run(1);
		Play(600, Fit);
		Assert.Equal(2, cam.scene);
		var laid = UnityEngine.Object.FindObjectsOfType<tilescr>().Where(t => t.gameObject.name != "basetile")
			.Select(t => t.transform.position.z).Distinct().OrderBy(z => z).ToList();
		// Neighbouring laid tiles must be exactly 8 apart, the oldest 12 to just under 20 behind
		// Linda, the newest 19 to 28 ahead.
		Assert.All(laid.Zip(laid.Skip(1), (a, b) => b - a), gap => Assert.Equal(8, gap));
		Assert.InRange(laid.First(), Z - 19.9f, Z - 12);
		Assert.InRange(laid.Last(), Z + 19, Z + 28);
	}

	[Fact]
	public void AnActionHoldsForEightUnitsAndBlocksTheButtonsForASecond()
	{
		Run(1);
		Frames(10);
		int until = (int)cam.apos + 8;
		Input.pressed = KeyCode.UpArrow;
		Engine.Frame();
		for (int frame = 1; frame <= 60; frame++)
		{
			float before = cam.apos;
			Engine.Frame();
			// Up is expected to make the action read 2 until cam.apos passes the press point plus
			// 8, then 0.
			Assert.Equal(before > until ? 0 : 2, linda.getmyaction());
			// Frames 48 to 50 sit around one second (50 frames of 0.02 s) and are not checked;
			// before them all three buttons must be off, after them all on.
			if (frame < 48 || frame > 50)
				Assert.Equal(frame > 50, linda.bjump.enabled && linda.bslide.enabled && linda.battack.enabled);
		}
	}

	[Fact]
	public void RunningWithoutActionDiesAtTheFirstTileThatNeedsOne()
	{
		Run(1);
		Play(3000, Nothing);
		Assert.NotEqual(KeyCode.None, Fit(cam.tID(0)));
		Assert.True(cam.lostpanel.activeSelf);
		Assert.Equal(((int)cam.apos).ToString(), cam.scoretext.text);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void AnEnemyAttacksDiesLeavesAnEffectForTwoSecondsAndIsParked()
	{
		Run(1);
		var enemies = new[] { cam.demon1, cam.demon2, cam.zombie1, cam.zombie2 };
		PlayUntil(() => enemies.Any(e => e.transform.position.y == 0));
		var enemy = enemies.First(e => e.transform.position.y == 0);
		var animator = enemy.GetComponent<Animator>();
		PlayUntil(() => animator.state.StartsWith("actionattack"));
		Assert.Equal(cam.linanim.speed, animator.speed);
		PlayUntil(() => enemy.transform.position.y == 1000);
		var effect = UnityEngine.Object.FindObjectsOfType<dpsscr>().Single(d => d.gameObject.name == enemy.name + " dps");
		Play(95, Fit);
		Assert.True(effect);
		Play(10, Fit);
		Assert.False(effect);
	}

	[Fact]
	public void EscapePausesResumeRunsOnAndEscapeWhilePausedQuits()
	{
		Run(1);
		Frames(20);
		Input.pressed = KeyCode.Escape;
		Engine.Frame();
		float z = Z;
		// With time scale 0, deltaTime is 0, so Z must not move while paused.
		Frames(10);
		Assert.False(Application.quitting);
		Assert.True(cam.pausepanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(z, Z);
		cam.gResume();
		Frames(10);
		Assert.InRange(Z, z + 0.1f, z + 3);
		// The first Escape pauses again without quitting; the second, while paused, quits.
		Input.pressed = KeyCode.Escape;
		Engine.Frame();
		Assert.False(Application.quitting);
		Input.pressed = KeyCode.Escape;
		Engine.Frame();
		Assert.True(Application.quitting);
	}

	[Fact]
	public void AWatchedVideoResumesTheRunOnceASkippedOneEndsIt()
	{
		Run(1);
		Play(3000, Nothing);
		Assert.True(cam.adbtn.activeSelf);
		float z = Z;
		cam.gAd();
		Engine.Frame();
		Assert.True(cam.pausepanel.activeSelf);
		cam.gResume();
		Play(3000, Nothing);
		Assert.True(Z > z && cam.lostpanel.activeSelf);
		// A second death in the same run is expected to offer no video.
		Assert.False(cam.adbtn.activeSelf);

		// skipNext makes the next video count as skipped, and Watch clears it again.
		Run(3);
		Play(3000, Nothing);
		Advertisement.skipNext = true;
		cam.gAd();
		Engine.Frame();
		Assert.True(cam.againpanel.activeSelf);
		Assert.Equal(-1, linda.transform.position.y);
		var sound = linda.GetComponent<AudioSource>();
		Assert.Same(linda.aclip[2], sound.clip);
		Assert.True(sound.isPlaying);
	}

	[Fact]
	public void DecliningRemovesTheTrackAndPlayAgainStartsAnew()
	{
		Run(1);
		Play(3000, Nothing);
		cam.gDontAd();
		Engine.Frame();
		Assert.Equal(new[] { "basetile" }, UnityEngine.Object.FindObjectsOfType<tilescr>().Select(t => t.gameObject.name));
		cam.gAgain();
		Frames(2);
		Assert.Equal(2, cam.scene);
		Assert.InRange(Z, 0, 0.1f);
	}

	[Fact]
	public void AnimationEventsPlayTheirSounds()
	{
		Run(1);
		var sound = linda.GetComponent<AudioSource>();
		// SendMessage reaches AnimEv on every script of Linda's object by name, as an animation
		// event would.
		linda.gameObject.SendMessage("AnimEv", 3);
		Assert.Same(linda.aclip[6], sound.clip);
		linda.gameObject.SendMessage("AnimEv", 0);
		Assert.Same(linda.aclip[3], sound.clip);
	}

	[Fact]
	public void EachTileTakesItsOwnAction()
	{
		Run(1);
		// Down on a jump tile must kill, showing diedpic[0].
		Play(5000, tile => jumpTiles.Contains(tile) ? KeyCode.DownArrow : Fit(tile));
		Assert.Contains(cam.tID(0), jumpTiles);
		Assert.Same(cam.diedpic[0], cam.deathimg.sprite);

		Run(6);
		Play(5000, tile => slideTiles.Contains(tile) ? KeyCode.UpArrow : Fit(tile));
		Assert.Contains(cam.tID(0), slideTiles);

		Run(1);
		int met = 0;
		Play(1500, tile =>
		{
			if (!enemyTiles.Contains(tile))
				return Fit(tile);
			met++;
			// Attacking every enemy tile, not only attackTiles, must let the run go on.
			return KeyCode.RightArrow;
		});
		Assert.True(met > 0 && cam.scene == 2);

		Run(1);
		Play(5000, tile => enemyTiles.Contains(tile) ? KeyCode.None : Fit(tile));
		Assert.Contains(cam.tID(0), enemyTiles);
		// The death picture is picked by the tile id's last digit: tile 33 shows diedpic[3].
		Assert.Same(cam.diedpic[cam.tID(0) % 10], cam.deathimg.sprite);
	}

	[Fact]
	public void EachAreaClosesBeforeThePlainAndObstaclesAndEnemiesAreFollowedByAFreeTile()
	{
		Run(1);
		var laid = new List<int>();
		for (int i = 0; i < 6000 && cam.scene == 2; i++)
		{
			int next = cam.nextpos;
			Play(1, Fit);
			// A change of nextpos means a tile was laid; tID(3) is recorded as that new tile.
			if (cam.nextpos != next)
				laid.Add(cam.tID(3));
		}
		// Each area's opening tile maps to the tiles that may close it.
		var exits = new Dictionary<int, int[]> { [9] = new[] { 10, 12 }, [11] = new[] { 10, 12 }, [5] = new[] { 6 }, [54] = new[] { 55 } };
		int[] open = null;
		for (int i = 0; i < laid.Count; i++)
		{
			if (open != null && open.Contains(laid[i]))
				open = null;
			else if (exits.ContainsKey(laid[i]) || laid[i] <= 2 || laid[i] >= 19 && laid[i] <= 24)
				Assert.Null(open);
			if (exits.ContainsKey(laid[i]))
				open = exits[laid[i]];
			if (Fit(laid[i]) != KeyCode.None && i + 1 < laid.Count)
				Assert.Equal(KeyCode.None, Fit(laid[i + 1]));
		}
		// All four openers must appear, so every area was checked.
		Assert.Equal(4, laid.Where(exits.ContainsKey).Distinct().Count());
	}

	[Fact]
	public void TheTopSpeedGrowsByOneEveryTwentyTiles()
	{
		Run(1);
		// Twenty tiles of 8 units are 160 units: the top speed is 7 up to there, 8 past it and 9
		// past 320.
		PlayUntil(() => cam.apos >= 159);
		Assert.Equal(7, linda.MaxLindaspeed);
		PlayUntil(() => cam.apos >= 161);
		Assert.Equal(8, linda.MaxLindaspeed);
		PlayUntil(() => cam.apos >= 321);
		Assert.Equal(9, linda.MaxLindaspeed);
	}

	[Fact]
	public void TheInterstitialShowsAtTheFirstTwoRunsThenEveryThird()
	{
		Run(1);
		for (int run = 1; run <= 5; run++)
		{
			// showad must be true before runs 1, 2 and 5 and false before 3 and 4, and false after
			// each decline.
			Assert.Equal(run != 3 && run != 4, cam.showad);
			Play(3000, Nothing);
			cam.gDontAd();
			Engine.Frame();
			Assert.False(cam.showad);
			cam.gAgain();
			Engine.Frame();
		}
	}
}
