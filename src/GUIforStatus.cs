/*
 * Draws a vertical list of deaths, kills of each enemy kind against their totals, and points. On
 * every OnGUI call it reads these values again from GameScoreKeeper's static members. The skin
 * follows the same 720-pixel height rule as the options menu.
 */
using UnityEngine;

public class GUIforStatus : MonoBehaviour {

	public GUISkin largeFontGUI;
	public GUISkin smallFontGUI;
	int deaths = 0;
	int buzzerKills = 0;
	int spiderKills = 0;
	int mechKills = 0;
	int points = 0;
	int recordedTime = 0;
	
	int lblW = 140;
	
	void OnGUI () {
		
		if(Screen.height >=720) {
			GUI.skin = largeFontGUI;
		} else {
			GUI.skin = smallFontGUI;
		}
		
		deaths = GameScoreKeeper.deaths;
		buzzerKills = GameScoreKeeper.getKills("KamikazeBuzzer");
		spiderKills = GameScoreKeeper.getKills("EnemySpider");
		// Both mech kinds count together against the single mechTotal.
		mechKills = GameScoreKeeper.getKills("EnemyMech")+GameScoreKeeper.getKills("ConfusedEnemyMech");
		
		points = GameScoreKeeper.getPoints();
		
		GUILayout.BeginVertical ();
		GUILayout.Label("Deaths "+deaths);
		GUILayout.Label("Buzzers "+buzzerKills+"/"+GameScoreKeeper.buzzerTotal);
		GUILayout.Label("Spiders "+spiderKills+"/"+GameScoreKeeper.spiderTotal);
		GUILayout.Label("Mechs "+mechKills+"/"+GameScoreKeeper.mechTotal);
		GUILayout.Label("Points "+points);
		
		GUILayout.EndVertical ();
	}
	
	private void makeWindow() {
	}
}
