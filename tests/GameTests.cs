/*
 * Each test starts its level afresh on the shared static engine and sends commands through
 * Program.run, so each command ends in a frame. It then reads positions, clips, GUI lines and
 * option statics straight from that state. begin points PlayerPrefs at a new empty file, so no
 * saved options leak in. until steps frames while its condition is false and fails after 30
 * seconds' worth of steps.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/*
 * GameTests
 * Each test plays the example's levels as the program does, mostly by its typed commands.
 * */
public class GameTests {
	static void begin() {
		PlayerPrefs.path = Path.GetTempFileName();
		Program.start();
		Engine.frame();
	}
	
	static void toLevel1() {
		// LoadLevel takes effect only at the end of the first frame, and the second gives the new
		// level's scripts Awake and Start.
		Application.LoadLevel(1);
		Engine.frame();
		Engine.frame();
	}
	
	static void run(params string[] commands) {
		foreach(string command in commands) {
			Program.run(command);
		}
	}
	
	static GameObject find(string name) {
		return Engine.scene.First(g => g.name == name);
	}
	
	static string playing(string name) {
		return find(name).GetComponent<Animation>().playing;
	}
	
	// Runs frames until done, and gives the seconds that took.
	static float until(Func<bool> done) {
		float seconds = 0f;
		for(; !done(); seconds += Engine.step) {
			Assert.True(seconds < 30f);
			Engine.frame();
		}
		return seconds;
	}
	
	static (int, int, float, float, bool) options() {
		return (OptionsManager.difficulty, OptionsManager.audioOff, OptionsManager.mouseXS, OptionsManager.mouseYS, OptionsManager.fullScreen);
	}
	
	[Fact]
	public void optionsLoadWhatSaveWroteToTheFileAndDefaultsWhenNothingWasSaved() {
		// Changing path drops the cached prefs, so load reads the second, empty file and falls
		// back to the defaults, and then reads the first file again.
		string saved = PlayerPrefs.path = Path.GetTempFileName();
		(OptionsManager.difficulty, OptionsManager.audioOff, OptionsManager.mouseXS, OptionsManager.mouseYS, OptionsManager.fullScreen) = (3, 1, 2f, 9f, true);
		OptionsManager.Save();
		PlayerPrefs.path = Path.GetTempFileName();
		OptionsManager.load();
		Assert.Equal((1, 0, 5f, 5f, false), options());
		PlayerPrefs.path = saved;
		OptionsManager.load();
		Assert.Equal((3, 1, 2f, 9f, true), options());
	}
	
	[Fact]
	public void killsCountByKindAndScorePointsTheMechKindsShareATotalAndInitStartsAgain() {
		begin();
		toLevel1();
		foreach(string kind in new[] { "KamikazeBuzzer", "EnemyMech", "ConfusedEnemyMech" }) {
			GameObject.Destroy(GameObject.FindGameObjectWithTag(kind));
		}
		// Level 1 starts with 2 buzzers, 2 spiders, 1 mech and 1 confused mech. Destroying one of
		// three kinds gives kills of 1, 0, 1 and 1, a shared mech total of 2, and 3 × 100 = 300
		// points.
		Assert.Equal((1, 0, 1, 1, 2, 300), (GameScoreKeeper.getKills("KamikazeBuzzer"), GameScoreKeeper.getKills("EnemySpider"), GameScoreKeeper.getKills("EnemyMech"), GameScoreKeeper.getKills("ConfusedEnemyMech"), GameScoreKeeper.mechTotal, GameScoreKeeper.getPoints()));
		GameScoreKeeper.deaths = 4;
		GameScoreKeeper.init();
		Assert.Equal((0, 0, 1, 2, 0, 0), (GameScoreKeeper.deaths, GameScoreKeeper.getKills("KamikazeBuzzer"), GameScoreKeeper.buzzerTotal, GameScoreKeeper.spiderTotal, GameScoreKeeper.mechTotal, GameScoreKeeper.getPoints()));
	}
	
	[Fact]
	public void pauseButtonStopsTimeAndCancelLeavesTheCursorShown() {
		begin();
		run("gui pause");
		Assert.Equal(0f, Time.timeScale);
		run("gui Cancel");
		Assert.True(Screen.showCursor);
	}
	
	[Fact]
	public void startMenuLoadsTheSavedOptionsMutesAndFreesTheCursor() {
		PlayerPrefs.path = Path.GetTempFileName();
		OptionsManager.audioOff = 1;
		OptionsManager.Save();
		OptionsManager.audioOff = 0;
		// The file holds audioOff 1 while the field says 0, and the cursor is hidden and locked
		// before the first frame, so the asserts show what that frame loaded and set.
		Program.start();
		Screen.showCursor = false;
		Screen.lockCursor = true;
		Engine.frame();
		Assert.Equal((1, 0f, true, false), (OptionsManager.audioOff, AudioListener.volume, Screen.showCursor, Screen.lockCursor));
	}
	
	[Fact]
	public void hoverShowsTheHandAndHidesTheCursorUntilThePointerLeaves() {
		begin();
		run("mouse 512 461", "show");
		// The hand is drawn at the mouse with y counted from the top: 768 - 461 = 307. At 0, 0 the
		// ray heads down and left and misses every box.
		Assert.Contains("hand at 512,307", GUI.screen);
		Assert.False(Screen.showCursor);
		run("mouse 0 0", "show");
		Assert.DoesNotContain("hand at 0,768", GUI.screen);
		Assert.True(Screen.showCursor);
	}
	
	[Fact]
	public void clickingStartShowsLoadingAndLoadsLevel1() {
		begin();
		run("mouse 512 461", "down", "up");
		Assert.Equal("Loading .. ", find("Start").GetComponent<TextMesh>().text);
		run("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
	}
	
	[Fact]
	public void clickingOptionsOpensTheOptionsMenu() {
		begin();
		run("mouse 512 307", "down", "up", "show");
		Assert.Contains("[Apply]", GUI.screen);
		Assert.Equal((0f, true), (Time.timeScale, Screen.showCursor));
	}
	
	[Fact]
	public void optionsMenuAppliesOneDifficultyAndTheEditsOutliveTheRun() {
		begin();
		run("key Return");
		Assert.Equal((0f, true), (Time.timeScale, Screen.showCursor));
		// Each command gets its own frame, and clicks nothing took are cleared, so Medium then
		// Hard leaves Hard, which is difficulty 3.
		run("gui Audio Off", "slide 0 8", "slide 1 3", "gui Medium", "gui Hard", "gui Apply", "show");
		Assert.Equal((3, 1, 8f, 3f, false), options());
		Assert.Equal((0f, 1f, false), (AudioListener.volume, Time.timeScale, GUI.screen.Contains("[Apply]")));
		OptionsManager.difficulty = 1;
		// Reassigning the same path drops the cache, so the reload reads the file. Setting
		// difficulty to 1 first means a checked Hard can only come from that file. show only runs
		// the level's first frame.
		PlayerPrefs.path = PlayerPrefs.path;
		Program.start();
		run("show", "key Escape");
		Assert.Equal(new[] { "(x) Audio Off", "slider 0 = 8", "slider 1 = 3", "( ) Easy", "( ) Medium", "(x) Hard" }, GUI.screen.Where(l => l.StartsWith("(") || l.StartsWith("slider")));
	}
	
	[Fact]
	public void optionsMenuResetReloadsAndCancelDropsTheEdits() {
		begin();
		run("key Escape", "gui Medium", "gui Reset", "show");
		Assert.Contains("(x) Easy", GUI.screen);
		run("gui Hard", "gui Cancel");
		Assert.Equal((1, 1f), (OptionsManager.difficulty, Time.timeScale));
		run("key KeypadEnter");
		// Skip(1) passes over the Audio Off toggle, which also starts with "(".
		Assert.Equal(new[] { "(x) Easy", "( ) Medium", "( ) Hard" }, GUI.screen.Where(l => l.StartsWith("(")).Skip(1));
	}
	
	[Fact]
	public void optionsMenuInLevel1LocksTheCursorWhenClosedRestartsAndExits() {
		begin();
		toLevel1();
		run("key Escape");
		Assert.False(Screen.lockCursor);
		run("gui Cancel", "show");
		Assert.True(Screen.lockCursor);
		run("key Escape", "gui Restart");
		Assert.Equal((0, 1f), (Application.loadedLevel, Time.timeScale));
		run("key Escape", "gui Exit");
		Assert.True(Application.quit);
	}
	
	[Fact]
	public void level1AppliesTheAudioOptionLocksTheCursorAndShowsTheScoreInTheSkinOfTheScreen() {
		begin();
		OptionsManager.audioOff = 1;
		GameScoreKeeper.deaths = 5;
		toLevel1();
		Assert.Equal((0f, true), (AudioListener.volume, Screen.lockCursor));
		// Skip(1) passes the line drawn before the skin. The deaths set to 5 show as 0, and a
		// 719-high screen switches to the small skin.
		Assert.Equal(new[] { "skin large", "Deaths 0", "Buzzers 0/2", "Spiders 0/2", "Mechs 0/2", "Points 0" }, GUI.screen.Skip(1));
		run("screen 800 719");
		Assert.Equal("skin small", GUI.screen[1]);
	}
	
	[Fact]
	public void clickOnTheGroundWalksThePlayerThereAndAClickOnNothingChangesNothing() {
		begin();
		toLevel1();
		find("Player").GetComponent<NavMeshAgent>().stoppingDistance = 0.5f;
		// From the camera at (0, 10, -10), x 784 adds (784 - 512) / 384 ≈ 0.71 of right to the
		// forward (0, -0.71, 0.71). The ray skips the rig box it starts in, passes over the wall
		// and meets the ground near (10, 0, 0).
		run("mouse 784 384", "down");
		Assert.Equal("walk_forward", playing("Player"));
		until(() => playing("Player") == "idle");
		Vector3 there = find("Player").transform.position;
		Assert.Equal(10f, there.x, 1f);
		// At the top edge the ray runs level at y 10 and hits nothing.
		run("mouse 512 768", "down", "wait 1");
		Assert.Equal(("idle", there), (playing("Player"), find("Player").transform.position));
	}
	
	[Fact]
	public void walkerIdlesThenWalksBetweenItsStartAndAWaypointAndAClickWalksAtOnce() {
		begin();
		toLevel1();
		Transform walker = find("Walker").transform;
		Vector3 start = walker.position;
		// The ray enters the Walker's box near (-9.7, 0.75, 9.5), before it would reach the
		// ground.
		run("mouse 328 521", "up");
		Assert.Equal("forward", playing("Walker"));
		until(() => playing("Walker") == "awake");
		Assert.Contains(walker.position, new[] { find("Waypoint1").transform.position, find("Waypoint2").transform.position });
		// The idle may last 2 to 20 seconds, and the bounds allow a step of slack on each side.
		Assert.InRange(until(() => playing("Walker") == "forward"), 1.9f, 20.1f);
		until(() => playing("Walker") == "awake");
		Assert.Equal(start, walker.position);
	}
	
	[Fact]
	public void mineBotIdlesThenWalksToItsTargetAndBack() {
		begin();
		toLevel1();
		Transform bot = find("MineBot").transform;
		Vector3 start = bot.position;
		Assert.InRange(until(() => playing("MineBot") == "forward"), 1.9f, 10.1f);
		until(() => playing("MineBot") == "awake");
		Assert.Equal(find("MineTarget").transform.position, bot.position);
		until(() => playing("MineBot") == "forward");
		until(() => playing("MineBot") == "awake");
		Assert.Equal(start, bot.position);
		// With a stopping distance, the agent halts short of the target, and the bot must still
		// reach its awake clip.
		bot.GetComponent<NavMeshAgent>().stoppingDistance = 1f;
		until(() => playing("MineBot") == "forward");
		until(() => playing("MineBot") == "awake");
	}
	
	[Fact]
	public void followCameraKeepsItsPlaceAndMovesToTheWallWhileTheWallIsBetween() {
		begin();
		toLevel1();
		Transform player = find("Player").transform, rig = find("CameraRig").transform, cam = find("Camera").transform;
		run("mouse 784 384", "down", "wait 3");
		Assert.Equal(player.position + new Vector3(0f, 10f, -10f), rig.position);
		// The line from the player near (10, 0, 0) to the rig crosses the wall's face at z -3.5, y
		// 3.5. The next ray starts on that face, so the wall is skipped, and the player walks to
		// about z 6, where the wall no longer blocks the line.
		Assert.Equal(-3.5f, cam.position.z, 0.01f);
		run("mouse 512 561", "down", "wait 3");
		Assert.Equal(rig.position, cam.position);
	}
	
	[Fact]
	public void sensorStaysAtItsParentsOriginFacingThePlayer() {
		begin();
		toLevel1();
		Transform sensor = find("Sensor").transform, player = find("Player").transform;
		sensor.localPosition = new Vector3(1f, 2f, 3f);
		Engine.frame();
		Assert.Equal((find("CameraRig").transform.position, (player.position - sensor.position).normalized), (sensor.position, sensor.forward));
	}
	
	[Fact]
	public void terminalClickTogglesItsMenuAndChoosingAnItemHidesIt() {
		begin();
		toLevel1();
		// The ray enters the Terminal's box near (-3.8, 1, -0.5). Each up is a click that toggles
		// the menu.
		run("mouse 401 394", "up", "show");
		Assert.Equal(new[] { "[Open]", "[Close]" }, GUI.screen.TakeLast(2));
		run("up", "show");
		Assert.DoesNotContain("[Open]", GUI.screen);
		run("up", "gui Close", "show");
		Assert.DoesNotContain("[Open]", GUI.screen);
	}
	
	[Fact]
	public void restoreAudioSetsFullVolumeWhenItsLevelStarts() {
		Engine.start(() => new GameObject("Camera").AddComponent<RestoreAudio>());
		// Engine.start already sets the volume to 1, so the test clears it to show that
		// RestoreAudio restores it.
		AudioListener.volume = 0f;
		Engine.frame();
		Assert.Equal(1f, AudioListener.volume);
	}
	
	[Fact]
	public void testyieldPrintsItsFourLinesInOrder() {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		begin();
		Assert.Equal("1 call \nyielding now\n2 call 1\nyielding done\n", output.ToString());
	}
}
