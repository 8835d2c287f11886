/*
 * Builds a random level at Start from 50 columns spaced 10 units apart along x, with three plain
 * ground pieces of padding on each side, and moves LevelEnd past the last column. Each column may
 * get a bottom tier, a second tier only above a bottom tier, and a third tier only above a second.
 * Each placed tier rolls for a coin or else a heart, separately for a monster, and for a box only
 * when none of those appeared.
 */
using UnityEngine;

public partial class LevelGenerator : MonoBehaviour {
	public Transform groundPrefab, groundCoinPrefab, groundHeartPrefab, groundMonsterPrefab, groundBoxPrefab;
	public Transform level1Prefab, level1CoinPrefab, level1HeartPrefab, level1MonsterPrefab, level1BoxPrefab;
	public Transform level2Prefab, level2CoinPrefab, level2HeartPrefab, level2MonsterPrefab, level2BoxPrefab;

	// Use this for initialization
	void Start () {

		int count = 50;
		float level1Chance = 1.0f - (1.0f/6.0f);
		float level2Chance = 0.5f;
		float level3Chance = 0.5f;
		float coinChance = 1.0f/3.0f;
		float heartChance = 1.0f/10.0f;
		float enemyChance = 1.0f/4.0f;
		float boxChance = 0.5f;
		// Starting at -10 makes the forced-placement test pass at k = 0 (-10 < -1 and -10 < -2),
		// so the first column always gets a bottom tier.
		int lastLevel1 = -10;
		int lastLevel2 = -10;

		GameObject levelEnd = GameObject.Find("LevelEnd");
		Vector3 endPos = levelEnd.transform.position;
		// With count 50 this puts LevelEnd at x = 510, over the padding ground that starts at x =
		// 500, after the last generated column at x = 490.
		levelEnd.transform.position = new Vector3((count+1) * 10, endPos.y, endPos.z);

		for( int k = -3; k < (count + 3); k++) {

			Vector3 pos =  new Vector3( k * 10, 0, 0);

			if ( (k < 0) || (k >= count) ) {
				Transform ground = Instantiate(groundPrefab) as Transform;
				// Translate adds pos to the position taken from the prefab, along the instance's
				// own axes, so each prefab keeps its authored height offset.
				ground.Translate(pos);
				continue;
			}

			bool addedLevel1 = false;
			float shouldAddLevel = Random.value;
			// A bottom tier is also forced when column k-1 has none and column k-2 has no second
			// tier. As a result, two bottom gaps in a row can only follow a second-tier column.
			if (shouldAddLevel < level1Chance ||
			    (lastLevel1 < (k-1) && lastLevel2 < (k-2)))  {
				Transform level = Instantiate(groundPrefab) as Transform;
				level.Translate(pos);
				lastLevel1 = k;

				addedLevel1 = true;

				bool addedLevelItem = false;
				shouldAddLevel = Random.value;
				// The heart is rolled only when the coin roll misses, so the two never appear
				// together. The heart's overall chance is 2/3 × 1/10 ≈ 0.067.
				if (shouldAddLevel < coinChance) {
				    Transform item = Instantiate(groundCoinPrefab) as Transform;
				    item.Translate(pos);
				    addedLevelItem = true;
				}
				else {
					shouldAddLevel = Random.value;
					if (shouldAddLevel < heartChance) {
					    Transform item = Instantiate(groundHeartPrefab) as Transform;
					    item.Translate(pos);
					    addedLevelItem = true;
				    }
			    }

				bool addedLevelItem2 = false;
				shouldAddLevel = Random.value;
				if (shouldAddLevel < enemyChance) {
				    Transform item = Instantiate(groundMonsterPrefab) as Transform;
				    item.Translate(pos);
					addedLevelItem2 = true;
				}

				// Chance of a box on a tier: no coin 2/3 × no heart 9/10 × no monster 3/4 × box
				// 1/2 = 0.225.
				if (!addedLevelItem && !addedLevelItem2) {
				    shouldAddLevel = Random.value;
			        if (shouldAddLevel < boxChance) {
				        Transform item = Instantiate(groundBoxPrefab) as Transform;
				        item.Translate(pos);
					}
			    }
			}

			bool addedLevel2 = false;
			// Uses the same rolls as the bottom tier but with the level1 prefabs, and is placed
			// half the time when a bottom tier exists.
			if (addedLevel1) {
				shouldAddLevel = Random.value;
				if (shouldAddLevel < level2Chance) {
					Transform item = Instantiate(level1Prefab) as Transform;
					item.Translate(pos);
					addedLevel2 = true;
					// Read by the forced-bottom test two columns later.
					lastLevel2 = k;

					bool addedLevelItem = false;
					shouldAddLevel = Random.value;
					if (shouldAddLevel < coinChance) {
				        Transform item2 = Instantiate(level1CoinPrefab) as Transform;
				        item2.Translate(pos);
				        addedLevelItem = true;
				    }
				    else {
					    shouldAddLevel = Random.value;
					    if (shouldAddLevel < heartChance) {
					        Transform item2 = Instantiate(level1HeartPrefab) as Transform;
					        item2.Translate(pos);
						    addedLevelItem = true;
				        }
			        }

				    bool addedLevelItem2 = false;
				    shouldAddLevel = Random.value;
				    if (shouldAddLevel < enemyChance) {
					    Transform item2 = Instantiate(level1MonsterPrefab) as Transform;
					    item2.Translate(pos);
					    addedLevelItem2 = true;
				    }

				    if (!addedLevelItem && !addedLevelItem2) {
				        shouldAddLevel = Random.value;
			            if (shouldAddLevel < boxChance) {
				            Transform item2 = Instantiate(level1BoxPrefab) as Transform;
				            item2.Translate(pos);
					    }
			        }
				}
			}

			bool addedLevel3 = false;
			// Uses the level2 prefabs and appears only above a second tier, with a further 1/2
			// chance.
			if (addedLevel2) {
				shouldAddLevel = Random.value;
				if (shouldAddLevel < level3Chance) {
					Transform level3 = Instantiate(level2Prefab) as Transform;
					level3.Translate(pos);
                    addedLevel3 = true;

				    bool addedLevelItem = false;
					shouldAddLevel = Random.value;
					if (shouldAddLevel < coinChance) {
				        Transform item2 = Instantiate(level2CoinPrefab) as Transform;
				        item2.Translate(pos);
				        addedLevelItem = true;
				    }
				    else {
					    shouldAddLevel = Random.value;
					    if (shouldAddLevel < heartChance) {
					        Transform item2 = Instantiate(level2HeartPrefab) as Transform;
					        item2.Translate(pos);
						    addedLevelItem = true;
				        }
			        }

				    bool addedLevelItem2 = false;
				    shouldAddLevel = Random.value;
				    if (shouldAddLevel < enemyChance) {
					    Transform item2 = Instantiate(level2MonsterPrefab) as Transform;
					    item2.Translate(pos);
					    addedLevelItem2 = true;
				    }

				    if (!addedLevelItem && !addedLevelItem2) {
				        shouldAddLevel = Random.value;
			            if (shouldAddLevel < boxChance) {
				            Transform item2 = Instantiate(level2BoxPrefab) as Transform;
				            item2.Translate(pos);
					    }
			        }
				}
			}
		}
	}
}
