using UnityEngine;
using System.Collections.Generic;

/*
 * GameScoreKeeper
 * An enemy is a GameObject tagged with its kind, and a kill takes it out of the level, so the
 * kills of a kind are how many the level started with less how many it still holds.
 * */
public class GameScoreKeeper {
	public static int deaths = 0;
	public static int buzzerTotal = 0;
	public static int spiderTotal = 0;
	public static int mechTotal = 0;
	
	private static string[] kinds = { "KamikazeBuzzer", "EnemySpider", "EnemyMech", "ConfusedEnemyMech" };
	private static Dictionary<string, int> started = new Dictionary<string, int>();
	
	// Called when a level starts.
	public static void init() {
		deaths = 0;
		foreach(string kind in kinds) {
			started[kind] = GameObject.FindGameObjectsWithTag(kind).Length;
		}
		buzzerTotal = started["KamikazeBuzzer"];
		spiderTotal = started["EnemySpider"];
		mechTotal = started["EnemyMech"] + started["ConfusedEnemyMech"];
	}
	
	public static int getKills(string kind) {
		return started[kind] - GameObject.FindGameObjectsWithTag(kind).Length;
	}
	
	// Every kill is worth 100 points, whatever its kind.
	public static int getPoints() {
		int points = 0;
		foreach(string kind in kinds) {
			points += 100 * getKills(kind);
		}
		return points;
	}
}
