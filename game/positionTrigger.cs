/*
 * Invisible checkpoint volume. When a car leaves it, its id is stored as that car's last
 * checkpoint, and a computer car also gets its speed adjusted and its rank recomputed.
 */
using UnityEngine;


public class positionTrigger : MonoBehaviour {
	
	AIManager aiManager;
	
	public int id = 0;
	
	static int racersThroughLine = 0;
	
	bool enableLastPart;
	

	// Use this for initialization
	void Start () {
		
		renderer.enabled = false;
		
		name = "checkPoint " + id;
		
		if (id >= 185 && id <= 296)
		{
			enableLastPart = false;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (PlayerManager.lapsTraveledByPlayer > 0)
		{
			enableLastPart = true;
		}
	}
	
	
	
	
	void OnTriggerExit (Collider collision)
	{
		if (collision.tag == "CPU" 
			   && collision.gameObject.GetComponent<AIManager>())
		{
			aiManager = collision.gameObject.GetComponent<AIManager>();
			
			// The gap in checkpoint ids between this checkpoint and the player's last one is
			// passed on, and it is positive when the computer car is further along.
			aiManager.changeSpeed(id - PlayerManager.lastPlayerCheckpoint);
			
			
			aiManager.myLastCheckpoint = id;
			
			aiManager.rankPosition();
		}
		
		if (collision.tag == "Player")
		{
			// PlayerManager reads this shared value to count laps.
			PlayerManager.lastPlayerCheckpoint = id;
		}
		
	}
	
	void OnTriggerEnter (Collider collision)
	{
	}
}
