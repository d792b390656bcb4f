/*
 * Turns power-ups on and off and times them. Each Enable method sets its flags and the matching
 * PlayerScript fields, cancels any pending Disable and schedules a new one, so picking up a power
 * that is already active restarts its timer. Most durations come from Game; the hoverboard lasts
 * 30 s and the head start 10 s. Disabling jetpack, magnet, sneakers or head start clears
 * PowerUpGenerator.isPowerOnScreen, which lets the next recycled platform spawn a power. The
 * multipliers add into PlayerScript.currentRate, which GamePlayGUI uses for scoring.
 */
using UnityEngine;

public class PlayerPowerManager : MonoBehaviour {

	public static PlayerPowerManager instance;

	internal bool isMagnetEnabled;
	internal bool isJetpackEnabled;
	internal bool isSuperSneakerEnabled;
	internal bool isHeadStartEnabled;
	internal bool isHoverboardEnabled;
	internal bool isMultiplierEnabled;
	/// <summary>
	/// Set when a jetpack or head start ends and cleared by PlayerScript on landing; while set,
	/// down swipes and double taps are ignored.
	/// </summary>
	internal bool isJetPackJustTurnedOff;

	internal int multiplierRate = 1;

	void Awake () {
		instance = this;
	}


	void Start(){
	}

	private void resetRunAnim(){
		PlayerAnimationController.instance.PlayRunAnimation ();
	}

	internal void EnableJetPack()
	{
		// A pending run clip from an earlier step or roll would otherwise replace the Flying clip.
		PlayerAnimationController.instance.CancelInvoke ("PlayRunAnimation");

		// Marks the player as airborne, so PlayerScript.Update restores the run clip and base
		// gravity on landing.
		PlayerScript.instance.hasJumpedFromGround = true;
		PlayerScript.instance.hoverboardObject.SetActive (false);
		PlayerScript.instance.playerFBX.animation.Play("Flying");
		PlayerScript.instance.speedBoostDueToJetPack = GameManager.instance.speedBoostDueToJetPack;
		PlayerScript.instance.jetPackObject.SetActive (true);
		PlayerScript.instance.isJetPackActive = 1;
		isJetpackEnabled = true;
		CancelInvoke("DisableJetPack");
		Invoke ("DisableJetPack", Game.GetJetPackUseTime()); 
		StartCoroutine (UpperCoinsScript.instance.CreateJetpackCoins ());
	}

	internal void DisableJetPack()
	{
		// Returns when already off, so the timed call after an early down-swipe exit does nothing.
		if(!instance.isJetpackEnabled)return;

		if (instance.isHoverboardEnabled) {
			PlayerScript.instance.hoverboardObject.SetActive (true);
			PlayerScript.instance.playerFBX.animation.Play("H_Jump");
		} else {
			PlayerScript.instance.hoverboardObject.SetActive (false);
			PlayerScript.instance.playerFBX.animation.Play("Jump");
		}
		// 1 is the neutral factor in PlayerScript's forward and upward velocity.
		PlayerScript.instance.speedBoostDueToJetPack = 1f;
		PowerUpGenerator.instance.isPowerOnScreen = false;
		isJetPackJustTurnedOff = true;
		isJetpackEnabled = false;
		PlayerScript.instance.isJetPackActive = 0;
		PlayerScript.instance.jetPackObject.SetActive (false);
		
	}


	internal void EnableMagnet()
	{
		if (!instance.isHoverboardEnabled) {
			PlayerScript.instance.playerFBX.animation.Play ("RunMegnet");
		} else {
			PlayerScript.instance.playerFBX.animation.Play ("H_RunMagnet");
		}
		PlayerScript.instance.magnetObject.SetActive (true);
		isMagnetEnabled = true;
		CancelInvoke("DisableMagnet");
		Invoke ("DisableMagnet", Game.GetMagnetUseTime());
	}

	/// <summary>
	/// OnMagnetDisable runs before the flag is cleared, but it does not read the flag.
	/// </summary>
	void DisableMagnet()
	{
		PowerUpGenerator.instance.isPowerOnScreen = false;
		PlayerScript.instance.magnetObject.SetActive (false);

		PlayerAnimationController.instance.OnMagnetDisable ();
		isMagnetEnabled = false;
	}

	internal void EnableSuperSneakers()
	{
		PlayerAnimationController.instance.CancelInvoke ("PlayRunAnimation");
		
		PlayerScript.instance.isSuperSneakerActive = 1;
		PlayerScript.instance.sneakersL.SetActive (true);
		PlayerScript.instance.sneakersR.SetActive (true);
		isSuperSneakerEnabled = true;
		
		PlayerAnimationController.instance.PlayRunAnimation ();
		CancelInvoke("DisableSuperSneakers");
		Invoke ("DisableSuperSneakers", Game.GetSuperSneakersUseTime());
	}
	
	internal void DisableSuperSneakers()
	{
		PowerUpGenerator.instance.isPowerOnScreen = false;
		PlayerScript.instance.isSuperSneakerActive = 0;
		PlayerScript.instance.sneakersL.SetActive (false);
		PlayerScript.instance.sneakersR.SetActive (false);
		isSuperSneakerEnabled = false;
	}

	internal void EnableMultiplier2X()
	{
		// The rate rises only when no 2x timer is pending, so a second pickup extends the time
		// without stacking. Example: from 0, 2x gives 2, a 5x on top gives 7, and when the 2x ends
		// the rate is 5.
		if(!IsInvoking("DisableMultiplier2X")) PlayerScript.instance.currentRate += 2;
		CancelInvoke("DisableMultiplier2X");
		Invoke ("DisableMultiplier2X", Game.GetMultiplier2XUseTime());
	}

	internal void DisableMultiplier2X()
	{
		// The clamp keeps the rate at or above 0.
		PlayerScript.instance.currentRate = Mathf.Max(PlayerScript.instance.currentRate - 2,0);
	}

	internal void EnableMultiplier5X()
	{
		if(!IsInvoking("DisableMultiplier5X")) PlayerScript.instance.currentRate += 5;
		CancelInvoke("DisableMultiplier5X");
		Invoke ("DisableMultiplier5X", Game.GetMultiplier5XUseTime());
	}
	
	internal void DisableMultiplier5X()
	{
		PlayerScript.instance.currentRate = Mathf.Max(PlayerScript.instance.currentRate - 5,0);
	}

	internal void EnableHoverboard()
	{
		PlayerAnimationController.instance.CancelInvoke ("PlayRunAnimation");
		
		PlayerScript.instance.isHoverBoardActive = 1;
		PlayerScript.instance.hoverboardObject.SetActive(true);
		isHoverboardEnabled = true;
		
		PlayerAnimationController.instance.PlayRunAnimation ();
		CancelInvoke("DisableHoverboard");
		Invoke ("DisableHoverboard", 30f);
	}
	
	/// <summary>
	/// Also called from PlayerCollisionDetector on a hit; the scheduled call still runs later and
	/// repeats the same resets.
	/// </summary>
	internal void DisableHoverboard()
	{
		PlayerScript.instance.isHoverBoardActive = 0;
		PlayerScript.instance.hoverboardObject.SetActive (false);
		isHoverboardEnabled = false;

		PlayerAnimationController.instance.PlayRunAnimation ();
	}

	internal void EnableHeadStart()
	{
		Debug.Log ("EnableHeadStart");
		PlayerAnimationController.instance.CancelInvoke ("PlayRunAnimation");
		
		PlayerScript.instance.hasJumpedFromGround = true;
		PlayerScript.instance.hoverboardObject.SetActive (false);
		PlayerScript.instance.playerFBX.animation.Play("Flying");
		Debug.Log ("Flying");
		// Head start uses its own boost field, which PlayerScript reads instead of the jetpack
		// boost while isHeadStartEnabled is true.
		PlayerScript.instance.speedBoostDueToHeadStart = GameManager.instance.speedBoostDueToHeadStart;
		PlayerScript.instance.jetPackObject.SetActive (true);
		PlayerScript.instance.isHeadStart = 1;
		isHeadStartEnabled = true;

		CancelInvoke("DisableHeadStart");
		Invoke ("DisableHeadStart", 10f); 
	}
	
	internal void DisableHeadStart()
	{
		// Returns when already off, so the 10 s timer after an early down-swipe exit does nothing.
		if(!instance.isHeadStartEnabled)return;
		
		if (instance.isHoverboardEnabled) {
			PlayerScript.instance.hoverboardObject.SetActive (true);
			PlayerScript.instance.playerFBX.animation.Play("H_Jump");
		} else {
			PlayerScript.instance.hoverboardObject.SetActive (false);
			PlayerScript.instance.playerFBX.animation.Play("Jump");
		}
		PlayerScript.instance.speedBoostDueToHeadStart = 1f;
		PowerUpGenerator.instance.isPowerOnScreen = false;
		isJetPackJustTurnedOff = true;
		isHeadStartEnabled = false;
		PlayerScript.instance.isHeadStart = 0;
		PlayerScript.instance.jetPackObject.SetActive (false);
		
	}
}
