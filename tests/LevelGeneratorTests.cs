/*
 * Checks LevelGenerator's spawning through Host's simulated frames. Host and GameData are static
 * and shared, so parallel runs are disabled and each test's constructor empties Host, rebuilds the
 * scene and resets the flags. play then sets the level and steps frames until the level ends or
 * the time limit is reached. Spawned enemies are told apart by their "(Clone)" names and measured
 * against the generator's position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelGeneratorTests
{
	LevelGenerator generator;

	public LevelGeneratorTests() {
		Host.clear();
		generator = Program.buildScene();
		// GameData is a singleton, so flags set by an earlier test would otherwise carry over;
		// cLevel is set by play or by the test itself.
		GameData.getInstance().isLock = false;
		GameData.getInstance().isEnd = false;
	}

	GameData play(int level, float seconds) {
		GameData data = GameData.getInstance();
		data.cLevel = level;
		while (!data.isEnd && Host.time < seconds) {
			Host.frame();
		}
		return data;
	}

	static GameObject[] enemies(string name) {
		return GameObject.FindGameObjectsWithTag("enemy").Where(enemy => name == null || enemy.name == name).ToArray();
	}

	/// <summary>
	/// startMove is private; SendMessage still finds it because Host.anyInstance includes
	/// non-public methods.
	/// </summary>
	public class Receiver : MonoBehaviour
	{
		public bool moved;

		void startMove() {
			moved = true;
		}
	}

	[Fact]
	public void levelZeroSpawnsItsWavesThenEnds() {
		Assert.True(play(0, 200).isEnd);
		Vector3 at = generator.transform.position;
		Assert.Equal(8, enemies(null).Length);
		Assert.Equal(5, enemies("zombie(Clone)").Length);
		Assert.Equal(3, enemies("bat(Clone)").Length);
		Assert.All(enemies(null), enemy => Assert.Equal(at.x, enemy.transform.position.x));
		Assert.All(enemies("zombie(Clone)"), zombie => Assert.InRange(zombie.transform.position.y - at.y, -1, 1));
		Assert.All(enemies("bat(Clone)"), bat => Assert.InRange(bat.transform.position.y - at.y, 1, 2));
	}

	[Theory]
	[InlineData(4, true, false)]
	[InlineData(9, false, true)]
	public void bossLevelsEnableTheirBossInstead(int level, bool eye, bool snowman) {
		Assert.False(play(level, 60).isEnd);
		Assert.Empty(enemies(null));
		Assert.Equal(eye, GameObject.Find("boss_eye").GetComponent<Boss_Eye>().enabled);
		Assert.Equal(snowman, GameObject.Find("snowman").GetComponent<Boss_Snowman>().enabled);
	}

	[Fact]
	public void theLockStartsNothing() {
		GameData.getInstance().isLock = true;
		Assert.False(play(0, 60).isEnd);
		Assert.Empty(enemies(null));
		Assert.False(GameObject.Find("boss_eye").GetComponent<Boss_Eye>().enabled);
		Assert.False(GameObject.Find("snowman").GetComponent<Boss_Snowman>().enabled);
	}

	[Fact]
	public void createZombieClonesTheNamedObjectAtItsOffset() {
		GameObject.Find("bat").AddComponent<Receiver>();
		GameObject bat = generator.createZombie(2);
		Vector3 at = generator.transform.position;
		Assert.Equal("bat(Clone)", bat.name);
		Assert.Equal("enemy", bat.tag);
		Assert.Equal(at.x, bat.transform.position.x);
		Assert.InRange(bat.transform.position.y - at.y, 1, 2);
		// Instantiate copies components memberwise, so the clone gets its own Receiver and the
		// original's flag stays false.
		Assert.True(bat.GetComponent<Receiver>().moved);
		Assert.False(GameObject.Find("bat").GetComponent<Receiver>().moved);
	}

	[Fact]
	public void aRowSpawnsFirstAfterTwoSecondsThenAtItsGap() {
		GameData.getInstance().cLevel = 0;
		List<float> times = new List<float>();
		// Records the frame time at which each new zombie appears; level 0 spawns five, as the
		// first test shows.
		while (times.Count < 5) {
			Host.frame();
			if (enemies("zombie(Clone)").Length > times.Count) {
				times.Add(Host.time);
			}
		}
		Assert.InRange(times[0], 2, 2 + Host.frameTime);
		for (int i = 1; i < times.Count; i++) {
			// Each gap may be 7.8 to 8.5 seconds plus one frame, because a waiting coroutine
			// resumes on the first frame at or after its due time.
			Assert.InRange(times[i] - times[i - 1], 7.8f - 0.001f, 8.5f + Host.frameTime + 0.001f);
		}
	}

	[Fact]
	public void otherTracksKeepSpawningAfterTheMainTrackEnds() {
		Assert.True(play(6, 200).isEnd);
		int dogmen = enemies("dogman(Clone)").Length;
		// play stops at isEnd, so frames are stepped here directly to see spawning continue.
		while (Host.time < 100) {
			Host.frame();
		}
		Assert.True(enemies("dogman(Clone)").Length > dogmen);
	}

	[Theory]
	[InlineData(12)]
	[InlineData(13)]
	public void trackTwoSpawnsFullGroupsOnLevelsTwelveAndThirteen(int level) {
		Assert.True(play(level, 200).isEnd);
		float x = generator.transform.position.x;
		// Only track 2's groups of 3 reach 0.6 past the generator, and its last row fires 8 times.
		Assert.Equal(8, enemies(null).Count(enemy => Math.Abs(enemy.transform.position.x - x - 0.6f) < 0.01f));
	}
}
