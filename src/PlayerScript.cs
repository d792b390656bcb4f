/*
 * Moves the player with a CharacterController each frame while the game is Playing. Forward
 * velocity is rebuilt only on the ground, gravity pulls down unless a jetpack or head start holds
 * height, x slides toward the current lane and y is clamped to a ceiling. Swipe handlers change
 * lanes, jump, roll or end flight, and they schedule PlayerAnimationController.PlayRunAnimation to
 * restore running. Other scripts read and write its int and bool state through instance.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

	public static PlayerScript instance;

	private Transform myTransform;
	/// <summary>
	/// Lane index 0 to 2 into GameManager.lanePositions; the player starts in the middle.
	/// </summary>
	internal int currentLane = 1;
	public GameObject playerFBX;
	public GameObject magnetObject;
	public GameObject jetPackObject;
	public GameObject hoverboardObject;
	public GameObject sneakersL;
	public GameObject sneakersR;
	public CharacterController controller;

	private Vector3 moveDirection = Vector3.zero;
	internal float speedBoostDueToJetPack = 1f;
	internal float speedBoostDueToHeadStart = 1f;
	private float speed;  
	public bool isGrounded;

	public bool isUITouched;

	internal int previousLane;
	internal float baseHeight;

	/// <summary>
	/// These hold 0 or 1 and also act as multipliers, as when isJetPackActive scales the upward
	/// speed.
	/// </summary>
	internal int isJetPackActive;
	internal int isHoverBoardActive;
	internal int isSuperSneakerActive;
	internal int isHeadStart;
	internal bool isRolling;
	/// <summary>
	/// Sum of the active score multipliers; 0 means none is active.
	/// </summary>
	internal int currentRate;
		
	void Awake () {
		instance = this;
		myTransform = transform;
	}
	
	void Start () {
		magnetObject.SetActive (false);
		jetPackObject.SetActive (false);
		sneakersL.SetActive (false);
		sneakersR.SetActive (false);
		hoverboardObject.SetActive (false);
		
		previousLane = currentLane;
		gravity = GameManager.instance.gravity;
		speed = GameManager.instance.playerStartSpeed;
	}
	
	public float yPos;
	private float gravity;
	
	internal bool hasJumpedFromGround;
	private bool jumpJustPressed;

	void Update () {
		
		if(Game.gameState != Game.GameState.Playing){
			return;
		}
		
		isGrounded = controller.isGrounded;
		
		if( controller.isGrounded || PlayerPowerManager.instance.isJetpackEnabled || PlayerPowerManager.instance.isHeadStartEnabled){
			baseHeight = myTransform.position.y;
		}
		
		// Velocity is rebuilt only on the ground, and not in the frame a jump was pressed, because
		// that would overwrite the jump's y; in the air the last velocity carries on. Example:
		// with the jetpack and boost b it becomes (0, 0.4b, b) times speed.
		if ( controller.isGrounded && !jumpJustPressed ){
			if(PlayerPowerManager.instance.isHeadStartEnabled){
				moveDirection = new Vector3 (0, isHeadStart *0.4f * speedBoostDueToHeadStart, 1.0f* speedBoostDueToHeadStart);
			} else {
				moveDirection = new Vector3 (0, isJetPackActive *0.4f * speedBoostDueToJetPack, 1.0f* speedBoostDueToJetPack);
			}

			moveDirection = myTransform.TransformDirection(moveDirection);
			moveDirection *= speed;
		}
		
		jumpJustPressed = false;
		if (!PlayerPowerManager.instance.isJetpackEnabled && !PlayerPowerManager.instance.isHeadStartEnabled) {
			moveDirection.y -= gravity * Time.deltaTime;
		}

		// Caps the fall speed at 80 units per second.
		moveDirection.y = Mathf.Max (-80f, moveDirection.y);
		
		yPos = moveDirection.y;
		controller.Move(moveDirection * Time.deltaTime);
		
		float maxHeight = 0;
		if(PlayerPowerManager.instance.isHeadStartEnabled){
			maxHeight = GameManager.instance.headStartHeight;
		}else{
			maxHeight = GameManager.instance.jetPackHeight;
		}
		
		// Lane changes slide at playerLeftRightSpeed by MoveTowards rather than snapping.
		myTransform.position = Vector3.MoveTowards (myTransform.position, new Vector3 (GameManager.instance.lanePositions [currentLane], myTransform.position.y, myTransform.position.z), GameManager.instance.playerLeftRightSpeed * Time.deltaTime);
		// The 0 floor and the ceiling apply every frame; the ceiling is jetPackHeight unless a
		// head start is active.
		myTransform.position = new Vector3 (myTransform.position.x, Mathf.Clamp (myTransform.position.y, 0f, maxHeight), myTransform.position.z);
		
		if (hasJumpedFromGround && controller.isGrounded) {
			Debug.Log("Has Touched Ground");
			hasJumpedFromGround = false;
			// gravity differs from the base value only after a mid-air roll set it to 1000, and
			// then the roll's own scheduled run clip is left to play.
			if (gravity == GameManager.instance.gravity)
				PlayerAnimationController.instance.PlayRunAnimation();
			
			PlayerPowerManager.instance.isJetPackJustTurnedOff = false;
			gravity = GameManager.instance.gravity;
		}
	}
	
	internal void UpSwiped()
	{
		// A jump is blocked only while the player is airborne with a head start.
		if(!controller.isGrounded 
		   && PlayerPowerManager.instance.isHeadStartEnabled) return;

		
		SoundFxManager.instance.jumpSound.Play ();
		jumpJustPressed = true;
		// Sets the upward speed directly; because jumpJustPressed is set, Update skips the ground
		// rebuild this frame and keeps this y.
		moveDirection.y = GameManager.instance.jumpHeight;
			
		PlayerAnimationController.instance.CancelInvoke ("PlayRunAnimation");

		
		if (isHoverBoardActive == 1) {
			playerFBX.animation.Play ("H_Jump");
		} else {
			playerFBX.animation.Play ("Jump");
		}
		
		hasJumpedFromGround = true;
		
	}
	
	internal void DownSwiped()
	{
		// While the flag is set, the swipe does nothing; otherwise, during a jetpack or head start
		// it ends the flight instead of rolling.
		if(PlayerPowerManager.instance.isJetPackJustTurnedOff) return;
		

		if(PlayerPowerManager.instance.isJetpackEnabled){
			PlayerPowerManager.instance.DisableJetPack();
			return;
		}
		
		if(PlayerPowerManager.instance.isHeadStartEnabled){
			PlayerPowerManager.instance.DisableHeadStart();
			return;
		}
		
		
		SoundFxManager.instance.jumpSound.Play ();
		// A roll in mid-air raises gravity to 1000 to bring the player down fast, and landing
		// restores the base value.
		if(!controller.isGrounded)gravity = 1000f;
		isRolling = true;

		if (isHoverBoardActive == 1) {
			playerFBX.animation.Play ("H_Roll");
		} else {
			playerFBX.animation.Play ("Roll");
		}
		
		PlayerAnimationController.instance.CancelInvoke ("PlayRunAnimation");
		// Running resumes 0.7 s later, which also clears isRolling.
		PlayerAnimationController.instance.Invoke ("PlayRunAnimation", 0.7f);
		
	}
	
	internal void RightSwiped()
	{
		// Lane 2 is the rightmost. previousLane lets a side collision send the player back.
		if (currentLane == 2)
			return;
		
		SoundFxManager.instance.jumpSound.Play ();
		
		previousLane = currentLane;
		currentLane ++;
		
		// isGrounded is the value stored by the last Update.
		if (isGrounded) {
			if (isHoverBoardActive == 1) {
				playerFBX.animation.Play ("H_StepRight");
			} else {
				playerFBX.animation.Play ("StepRight");
			}
			PlayerAnimationController.instance.Invoke ("PlayRunAnimation", 0.2f);
		}
	}
	
	internal void LeftSwiped()
	{
		if (currentLane == 0)
			return;
		
		SoundFxManager.instance.jumpSound.Play ();
		
		previousLane = currentLane;
		currentLane --;
		if (isGrounded) {
			if (isHoverBoardActive == 1) {
				playerFBX.animation.Play ("H_StepLeft");
			} else {
				playerFBX.animation.Play ("StepLeft");
			}
			PlayerAnimationController.instance.Invoke ("PlayRunAnimation", 0.2f);
		}
	}
	
	
	internal void DoubleClicked()
	{
		// A double tap asks for a hoverboard; it is ignored while flying, just after a flight, in
		// the air or when a board is already on.
		if (playerFBX.animation.IsPlaying ("Flying") || PlayerPowerManager.instance.isJetPackJustTurnedOff || PlayerPowerManager.instance.isHeadStartEnabled) {
			return;
		}
		
		if (!controller.isGrounded || instance.isHoverBoardActive == 1) {
			return;
		}
		Debug.Log ("DoubleClicked");
		GamePlayGUI.instance.OnUseHoverboard ();
	}
}
