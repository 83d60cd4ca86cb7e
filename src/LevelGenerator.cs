/*
 * Spawns the current level's enemies in timed waves. On start, generate reads the level index and
 * the lock flag from the GameData singleton. It fills up to four parallel schedules, each a list
 * of type strings plus a matching number table, or it enables a boss component instead. It then
 * starts one coroutine per schedule. Each coroutine steps through its rows, waiting and spawning,
 * and calls createZombie to clone a named scene object. Only the first schedule raises the
 * level-end flag when it runs out.
 */
using UnityEngine;
using System.Collections;

public class LevelGenerator : MonoBehaviour
{
	int nGameTime;

	/// <summary>
	/// Each entry is one schedule row, written as underscore-separated type numbers. One of them is
	/// picked at random on every tick of that row, and "0" spawns nothing, so it acts as a timed
	/// pause.
	/// </summary>
	string[] cLevelEnemyType;
	string[] cLevelEnemyType2;
	string[] cLevelEnemyType3;
	string[] cLevelEnemyType4;

	/// <summary>
	/// Row i belongs to type entry i. Column 0 is the base seconds between ticks, column 1 is how
	/// many ticks the row lasts, and column 2 is the most enemies spawned per tick.
	/// </summary>
	int[,] cLevelEnemyNumber;
	int[,] cLevelEnemyNumber2;
	int[,] cLevelEnemyNumber3;
	int[,] cLevelEnemyNumber4;

	/// <summary>
	/// Row count of each schedule. It stays 0 when the level fills no such schedule, which keeps
	/// schedules 2 to 4 from starting and makes the first loop exit at once.
	/// </summary>
	int cLevelRoundNum;
	int cLevelRoundNum2;
	int cLevelRoundNum3;
	int cLevelRoundNum4;

	/// <summary>
	/// Index of the row now being played in each schedule. It only moves forward.
	/// </summary>
	int cLevelRound;
	int cLevelRound2;
	int cLevelRound3;
	int cLevelRound4;

	/// <summary>
	/// Tick counter inside the current row. It resets to 0 when the row advances, and a 0 forces
	/// the next wait to a flat 2 seconds.
	/// </summary>
	int cRoundRound;
	int cRoundRound2;
	int cRoundRound3;
	int cRoundRound4;

	/// <summary>
	/// Wait before the next tick, recomputed every loop pass, so the starting value of 1 is never
	/// used.
	/// </summary>
	float genGap = 1;
	float genGap2 = 1;
	float genGap3 = 1;
	float genGap4 = 1;

	/// <summary>
	/// When false, schedule 2 spawns exactly column 2 enemies per tick instead of a random 1 to
	/// column 2. Only levels 12 and 13 clear it, and only zombieGenerator2 reads it.
	/// </summary>
	bool rndNum = true;

	// Use this for initialization
	void Start() {
		// Schedules are built once, when the component starts.
		generate();
	}

	// Update is called once per frame
	void Update () {
	
	}

	void generate() {

		// While locked, nothing is filled and no coroutine starts, so the level spawns nothing.
		if (GameData.getInstance().isLock) {
			return;
		}

		rndNum = true;

		// A level index without a case leaves every row count at 0, so no waves run.
		switch( GameData.getInstance().cLevel ){
			case -1:
				// Rows are effectively endless here: 9999999 ticks of about 5 seconds, with 1 or 2
				// type-1 spawns each. Schedule 2 first runs a "0" row for 10 silent ticks, about 9
				// to 15.5 seconds (2 s, then nine waits of 0.8 to 1.5 s), before its second row
				// starts.
				cLevelEnemyType = new string[]{"1"};
				cLevelEnemyNumber = new int[,]{{5,9999999,2}};
				cLevelRoundNum = cLevelEnemyType.Length;

				cLevelEnemyType2 = new string[]{"0","2_1"};
				cLevelEnemyNumber2 = new int[,]{{1,10,1},{8,999999,3}};
				cLevelRoundNum2 = cLevelEnemyType2.Length;

				break;
			case 0:
				cLevelEnemyType = new string[]{"1","0","2"};
				cLevelEnemyNumber = new int[,]{{8,5,1},{1,5,1},{5,3,1}};
				cLevelRoundNum = cLevelEnemyType.Length;
				break;

			case 1:
				cLevelEnemyType = new string[]{"1","1_2_3","0","3_1"};
				cLevelEnemyNumber = new int[,]{{5,5,1},{5,5,2},{1,5,1},{4,5,2}};
				cLevelRoundNum = cLevelEnemyType.Length;
				break;

			case 2:
				cLevelEnemyType = new string[]{"1","0","2","0","4_3"};
				cLevelEnemyNumber = new int[,]{{5,5,2},{1,5,1},{4,4,3},{1,5,1},{5,5,2}};
				cLevelRoundNum = cLevelEnemyType.Length;
				break;

			case 3:
				cLevelEnemyType = new string[]{"1","0","4","1_2_3_4"};
				cLevelEnemyNumber = new int[,]{{5,5,2},{1,5,1},{6,5,3},{6,5,3}};
				cLevelRoundNum = cLevelEnemyType.Length;

				cLevelEnemyType2 = new string[]{"0","0","2_3","0","1_2_3"};
				cLevelEnemyNumber2 = new int[,]{{1,5,1},{1,5,1},{4,4,4},{1,5,1},{6,3,3}};
				cLevelRoundNum2 = cLevelEnemyType2.Length;

				break;

			case 4:
				// Boss level: it enables the boss component on a scene object found by name and
				// fills no schedule. The first coroutine therefore exits at once without setting
				// isEnd.
				GameObject.Find("boss_eye").GetComponent<Boss_Eye>().enabled = true;
				break;

			case 5:
				cLevelEnemyType = new string[]{"1_2","0","5_1"};
				cLevelEnemyNumber = new int[,]{{5,5,2},{1,10,1},{8,5,2}};
				cLevelRoundNum = cLevelEnemyType.Length;

				cLevelEnemyType2 = new string[]{"0","0","2_3"};
				cLevelEnemyNumber2 = new int[,]{{1,5,1},{1,5,1},{8,8,3}};
				cLevelRoundNum2 = cLevelEnemyType2.Length;

				cLevelEnemyType3 = new string[]{"0","4_1"};
				cLevelEnemyNumber3 = new int[,]{{1,5,1},{5,12,3}};
				cLevelRoundNum3 = cLevelEnemyType3.Length;
				break;

			case 6:
				cLevelEnemyType = new string[]{"1_2","0","5"};
				cLevelEnemyNumber = new int[,]{{5,5,2},{1,10,1},{9,5,1}};
				cLevelRoundNum = cLevelEnemyType.Length;

				cLevelEnemyType2 = new string[]{"0","0","2_3"};
				cLevelEnemyNumber2 = new int[,]{{1,5,1},{1,5,1},{12,8,4}};
				cLevelRoundNum2 = cLevelEnemyType2.Length;

				cLevelEnemyType3 = new string[]{"0","4_1"};
				cLevelEnemyNumber3 = new int[,]{{1,5,1},{6,12,3}};
				cLevelRoundNum3 = cLevelEnemyType3.Length;

				cLevelEnemyType4 = new string[]{"0","6"};
				cLevelEnemyNumber4 = new int[,]{{1,5,1},{20,5,1}};
				cLevelRoundNum4 = cLevelEnemyType4.Length;

				break;

			case 7:
				cLevelEnemyType = new string[]{"1_2"};
				cLevelEnemyNumber = new int[,]{{5,5,8}};
				cLevelRoundNum = cLevelEnemyType.Length;

				cLevelEnemyType2 = new string[]{"0","2_3"};
				cLevelEnemyNumber2 = new int[,]{{1,15,1},{8,5,5}};
				cLevelRoundNum2 = cLevelEnemyType2.Length;

				cLevelEnemyType3 = new string[]{"0","10"};
				cLevelEnemyNumber3 = new int[,]{{1,5,1},{5,12,2}};
				cLevelRoundNum3 = cLevelEnemyType3.Length;
				break;

			case 8:
				cLevelEnemyType = new string[]{"1_2"};
				cLevelEnemyNumber = new int[,]{{5,15,2}};
				cLevelRoundNum = cLevelEnemyType.Length;

				cLevelEnemyType2 = new string[]{"0","3_4_8"};
				cLevelEnemyNumber2 = new int[,]{{1,5,1},{8,12, 3}};
				cLevelRoundNum2 = cLevelEnemyType2.Length;

				cLevelEnemyType3 = new string[]{"0","6"};
				cLevelEnemyNumber3 = new int[,]{{1,5,1},{12,8,1}};
				cLevelRoundNum3 = cLevelEnemyType3.Length;

				cLevelEnemyType4 = new string[]{"0","5_10"};
				cLevelEnemyNumber4 = new int[,]{{1,5,1},{10,5,1}};
				cLevelRoundNum4 = cLevelEnemyType4.Length;

				break;

			case 9:
				GameObject.Find("snowman").GetComponent<Boss_Snowman>().enabled = true;
				break;

			case 10:
				cLevelEnemyType = new string[]{"1_2_3"};
				cLevelEnemyNumber = new int[,]{{5,15,2}};
				cLevelRoundNum = cLevelEnemyType.Length;

				cLevelEnemyType2 = new string[]{"0","4_8"};
				cLevelEnemyNumber2 = new int[,]{{1,5,1},{8,14, 3}};
				cLevelRoundNum2 = cLevelEnemyType2.Length;

				cLevelEnemyType3 = new string[]{"0","9"};
				cLevelEnemyNumber3 = new int[,]{{1,5,1},{12,8,1}};
				cLevelRoundNum3 = cLevelEnemyType3.Length;

				cLevelEnemyType4 = new string[]{"0","5_10"};
				cLevelEnemyNumber4 = new int[,]{{1,5,1},{8,6,1}};
				cLevelRoundNum4 = cLevelEnemyType4.Length;
				break;

			case 11:
				cLevelEnemyType = new string[]{"1_2_3"};
				cLevelEnemyNumber = new int[,]{{5,15,2}};
				cLevelRoundNum = cLevelEnemyType.Length;

				cLevelEnemyType2 = new string[]{"0","4_8_7"};
				cLevelEnemyNumber2 = new int[,]{{1,5,1},{8,12, 3}};
				cLevelRoundNum2 = cLevelEnemyType2.Length;

				cLevelEnemyType3 = new string[]{"0","9_6"};
				cLevelEnemyNumber3 = new int[,]{{1,5,1},{15,8,2}};
				cLevelRoundNum3 = cLevelEnemyType3.Length;

				cLevelEnemyType4 = new string[]{"0","5_10"};
				cLevelEnemyNumber4 = new int[,]{{1,5,1},{8,6,1}};
				cLevelRoundNum4 = cLevelEnemyType4.Length;

				break;

			case 12:
				cLevelEnemyType = new string[]{"1_2_3"};
				cLevelEnemyNumber = new int[,]{{5,12,2}};
				cLevelRoundNum = cLevelEnemyType.Length;

				cLevelEnemyType3 = new string[]{"0","5_6_7_8_9"};
				cLevelEnemyNumber3 = new int[,]{{1,5,1},{8,8,2}};
				cLevelRoundNum3 = cLevelEnemyType3.Length;

				cLevelEnemyType4 = new string[]{"0","4_5_6_7_8_9"};
				cLevelEnemyNumber4 = new int[,]{{1,5,1},{8,6,2}};
				cLevelRoundNum4 = cLevelEnemyType4.Length;

				cLevelEnemyType2 = new string[]{"0","4_8_7"};
				cLevelEnemyNumber2 = new int[,]{{1,5,1},{5,8,3}};
				cLevelRoundNum2 = cLevelEnemyType2.Length;

				// Schedule 2 on this level spawns fixed-size groups, 3 per tick in its second row.
				rndNum = false;

				break;

			case 13:
				cLevelEnemyType = new string[]{"1_2_3"};
				cLevelEnemyNumber = new int[,]{{5,12,2}};
				cLevelRoundNum = cLevelEnemyType.Length;

				cLevelEnemyType3 = new string[]{"0","5_6_7_8_9"};
				cLevelEnemyNumber3 = new int[,]{{1,5,1},{8,8,2}};
				cLevelRoundNum3 = cLevelEnemyType3.Length;

				cLevelEnemyType4 = new string[]{"0","4_5_6_7_8_9"};
				cLevelEnemyNumber4 = new int[,]{{1,5,1},{8,6,2}};
				cLevelRoundNum4 = cLevelEnemyType4.Length;

				cLevelEnemyType2 = new string[]{"0","4_8_7"};
				cLevelEnemyNumber2 = new int[,]{{1,5,1},{5,8,3}};
				cLevelRoundNum2 = cLevelEnemyType2.Length;

				rndNum = false;

				break;
		}

		// Coroutines are started by name, so the strings must match the method names. The first
		// schedule is started even when it is empty.
		StartCoroutine("zombieGenerator");

		if (cLevelRoundNum2 > 0) {
			StartCoroutine("zombieGenerator2");
		}

		if (cLevelRoundNum3 > 0) {
			StartCoroutine("zombieGenerator3");
		}

		if (cLevelRoundNum4 > 0) {
			StartCoroutine("zombieGenerator4");
		}
		
	}


	/// <summary>
	/// Plays schedule 1. The loop works on fields rather than locals, so the row and tick position
	/// carry across every yield.
	/// </summary>
	IEnumerator zombieGenerator() {

		for(;cLevelRound<cLevelRoundNum;){
			// Column 0 plus a random offset in [-0.2, 0.5). A column 0 of 5 gives a wait from 4.8
			// up to just under 5.5 seconds.
			genGap = cLevelEnemyNumber[cLevelRound,0] + Random.Range(-0.2f,0.5f);
			int _roundMAX = cLevelEnemyNumber[cLevelRound,1];
			// The first tick of every row waits a flat 2 seconds, whatever column 0 says.
			if (cRoundRound == 0) {
				genGap = 2;
			}

			yield return new WaitForSeconds(genGap);

			string zumType = cLevelEnemyType[cLevelRound];

			// "_"[0] is the char '_'. For "1_2_3", the integer Random.Range excludes its upper
			// bound and picks index 0, 1 or 2 with equal odds.
			string[] zumTypeArr = zumType.Split ("_" [0]);
			int zumTypeSel = int.Parse (zumTypeArr [Random.Range (0, zumTypeArr.Length)]);

			// A type of 0 still spends its wait and still counts as a tick; it just spawns
			// nothing.
			if (zumTypeSel != 0) {
				// The integer Random.Range excludes the upper bound, so the +1 makes column 2
				// reachable. A column 2 of 3 yields 1, 2 or 3 enemies.
				int zumNumb = Random.Range (1, cLevelEnemyNumber [cLevelRound, 2] + 1);
				for (int i = 0; i < zumNumb; i++) {
					GameObject zombie = createZombie (zumTypeSel);
					// Each extra clone is pushed 0.3 units further along its local x, so a group
					// of three sits at offsets 0, 0.3 and 0.6.
					zombie.transform.Translate (i * 0.3f, 0, 0);
				}
			}


			// With column 1 = 5, the counter runs 0 to 4, and on the tick where it is 4 it resets
			// and the row advances, giving five ticks. A column 1 of 1 or less advances after
			// every tick.
			if (cRoundRound < _roundMAX - 1) {
				cRoundRound++;
			} else {
				cRoundRound = 0;
				cLevelRound++;

				// The end flag depends on schedule 1 alone, so schedules 2 to 4 may still be
				// spawning when it is set.
				if (cLevelRound >= cLevelRoundNum) {
					GameData.getInstance().isEnd = true;
				}
			}
		}

	}


	/// <summary>
	/// Plays schedule 2 the same way as schedule 1, except that group size can be fixed by rndNum,
	/// and finishing it does not set isEnd.
	/// </summary>
	IEnumerator zombieGenerator2() {
		
		for(;cLevelRound2<cLevelRoundNum2;){
			genGap2 = cLevelEnemyNumber2[cLevelRound2,0] + Random.Range(-0.2f,0.5f);
			int _roundMAX = cLevelEnemyNumber2[cLevelRound2,1];
			if (cRoundRound2 == 0) {
				genGap2 = 2;
			}
			yield return new WaitForSeconds(genGap2);

			string zumType = cLevelEnemyType2[cLevelRound2];

			string[] zumTypeArr = zumType.Split ("_" [0]);
			int zumTypeSel = int.Parse (zumTypeArr [Random.Range (0, zumTypeArr.Length)]);

			if (zumTypeSel != 0) {
				int zumNumbMIN = 1;

				// Setting the minimum to column 2 makes both bounds equal, so exactly column 2
				// enemies are spawned.
				if (!rndNum) {
					zumNumbMIN = cLevelEnemyNumber2 [cLevelRound2, 2];
				}

				int zumNumb = Random.Range (zumNumbMIN, cLevelEnemyNumber2 [cLevelRound2, 2] + 1);
				for (int i = 0; i < zumNumb; i++) {
					GameObject zombie = createZombie (zumTypeSel);
					zombie.transform.Translate (i * 0.3f, 0, 0);
				}
			}


			
			if (cRoundRound2 < _roundMAX - 1) {
				cRoundRound2++;
			} else {
				cRoundRound2 = 0;
				cLevelRound2++;
			}
		}
		
	}


	/// <summary>
	/// Plays schedule 3 with the same timing and row stepping as schedule 1, always spawning 1 to
	/// column 2 enemies and never setting isEnd.
	/// </summary>
	IEnumerator zombieGenerator3() {
		
		for(;cLevelRound3<cLevelRoundNum3;){
			genGap3 = cLevelEnemyNumber3[cLevelRound3,0] + Random.Range(-0.2f,0.5f);
			int _roundMAX = cLevelEnemyNumber3[cLevelRound3,1];
			if (cRoundRound3 == 0) {
				genGap3 = 2;
			}
			yield return new WaitForSeconds(genGap3);

			string zumType = cLevelEnemyType3[cLevelRound3];

			string[] zumTypeArr = zumType.Split ("_" [0]);
			int zumTypeSel = int.Parse (zumTypeArr [Random.Range (0, zumTypeArr.Length)]);

			if (zumTypeSel != 0) {
				int zumNumb = Random.Range (1, cLevelEnemyNumber3 [cLevelRound3, 2] + 1);
				for (int i = 0; i < zumNumb; i++) {
					GameObject zombie = createZombie (zumTypeSel);
					zombie.transform.Translate (i * 0.3f, 0, 0);
				}
			}
			
			
			if (cRoundRound3 < _roundMAX - 1) {
				cRoundRound3++;
			} else {
				cRoundRound3 = 0;
				cLevelRound3++;
			}
		}
		
	}


	/// <summary>
	/// Plays schedule 4 in the same way as schedule 3.
	/// </summary>
	IEnumerator zombieGenerator4() {
		
		for(;cLevelRound4<cLevelRoundNum4;){
			genGap4 = cLevelEnemyNumber4[cLevelRound4,0] + Random.Range(-0.2f,0.5f);
			int _roundMAX = cLevelEnemyNumber4[cLevelRound4,1];
			if (cRoundRound4 == 0) {
				genGap4 = 2;
			}
			yield return new WaitForSeconds(genGap4);

			string zumType = cLevelEnemyType4[cLevelRound4];

			string[] zumTypeArr = zumType.Split ("_" [0]);
			int zumTypeSel = int.Parse (zumTypeArr [Random.Range (0, zumTypeArr.Length)]);

			if (zumTypeSel != 0) {
				int zumNumb = Random.Range (1, cLevelEnemyNumber4 [cLevelRound4, 2] + 1);
				for (int i = 0; i < zumNumb; i++) {
					GameObject zombie = createZombie (zumTypeSel);
					zombie.transform.Translate (i * 0.3f, 0, 0);
				}
			}
			
			
			if (cRoundRound4 < _roundMAX - 1) {
				cRoundRound4++;
			} else {
				cRoundRound4 = 0;
				cLevelRound4++;
			}
		}
		
	}
	
	/// <summary>
	/// Clones the active scene object whose name matches the type, placing it at this generator's
	/// position plus a type-specific random offset. It sends it "startMove" and tags it "enemy".
	/// </summary>
	public GameObject createZombie(int zombieType) {

		GameObject zombie = null;

		switch (zombieType) {
		case 1:
			// GameObject.Find only sees active objects, so each template must be present and
			// active in the scene. The clone copies the template's current state.
			GameObject zombiePrefab = GameObject.Find ("zombie");
			float rndY = Random.Range (-1f, 1f);
			zombie =  Instantiate (zombiePrefab, transform.position + new Vector3 (0, rndY, 0), Quaternion.identity);
			// SendMessage calls a method named startMove on every script attached to the clone.
			zombie.SendMessage ("startMove");
			break;
		case 2:
			zombiePrefab = GameObject.Find ("bat");
			rndY = Random.Range (1f, 2f);
			zombie =  Instantiate (zombiePrefab, transform.position + new Vector3 (0, rndY, 0), Quaternion.identity);
			zombie.SendMessage ("startMove");
			break;

		case 3:
			zombiePrefab = GameObject.Find ("snake");
			rndY = Random.Range (-0.05f, 0.05f);
			zombie =  Instantiate (zombiePrefab, transform.position + new Vector3 (0, rndY, 0), Quaternion.identity);
			zombie.SendMessage ("startMove");

			break;

		case 4:
			zombiePrefab = GameObject.Find ("harpooner");
			rndY = Random.Range (-0.1f, 0.1f);
			zombie =  Instantiate (zombiePrefab, transform.position + new Vector3 (0, rndY, 0), Quaternion.identity);
			zombie.SendMessage ("startMove");

			break;

		case 5:
			zombiePrefab = GameObject.Find ("sherem");
			rndY = Random.Range (-0.1f, 0.1f);
			zombie =  Instantiate (zombiePrefab, transform.position + new Vector3 (0, rndY, 0), Quaternion.identity);
			zombie.SendMessage ("startMove");

			break;

		case 6:
			zombiePrefab = GameObject.Find ("dogman");
			rndY = Random.Range (-0.1f, 0.1f);
			zombie =  Instantiate (zombiePrefab, transform.position + new Vector3 (0, rndY, 0), Quaternion.identity);
			zombie.SendMessage ("startMove");

			break;

		case 7:
			zombiePrefab = GameObject.Find ("ghost");
			rndY = Random.Range (-1f, 1f);
			zombie =  Instantiate (zombiePrefab, transform.position + new Vector3 (0, rndY, 0), Quaternion.identity);
			zombie.SendMessage ("startMove");

			break;

		case 8:
			zombiePrefab = GameObject.Find ("shielder");
			rndY = Random.Range (-0.1f, 0.1f);
			zombie =  Instantiate (zombiePrefab, transform.position + new Vector3 (0, rndY, 0), Quaternion.identity);
			zombie.SendMessage ("startMove");

			break;

		case 9:
			zombiePrefab = GameObject.Find ("tnt");
			rndY = Random.Range (-0.05f, 0.05f);
			zombie =  Instantiate (zombiePrefab, transform.position + new Vector3 (0, rndY, 0), Quaternion.identity);
			zombie.SendMessage ("startMove");

			break;

		case 10:
			zombiePrefab = GameObject.Find ("chomper");
			// The integer overload excludes 5, so the clone appears 1 to 4 whole units to the
			// right.
			float rndX = Random.Range (1, 5);
			rndY = Random.Range (0f, 1f);
			zombie =  Instantiate (zombiePrefab, transform.position + new Vector3 (rndX, rndY, 0), Quaternion.identity);
			zombie.SendMessage ("startMove");

			break;

		case 11:
			// Type 11 uses the same template as type 5 but a wider vertical spread, from -1 to 1.
			zombiePrefab = GameObject.Find ("sherem");
			rndY = Random.Range (-1f, 1f);
			zombie =  Instantiate (zombiePrefab, transform.position + new Vector3 (0, rndY, 0), Quaternion.identity);
			zombie.SendMessage ("startMove");

			break;

		case 12:
			zombiePrefab = GameObject.Find ("witcher");
			rndY = Random.Range (-0.1f, 0.1f);
			zombie =  Instantiate (zombiePrefab, transform.position + new Vector3 (0, rndY, 0), Quaternion.identity);
			zombie.SendMessage ("startMove");

			break;


		case 99:
			zombiePrefab = GameObject.Find ("sheremsmall");
			rndY = Random.Range (-0.1f, 0.1f);
			zombie =  Instantiate (zombiePrefab, transform.position + new Vector3 (0, rndY, 0), Quaternion.identity);
			zombie.SendMessage ("startMove");

			break;


		case 100:
			zombiePrefab = GameObject.Find ("pig");
			rndY = Random.Range (-1f, -1.05f);
			zombie =  Instantiate (zombiePrefab, transform.position + new Vector3 (0, rndY, 0), Quaternion.identity);
			zombie.SendMessage ("startMove");

			break;
		}


		// Unity throws if "enemy" is not defined in the project's tag list.
		zombie.tag = "enemy";
		return zombie;

	}
}
