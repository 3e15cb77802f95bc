/*
 * Keeps up to maxOnScreen collectibles at random on-screen spots while graphicScore is
 * non-negative. While it is negative, it zeroes the count and places one start collectible.
 */
using UnityEngine;

public class CollectibleSpawn : MonoBehaviour {

	public Transform collectible;
	public Transform startCollectible;
	public int maxOnScreen = 2;
	ScoreManager scoreManager;
	bool startSpawned;
	Vector2  position;
	float tempX;
	float tempY;
	public float spawnDistance = 1.0f;
	public float noSpawnZone = 0.1f;
	[HideInInspector] public int nowOnScreen;
	public Vector3 startPosition;
	void  Start (){
	    scoreManager = GameObject.Find ("Level").GetComponent<ScoreManager>();
	}
	void  Update (){
		if(scoreManager.graphicScore < 0){
			nowOnScreen = 0;
			if(!startSpawned){
				Instantiate(startCollectible, startPosition, Quaternion.identity);
				startSpawned = true;
			}
		}else{
			// Clearing the flag lets the start collectible spawn again next time the score goes
			// negative.
			startSpawned = false;
			if(nowOnScreen < maxOnScreen){
				do{
					// Clamping keeps spawns off screen edges: 0.05 becomes 0.1.
					tempX = Mathf.Clamp(Random.value, noSpawnZone, 1-noSpawnZone);
					tempY = Mathf.Clamp(Random.value, noSpawnZone, 1-noSpawnZone);	
					position = Camera.main.ViewportToWorldPoint(new Vector2(tempX, tempY));	
				}while(null != Physics2D.OverlapCircle(position, spawnDistance));
				Instantiate(collectible, position, Quaternion.identity);
				nowOnScreen++;
			}
		}
	}
}
