using UnityEngine;

/// <summary>
/// Race clock: runs from the whistle at the end of the 13-second intro and keeps the times of the
/// first three swimmers, player or racer, to reach the finish line.
/// </summary>
public class Timer : MonoBehaviour {

	public static Timer ins;

	// One finish line for every swimmer, as a distance forward from the start.
	public float distance = 50f;

	public float time;
	public bool running;

	public float finaltime1;
	public float finaltime2;
	public float finaltime3;

	private int finished;

	void Start(){

		ins = this;

		// Ends with GameManager's intro, which is invoked with the same delay.
		Invoke ("whistle",13.0f);
	}

	void Update(){
		// Time.deltaTime is 0 while the game is paused, so the clock stops with it.
		if(running){
			time += Time.deltaTime;
		}
	}

	private void whistle(){
		running = true;
	}

	/// <summary>
	/// Called once by each swimmer as it reaches the finish; later finishers fill no slot.
	/// </summary>
	public void Finish(){
		finished++;
		if(finished == 1){
			finaltime1 = time;
		}else if(finished == 2){
			finaltime2 = time;
		}else if(finished == 3){
			finaltime3 = time;
		}
	}
}
