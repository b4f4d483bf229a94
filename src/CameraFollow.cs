/*
 * Scrolls the main camera upward at a speed driven by the player's height relative to it (this
 * component sits on the player), and kills the player once they fall more than 12 units below the
 * camera. MyStart caches the camera transform that Reset and MoveCamera use. Each update moves the
 * camera, advances the timer, and then checks the fall against the new camera position.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraFollow : MyMonoBehavior {

	#region Properties
	public bool IsEnabled { get; set; }
	public float CamVelocity {get; set;}
	public float CamAcceleration {get; set;}
	#endregion
	
	#region Constants
	private const float CAM_START_SPEED = 2f;
	private const float INITIAL_VELOCITY = 1f;
	private const float MAX_VELOCITY = 15f;
	private const float MAX_VELOCITY_LOWER_BOUND = 13.5f;
	private const float MIN_ACCELERATION = -1f;
	private const float NOOB_SPEED = 10f;
	private const float SPEED_INCREASE_RATE = 1f;
	private const float TOP_EDGE_ACCELERATION_MODIFIER = 2f;
	#endregion
	
	public bool changeColor = false;
		
	#region Member variables
	private Transform cam;
	private float timer = 0f, timeInSecs = 0f, minVelocity = 0f;
	
	#endregion
	
	#region Public fields
	public Image speedBar;
	public Color[] speedBarColors;
	public GameObject debugWindow;
	public Text txtVelocity, txtAcceleration, txtMinVelocity, txtTime;
	#endregion
	
	#region Unity methods
	protected override void MyStart() {
		cam = Camera.main.transform;
	}
	
	protected override void MyUpdate() {
		
		float dt = Time.deltaTime;
		
		MoveCamera(dt);
		UpdateTimer(dt);
		
		if (!Engine.Instance.IsPlayerDead)
		{
			if (transform.position.y < Camera.main.transform.position.y - 12f)
			{
				Engine.Instance.LastPlayerInputSide = 0;
				SendGameplayMessage(GameMessages.GameMessage.MSG_KILL_PLAYER, null);
			}
		}
	}
	#endregion
	
	#region Private methods
	private void UpdateTimer(float dt) {
		timer += dt;
		
		// timeInSecs is the timer rounded to the nearest whole second, with halves going to the
		// even number, so 5.5 s already reads 6 and turns on the floor rule in MoveCamera.
		if (timeInSecs != (int)Mathf.Round(timer)) {
			timeInSecs = (int)Mathf.Round(timer);
		}
	}

	#endregion

	#region Public methods
	public void Reset() {
		
		// Set the camera position to midway above the player's start position
		Vector3 camPos = transform.position;
		camPos.x = 0f;
		camPos.y += 5f;
		camPos.z = cam.position.z;
		cam.position = camPos;
		
		CamVelocity = INITIAL_VELOCITY;
		CamAcceleration = 0f;
		minVelocity = INITIAL_VELOCITY;
		timer = 0f;
		timeInSecs = 0f;
		
		debugWindow.SetActive(Engine.Instance.IsDebugMode);
	}
	
	/// <summary>
	/// While IsEnabled is false the camera holds still, but UpdateTimer keeps counting.
	/// </summary>
	private void MoveCamera(float dt) {

		if (!IsEnabled) {	// if the player is dead, the camera stops
			return;
		}
		
		Vector3 camPos = cam.position;
		Vector3 playerPos = transform.position;
		
		float camSafeZone = 1f;
		
		if (playerPos.y > camPos.y + camSafeZone) {		// whenever the player is entering the camera 'safe zone',
														// the acceleration drastically increases, giving a sense of danger
			CamAcceleration = (playerPos.y - camPos.y + camSafeZone) * dt * 1.5f;
			CamVelocity += Mathf.Pow(playerPos.y - camPos.y + camSafeZone, 2) * TOP_EDGE_ACCELERATION_MODIFIER * dt;
		}
		else {		// the player can stay outside the safe zone and stress!
			// This term turns negative once the player is more than 1 unit below the camera, which
			// slows it. Under NOOB_SPEED it is doubled in either direction; otherwise it never
			// drops below MIN_ACCELERATION per frame.
			CamAcceleration = (playerPos.y - camPos.y + camSafeZone) * dt;
			
			if (CamVelocity < NOOB_SPEED) {		// noobs can stay inside the safe zone and move normally
				CamAcceleration *= 2f;
			}
			else {
				CamAcceleration = Mathf.Max(MIN_ACCELERATION, CamAcceleration);
			}
		}

		CamVelocity += CamAcceleration;
		CamVelocity = Mathf.Clamp(CamVelocity, minVelocity, MAX_VELOCITY);
		
		// The floor speed grows by 1 per second up to 13.5. From timeInSecs 6 on, it is also held
		// at no less than half the current speed: a velocity of 12 lifts a floor below 6 up to 6.
		minVelocity += SPEED_INCREASE_RATE * dt;
		minVelocity = Mathf.Clamp(minVelocity, timeInSecs < 6 ? minVelocity : CamVelocity * 0.5f, MAX_VELOCITY_LOWER_BOUND);
		
		// Print debug info if applicable
		if (Engine.Instance.IsDebugMode)
		{
			txtVelocity.text = string.Format("v: {0:F1}", CamVelocity);
			txtAcceleration.text = string.Format("a: {0:F3}", CamAcceleration);
			txtMinVelocity.text = string.Format("mv: {0:F1}", minVelocity);
			txtTime.text = string.Format("t: {0} s", timeInSecs);
		}
		
		// Translate uses the camera's local axes by default.
		cam.Translate(0f, CamVelocity * dt, 0f);
		
		CamAcceleration = 0f;
	
	}
	#endregion
	
	#region GM methods
	public override void ExecuteRecivedMessage(GameMessages.GameMessage iMessageID, object iArgs)
    {
        base.ExecuteRecivedMessage(iMessageID, iArgs);
		
        switch (iMessageID)
        {
            case GameMessages.GameMessage.MSG_GAMEOVER:
                break;
        }
    }
	#endregion
}
