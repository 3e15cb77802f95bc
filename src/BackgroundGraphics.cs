/*
 * Drives the backdrop from ScoreManager.graphicScore. Each frame it reveals up to four paintings
 * based on the pictures count. It then picks one of five bands bounded by dayLimit, sunsetLimit,
 * nightLimit and spaceLimit, and blends the sky, a colour-correction overlay, the layered
 * backgrounds and the clouds between neighbouring band colours. The rainbow, moon and atmosphere
 * are moved into place once each, when the score passes their thresholds. A spawner driven by
 * score distance repositions one reusable object from dayObjects or spaceObjects onto a random
 * parallax layer.
 */
using UnityEngine;

public class BackgroundGraphics : MonoBehaviour 
{
	SpriteRenderer bg00, bg1_1, bg1_2, bg2_1, bg2_2, bg3_1, bg3_2, cloud_1, cloud_2, colorCorrection, space_1, space_2, picture1, picture2, picture3, picture4;
	public Transform atmosphere, rainbow, moon;
	GameObject[] clouds_obj, layers;
	/// <summary>
	/// Holds four renderers. Start fills them from the objects tagged cloud, in the order
	/// FindGameObjectsWithTag returns them.
	/// </summary>
	SpriteRenderer[] clouds = new SpriteRenderer[4];
	ScoreManager scoreManager;
	float lerp;
	Color clearWhite = new Color (1, 1, 1, 0);
	Color cloudWhite = new Color (1, 1, 1, 0.66f);
	Color cloudsWhite = new Color (1, 1, 1, 0.5f);
	Color clearOrange = new Color (1, 0.42f, 0, 0);
	Color orange = new Color (1, 0.42f, 0, 0.42f);
	Color blue = new Color (0, 0, 0.06f, 0.62f);
	Color clearBlue = new Color (0, 0, 0.06f, 0);
	public float dayLimit;
	public float sunsetLimit; 
	public float nightLimit; 
	public float spaceLimit;
	public float atmosphereDistance;
	public float rainbowDistance;
	/// <summary>
	/// These one-shot flags make each landmark move only the first time its threshold is crossed.
	/// </summary>
	bool atmosphereSpawned, rainbowSpawned, moonSpawned;
	public Color day;
	public Color sunset;
	public Color night;
	public Color space;
	bool cloudDisappeared;
	/// <summary>
	/// This flag makes the day-band reset run once on entering the band rather than every frame.
	/// The sunset band clears it, so dropping back to day reapplies the reset.
	/// </summary>
	bool inFirstZone;
	Color spaceColor;
	int spawnLayer;
	/// <summary>
	/// This is the score at which the next background object is placed. It is reset to 0 whenever
	/// the day band is re-entered.
	/// </summary>
	float nextSpawn;
	public float minDistance = 10, maxDistance = 20;
	public float spawnY = 20, spawnX = 20;
	BackgroundObject toSpawn;
	Transform toSpawnTrs;
	SimpleMovement movement;
	Vector3 direction;
	public BackgroundObject[] dayObjects;
	public BackgroundObject[] spaceObjects;
	Parallax parallax;

	void Start()
	{
		scoreManager = GameObject.Find ("Level").GetComponent<ScoreManager> ();
		bg00 = GameObject.Find ("bg00").GetComponent<SpriteRenderer>();
		bg1_1 = GameObject.Find ("bg1_1").GetComponent<SpriteRenderer>();
		bg1_2 = GameObject.Find ("bg1_2").GetComponent<SpriteRenderer>();
		bg2_1 = GameObject.Find ("bg2_1").GetComponent<SpriteRenderer>();
		bg2_2 = GameObject.Find ("bg2_2").GetComponent<SpriteRenderer>();
		bg3_1 = GameObject.Find ("bg3_1").GetComponent<SpriteRenderer>();
		bg3_2 = GameObject.Find ("bg3_2").GetComponent<SpriteRenderer>();
		cloud_1 = GameObject.Find ("Clouds_big").GetComponent<SpriteRenderer>();
		cloud_2 = GameObject.Find ("Clouds_small").GetComponent<SpriteRenderer>();
		colorCorrection = GameObject.Find ("color_correction").GetComponent<SpriteRenderer>();
		space_1 = GameObject.Find ("spaceglow_1").GetComponent<SpriteRenderer>();
		space_2 = GameObject.Find ("spaceglow_2").GetComponent<SpriteRenderer>();
		picture1 = GameObject.Find ("painting_1").GetComponent<SpriteRenderer> ();
		picture2 = GameObject.Find ("painting_2").GetComponent<SpriteRenderer> ();
		picture3 = GameObject.Find ("painting_3").GetComponent<SpriteRenderer> ();
		picture4 = GameObject.Find ("painting_4").GetComponent<SpriteRenderer> ();
		clouds_obj = GameObject.FindGameObjectsWithTag ("cloud");
		int i = 0;
		foreach (GameObject cloud in clouds_obj) {
			clouds [i] = cloud.GetComponent<SpriteRenderer> ();
			i++;
		}
		parallax = GameObject.Find ("1 - Parallax Background").GetComponent<Parallax>();
		layers = parallax.levels;
	}

	void Update()
	{
		int pictures = scoreManager.pictures;
		// A count outside 1–4 skips this block. Paintings are never disabled here, so any already
		// shown stay on.
		if (pictures >= 1 && pictures <= 4)
		{
			if (pictures >= 4)
				picture4.enabled = true;
			if (pictures >= 3)
				picture3.enabled = true;
			if (pictures >= 2)
				picture2.enabled = true;
			picture1.enabled = true;
		}

		// The big and small cloud sprites are hidden while the score is negative.
		if (scoreManager.graphicScore < 0)
		{
			cloud_1.enabled = false;
			cloud_2.enabled = false;
		}
		else
		{
			cloud_1.enabled = true;
			cloud_2.enabled = true;
		}

		//evol day
		if (scoreManager.graphicScore < dayLimit)
		{
			// Entering the day band restores every day value at once: plain day sky, transparent
			// backgrounds, hidden space glow, full cloud alpha and a transparent orange overlay.
			if (!inFirstZone)
			{
				bg00.color = day;
				cloudDisappeared = false;

				nextSpawn = 0;

				//bg colors
				bg1_1.color = clearWhite;
				bg1_2.color = clearWhite;
				bg2_1.color = clearWhite;
				bg2_2.color = clearWhite;
				bg3_1.color = clearWhite;
				bg3_2.color = clearWhite;

				//cloud color
				cloud_1.color = cloudWhite;
				cloud_2.color = cloudWhite;

				foreach(SpriteRenderer cloud in clouds)
				{
					cloud.color = cloudsWhite;
				}

				//space glow
				space_1.enabled = false;
				space_2.enabled = false;

				colorCorrection.enabled = true;
				colorCorrection.color = clearOrange;
				inFirstZone = true;
			}
		}
		//evol sunset
		else if (scoreManager.graphicScore < sunsetLimit)
		{
			// This is the fraction through the sunset band. For example, dayLimit 100, sunsetLimit
			// 200 and score 150 give 0.5, a sky halfway from day to sunset, and overlay alpha
			// 0.21.
			lerp =(scoreManager.graphicScore - dayLimit) / (sunsetLimit - dayLimit);
			bg00.color = Color.Lerp(day, sunset, lerp);
			colorCorrection.color = Color.Lerp(clearOrange, orange, lerp);
			inFirstZone = false;
		}
		//evol night
		else if (scoreManager.graphicScore < nightLimit)
		{
			lerp = (scoreManager.graphicScore - sunsetLimit) / (nightLimit - sunsetLimit);
			bg00.color = Color.Lerp(sunset, night, lerp);
			colorCorrection.color = Color.Lerp(orange, blue, lerp);
			bg1_1.color = Color.Lerp(clearWhite, Color.white, lerp);
			bg1_2.color = Color.Lerp(clearWhite, Color.white, lerp);

			// bg2 and bg3 stop updating once lerp passes 0.62 and 0.2 respectively. They hold
			// roughly those opacities while bg1 reaches full white.
			if (lerp < 0.62f)
			{
				bg2_1.color = Color.Lerp(clearWhite, Color.white, lerp);
				bg2_2.color = Color.Lerp(clearWhite, Color.white, lerp);
			}

			if (lerp < 0.2f)
			{
				bg3_1.color = Color.Lerp(clearWhite, Color.white, lerp);
				bg3_2.color = Color.Lerp(clearWhite, Color.white, lerp);
			}
		}
		else if (scoreManager.graphicScore < spaceLimit)
		{
			lerp = (scoreManager.graphicScore - nightLimit) / (spaceLimit - nightLimit);
			bg00.color = Color.Lerp(night, space, lerp);
			colorCorrection.color = Color.Lerp(blue, clearBlue, lerp);

			// Clouds fade out across this band as 1 - lerp falls from 1 to 0.
			cloud_1.color = Color.Lerp(clearWhite, cloudWhite, 1 - lerp);
			cloud_2.color = Color.Lerp(clearWhite, cloudWhite, 1 - lerp);

			foreach(SpriteRenderer cloud in clouds)
			{
				cloud.color = Color.Lerp(clearWhite, cloudsWhite, 1 - lerp);
			}
		}
		else
		{
			colorCorrection.enabled = false;
			bg00.color = space;
			space_1.enabled = true;
			space_2.enabled = true;
			// The hue advances one degree every 15 rendered frames, so the glow cycles through the
			// full spectrum every 5400 frames at alpha 0.36.
			spaceColor = brightColor (Time.renderedFrameCount / 15f, 0.36f);
			space_1.color = spaceColor;
			space_2.color = spaceColor;

			// Clouds are cleared once per visit to the space band. The day reset clears this flag
			// again.
			if (!cloudDisappeared)
			{
				cloud_1.color = Color.clear;
				cloud_2.color = Color.clear;

				foreach(SpriteRenderer cloud in clouds)
				{
					cloud.color = Color.clear;
				}
				cloudDisappeared = true;
			}
		}

		if(!rainbowSpawned && scoreManager.graphicScore >= rainbowDistance) {
			// The landmark is placed at x 0, y 8, keeping its own z.
			rainbow.position = new Vector3 (0, 8, rainbow.position.z);
			rainbowSpawned = true;
		}

		// The atmosphere appears atmosphereDistance before spaceLimit.
		if(!atmosphereSpawned && scoreManager.graphicScore >= spaceLimit - atmosphereDistance) {
			atmosphere.position = new Vector3 (0, 8, atmosphere.position.z);
			atmosphereSpawned = true;
		}

		// The moon appears 30 score units before nightLimit.
		if(!moonSpawned && scoreManager.graphicScore >= nightLimit - 30) {
			moon.position = new Vector3 (0, 8, moon.position.z);
			moonSpawned = true;
		}


			//background objects spawner
		if(scoreManager.graphicScore > nextSpawn)
		{
			nextSpawn += Random.Range (minDistance, maxDistance);

			if (scoreManager.graphicScore > spaceLimit) 
			{
				toSpawn = randomObj(spaceObjects, toSpawn);
			}
			else 
			{
				toSpawn = randomObj(dayObjects, toSpawn);
			}

			// The chosen entry's existing scene object is moved and reused rather than
			// instantiated.
			toSpawnTrs = toSpawn.obj.transform;

			if (toSpawn.hasColor) {
				// The child sprite at obj/colored gets a random hue at full alpha.
				toSpawnTrs.Find ("obj/colored").GetComponent<SpriteRenderer> ().color = brightColor (Random.Range (0f, 360f), 1);
			}

			// The integer Random.Range gives layers 0–4. For example, layer 2 divides both size
			// and speed by 3, so higher-index layers show smaller, slower objects.
			spawnLayer = Random.Range (0, 5);
			toSpawnTrs.parent = layers [spawnLayer].transform;
			toSpawnTrs.localScale = Vector3.one * toSpawn.maxsize / (spawnLayer + 1);

			toSpawnTrs.position = new Vector3 (Random.Range (-spawnX, spawnX), spawnY, layers [spawnLayer].transform.position.z);

			// The object moves toward the horizontal centre of its spawn range, with a random
			// vertical component between 0 and 1.
			if (toSpawnTrs.position.x > 0)
				direction.x = -1;
			else
				direction.x = 1;
			direction.y = Random.value;
			direction.z = 0;

			movement = toSpawn.obj.GetComponent<SimpleMovement> ();
			movement.speed = direction * toSpawn.movementSpeed / (spawnLayer + 1);

		}
	}

	/// <summary>
	/// Maps a hue in degrees to a fully saturated colour across six 60-degree sectors. For example,
	/// hue 90 is sector 1 with fraction 0.5, giving (0.5, 1, 0). A negative hue stays negative
	/// after %, so it lands in the default sector.
	/// </summary>
	Color brightColor(float hue, float alpha)
	{
		hue = hue % 360f;

		hue /= 60f;
		int hueFloor = (int) Mathf.Floor (hue);
		float hueFraction = hue - hueFloor;
		float hueComplement = 1f - hueFraction;

		switch (hueFloor) {
		case 0:
			return new Color (1f, hueFraction, 0f, alpha);
		case 1:
			return new Color (hueComplement, 1, 0, alpha);
		case 2:
			return new Color (0, 1, hueFraction, alpha);
		case 3:
			return new Color (0, hueComplement, 1, alpha);
		case 4:
			return new Color (hueFraction, 0, 1, alpha);
		default:
			return new Color (1, 0, hueComplement, alpha);
		}
	}

	/// <summary>
	/// Picks a random entry and, if it equals the previous pick, takes the next entry with
	/// wraparound. Two consecutive picks therefore differ unless the array has one entry or
	/// duplicates.
	/// </summary>
	BackgroundObject randomObj(BackgroundObject[] objs, BackgroundObject lastObj)
	{
		int i = Random.Range(0, objs.Length);
		BackgroundObject toReturn = objs [i];
		if(toReturn == lastObj)
		{
			i++;
			if (i == objs.Length)
				i = 0;
			toReturn = objs [i];
		}

		return toReturn;
	}
}

/// <summary>
/// Inspector-editable entry for the background spawner: the scene object to reuse, whether it gets
/// a random colour, its scale on layer 0, and its base drift speed.
/// </summary>
[System.Serializable]
public class BackgroundObject
{
	public GameObject obj;
	public bool hasColor;
	public float maxsize = 1;
	public float movementSpeed;
}
