using UnityEngine;

/// <summary>
/// An opponent swimmer: swims forward along its lane at its own speed while the race clock runs.
/// </summary>
public class Racer : MonoBehaviour {

	// The number of racers that reached the finish before the player, read as the player's place.
	public static int counter;

	// Units a second, set by the scene.
	public float speed;

	private bool reached;

	void Start(){
		// Static, so it survives scene loads: every race starts again from 0.
		counter = 0;
	}

	void Update(){
		if(reached || !Timer.ins.running){
			return;
		}
		transform.position += Vector3.forward * speed * Time.deltaTime;
		if(transform.position.z >= Timer.ins.distance){
			reached = true;
			Timer.ins.Finish();
			if(!PlayerSwimmer.isPlayerReached){
				counter++;
			}
		}
	}
}
