/*
 * Reacts to the player's trigger contacts by tag. Obstacles end the game unless the jetpack is on,
 * and a hoverboard absorbs one hit by hiding the obstacle and ending the board. Power-ups and
 * mystery boxes are destroyed after granting their effect, while coins are only deactivated so the
 * coin pool can reuse them.
 */
using UnityEngine;

public class PlayerCollisionDetector : MonoBehaviour {

	public ParticleEmitter coinPfx;

	void OnTriggerEnter (Collider other) {
		switch (other.tag) {
		case "Side Collider":
			// PlayerScript.Update then slides the player back toward the lane they came from.
			PlayerScript.instance.currentLane = PlayerScript.instance.previousLane;
			break;
		case "SmallBarigade":
			if( !PlayerPowerManager.instance.isJetpackEnabled ){
				if( PlayerScript.instance.isHoverBoardActive == 1 ){
					other.gameObject.SetActive(false);
					PlayerPowerManager.instance.DisableHoverboard();
					// break leaves the switch, so this hit does not end the game.
					break;
				}
				GameManager.instance.GameIsOver ();
				PlayerScript.instance.playerFBX.animation.Play ("DeathOne");
			}
			break;
		case "LargeBarigade":
			// Large barricades can also be rolled under; isRolling stays true from a down swipe
			// until PlayRunAnimation clears it.
			if( !PlayerPowerManager.instance.isJetpackEnabled && !PlayerScript.instance.isRolling){
				if( PlayerScript.instance.isHoverBoardActive == 1 ){
					other.gameObject.SetActive(false);
					PlayerPowerManager.instance.DisableHoverboard();
					break;
				}
				GameManager.instance.GameIsOver ();
				PlayerScript.instance.playerFBX.animation.Play ("DeathTwo");
			}
			break;
		case "Train":
			if( !PlayerPowerManager.instance.isJetpackEnabled ){
				if(PlayerScript.instance.isHoverBoardActive == 1){
					// The parent of the train's collider is deactivated, not the collider object
					// itself.
					other.gameObject.transform.parent.gameObject.SetActive(false);
					PlayerPowerManager.instance.DisableHoverboard();
					break;
				}
				GameManager.instance.GameIsOver ();
				PlayerScript.instance.playerFBX.animation.Play ("DeathTwo");
			}
			break;
		case "MagnetPower":
			PlayerPowerManager.instance.EnableMagnet();
			Destroy(other.gameObject);
			break;
		case "JatPackPower":
			PlayerPowerManager.instance.EnableJetPack();
			Destroy(other.gameObject);
			break;
		case "SuperSneak":
			PlayerPowerManager.instance.EnableSuperSneakers();
			Destroy(other.gameObject);
			break;
		case "2xScores":
			PlayerPowerManager.instance.EnableMultiplier2X();
			Destroy(other.gameObject);
			break;
		case "5xScores":
			PlayerPowerManager.instance.EnableMultiplier5X();
			Destroy(other.gameObject);
			break;
		case "MysteryBox":
			Game.GetMysteryBox();
			Destroy(other.gameObject);
			break;
		case "SuperMysteryBox":
			Game.GetSuperMysteryBox();
			Destroy(other.gameObject);
			break;
		case "Coin":
			GamePlayGUI.instance.OnCoinCollected();
			SoundFxManager.instance.coinCollectSound.Play();
			coinPfx.emit = true;
			// Emission is switched off 0.005 s later, giving a short particle burst per coin.
			Invoke("StopCoinPfxEmition", 0.005f);
			other.gameObject.SetActive(false);
			break;
		}
		
	}
	
	void StopCoinPfxEmition(){
		 coinPfx.emit = false;
	}
}
