/*
 * Builds a scene for the level given as the first argument, then steps Host frames until GameData
 * reports the end or the time limit passes (second argument, 300 seconds by default), printing
 * each newly tagged enemy as it appears. Afterwards it prints the count for each enemy name, the
 * end flag and both boss flags.
 */
using System;
using System.Linq;
using UnityEngine;

// Does the engine's part for one level: builds the scene from placeholder objects and plays frames of
// simulated time on the stand-in's Host until the level ends or the seconds are up.
public class Program
{
	public static string[] enemyNames = {"zombie", "bat", "snake", "harpooner", "sherem", "dogman", "ghost", "shielder", "tnt", "chomper", "witcher", "sheremsmall", "pig"};

	public static LevelGenerator buildScene() {
		foreach (string enemyName in enemyNames) {
			new GameObject(enemyName);
		}
		// Bosses start disabled, so Host.frame skips their Start until something enables them.
		new GameObject("boss_eye").AddComponent<Boss_Eye>().enabled = false;
		new GameObject("snowman").AddComponent<Boss_Snowman>().enabled = false;
		GameObject generator = new GameObject("generator");
		// Tests check spawn positions as offsets from this point.
		generator.transform.position = new Vector3(10, -1, 0);
		return generator.AddComponent<LevelGenerator>();
	}

	static void Main(string[] args) {
		GameData.getInstance().cLevel = int.Parse(args[0]);
		float seconds = args.Length > 1 ? float.Parse(args[1]) : 300;
		buildScene();

		int shown = 0;
		while (!GameData.getInstance().isEnd && Host.time < seconds) {
			Host.frame();
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
			// New objects are appended to Host.objects in creation order, so the entries past
			// shown are the ones not yet printed.
			for (; shown < enemies.Length; shown++) {
				Vector3 position = enemies[shown].transform.position;
				Console.WriteLine($"{Host.time,7:0.00}s  {enemies[shown].name}  ({position.x:0.00}, {position.y:0.00})");
			}
		}

		Console.WriteLine($"after {Host.time:0.00}s, enemies tagged \"enemy\": {shown}");
		foreach (IGrouping<string, GameObject> group in GameObject.FindGameObjectsWithTag("enemy").GroupBy(enemy => enemy.name)) {
			Console.WriteLine($"  {group.Key}: {group.Count()}");
		}
		Console.WriteLine($"isEnd: {GameData.getInstance().isEnd}");
		Console.WriteLine($"Boss_Eye enabled: {GameObject.Find("boss_eye").GetComponent<Boss_Eye>().enabled}");
		Console.WriteLine($"Boss_Snowman enabled: {GameObject.Find("snowman").GetComponent<Boss_Snowman>().enabled}");
	}
}
