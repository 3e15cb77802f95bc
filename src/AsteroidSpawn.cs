/*
 * Spawns asteroid prefabs at fixed intervals while the spawn flag is set. Start turns the camera's
 * viewport edges into world-space X limits, narrowed by extraLimitX on each side, and turns the
 * top edge into a Y value. Each spawn rolls a number to pick a prefab type, and the allow flags
 * widen the mix. The asteroid launches from spawnY toward a random point on the top edge. The
 * prefab's arrow is placed at that point to mark where the asteroid will enter.
 */
using UnityEngine;

public class AsteroidSpawn : MonoBehaviour 
{
	public float spawnRate = 2;
	public float spawnVelocity = 1;
	public float spawnY = 10;
	public float spawnZ = 4;
	public GameObject asteroid_small, asteroid_big, asteroid_fast, asteroid_comet;
	public float extraLimitX;
	public bool allowBig, allowFast, allowComet;
	public bool spawn;

	float screenTopY, leftLimitX, rightLimitX;
	Vector3 direction, from, to;
	GameObject instantiatedObj, toSpawn;
	int spawnChance;
	float spawnTime;

	void Start () 
	{
		screenTopY = Camera.main.ViewportToWorldPoint(new Vector2(.5f, 1)).y;
		leftLimitX = Camera.main.ViewportToWorldPoint(new Vector2(0, 0.5f)).x + extraLimitX;
		rightLimitX = Camera.main.ViewportToWorldPoint(new Vector2(1, 0.5f)).x - extraLimitX;
		// Starting the timer at spawnRate makes the first asteroid appear on the first frame that
		// spawning is enabled.
		spawnTime = spawnRate;
	}

	void Update () 
	{
		spawnTime += Time.deltaTime;
		if (spawnTime >= spawnRate && spawn) {
			spawnTime = 0;
			// The integer Random.Range excludes its upper bound, so the roll is 0–99. With comets
			// allowed, 94–99 (6%) gives a comet, 84–93 (10%) fast, 64–83 (20%) big, and the
			// remaining 64% small.
			spawnChance = Random.Range (0, 100);

			if (allowComet) {
				if (spawnChance > 93)
					toSpawn = asteroid_comet;
				else if (spawnChance > 83)
					toSpawn = asteroid_fast;
				else if (spawnChance > 63)
					toSpawn = asteroid_big;
				else
					toSpawn = asteroid_small;
			}
			else if (allowFast) {
				if (spawnChance > 90)
					toSpawn = asteroid_fast;
				else if (spawnChance > 70)
					toSpawn = asteroid_big;
				else
					toSpawn = asteroid_small;
			}
			else if (allowBig) {
				if (spawnChance > 80)
					toSpawn = asteroid_big;
				else
					toSpawn = asteroid_small;
			}
			else {
				toSpawn = asteroid_small;
			}

			to = new Vector3 (Random.Range (leftLimitX, rightLimitX), screenTopY, spawnZ);  
			from = new Vector3 (Random.Range (leftLimitX, rightLimitX), spawnY, spawnZ);      // set the origin point at the top
			direction = to - from;                                                       // get the direction from origin to target
			// Clamping to length 1 caps the launch speed at spawnVelocity. A gap shorter than one
			// unit gives a proportionally slower asteroid.
			direction = Vector3.ClampMagnitude (direction, 1);
			instantiatedObj = Instantiate (toSpawn, from, Quaternion.identity);
			instantiatedObj.transform.Find ("arrow").position = to;
			// The arrow is turned to face back toward the launch point.
			instantiatedObj.transform.Find ("arrow").LookAt (from);
			instantiatedObj.transform.Find ("asteroid").GetComponent<Rigidbody2D> ().velocity = direction * spawnVelocity;
			// A torque between 20 and 50 gives each asteroid its own spin.
			instantiatedObj.transform.Find ("asteroid").GetComponent<Rigidbody2D> ().AddTorque (Random.Range (20f, 50f));
		}
	}
}
