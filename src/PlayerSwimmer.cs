using UnityEngine;

/// <summary>
/// The player's swimmer, tagged "Player": alternating left and right strokes move it forward,
/// lengthened by the speed upgrade, and spend stamina, which refills faster with the stamina upgrade.
/// </summary>
public class PlayerSwimmer : MonoBehaviour {

	public static bool isPlayerReached;
	public static float stamina;

	// The side of the last stroke that counted: 0 none yet, 1 left, 2 right.
	private int lastStroke;

	void Start(){
		// Static, so it survives scene loads: every race starts again.
		isPlayerReached = false;
		stamina = 1f;
	}

	void Update(){

		stamina += 0.1f * (1 + MainMenu.Staminabuy) * Time.deltaTime;
		if(stamina > 1f){
			stamina = 1f;
		}

		// The result waits for the first three times, so that its rows show real times.
		if(isPlayerReached && Timer.ins.finaltime3 > 0){
			if(Racer.counter < 3){
				GameManager.instance.LevelComplete();
			}else{
				GameManager.instance.LevelFailed();
			}
		}
	}

	public void isLeft(){
		stroke (1);
	}

	public void isRight(){
		stroke (2);
	}

	// A stroke counts only while the race clock runs and after one of the other side.
	private void stroke(int side){
		if(!Timer.ins.running || isPlayerReached || side == lastStroke){
			return;
		}
		lastStroke = side;
		transform.position += Vector3.forward * (1 + MainMenu.speedbuy);
		stamina = (stamina > 0.05f) ? stamina - 0.05f : 0f;

		if(transform.position.z >= Timer.ins.distance){
			isPlayerReached = true;
			Timer.ins.Finish();
		}
	}
}
