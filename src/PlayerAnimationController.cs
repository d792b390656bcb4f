/*
 * Picks the running clip from two flags, hoverboard and magnet, giving four clips, and plays only
 * while the game is Playing. PlayRunAnimation is often scheduled with Invoke after jumps, rolls
 * and steps, and cancelled when a new move starts.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour {
	public static PlayerAnimationController instance;
	
	void Awake () {
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
	}

	public void PlayRunAnimation(){
		// Rolling ends here even when the state check below returns early.
		PlayerScript.instance.isRolling = false;

		if (Game.gameState != Game.GameState.Playing) {
			return;
		}
		if( PlayerScript.instance.isHoverBoardActive == 1 ){
			if (PlayerPowerManager.instance.isMagnetEnabled) {
				animation.Play ("H_RunMagnet");
			} else {
				animation.Play ("H_Run");
			}
		} else if (PlayerPowerManager.instance.isMagnetEnabled) {
			animation.Play ("RunMegnet");
		} else {
			animation.Play ("Run");
		}
	}

	internal void OnMagnetDisable()
	{
		if (Game.gameState != Game.GameState.Playing) {
			return;
		}
		// While the Flying clip plays during a jetpack or head start, the run clip is not
		// restored.
		if(animation.IsPlaying("Flying")) return;
		
		if( PlayerScript.instance.isHoverBoardActive == 1 ){
			animation.Play ("H_Run");
		} else {
			animation.Play ("Run");
		}
	}
}
