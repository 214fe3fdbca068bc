/*
 * Drives an orthographic camera in three modes picked each frame from GameManager: a fixed menu
 * view, a regular mode in Update, and a daily mode in LateUpdate. Event handlers registered in
 * Start set shared state (zoomOut, zoomVel, mShake, mJumpVel) that the per-frame methods read. A
 * death without the skull choice starts a shake and a zoom driven by a decaying zoomVel, and an
 * extra life clears that state. Both gameplay paths ease the ortho size toward targetOrtho while
 * initialZoomIn is set, then snap to it, and end by applying shake.
 */
using UnityEngine;

public class CameraLogic : MonoBehaviour
{
	/// <summary>
	/// Decay factor applied to mShake on each updateShake call; shakeCamera replaces it.
	/// </summary>
	private float mShakeSpeed = 0.925f;
	private float zoomVel = 0.05f;
	/// <summary>
	/// Current shake amplitude; updateShake jitters each axis by up to a quarter of it.
	/// </summary>
	private float mShake = 0.0f;
	private bool mUseDelta = false;
	
	private const float MIN_PLAYER_DISTANCE = 10;
	private float MIN_CAMERA_DISTANCE_TOURNAMENT = 27;
	
	private const float REGULAR_ZOOM = 6.5f;
	private const float MAX_ZOOM = 9;
	/// <summary>
	/// Target orthographic size; 45 / 2.5 starts it at 18 until a per-frame method overwrites it.
	/// </summary>
	private float targetOrtho = 45 / 2.5f;
	
	private bool zoomOut;
	/// <summary>
	/// While true, the ortho size eases toward targetOrtho instead of snapping; it is cleared once
	/// the gap is under 0.1.
	/// </summary>
	private bool initialZoomIn = true;

	private Player playerComp;
	private GameObject player;
	private float cameraVel = 0;
	private float mJumpVel = 0;
	private Camera cameraComp;

	/// <summary>
	/// Fraction of the remaining gap covered per frame during the initial zoom; regular mode raises
	/// it toward 0.25.
	/// </summary>
	private float inc = 0.035f;
	
	private void Start ()
	{
		player = GameObject.Find("Player");
		playerComp = player.GetComponent<Player>();
		cameraComp = gameObject.GetComponent<Camera>();
		// Starts at 50 so the initial zoom eases down toward targetOrtho.
		cameraComp.orthographicSize = 50;
		initialZoomIn = true;
		zoomVel = 0.045f;
		EventManager.Instance.AddListener<GameEventType.PlayerDiedEvent> (OnPlayerDied);
		EventManager.Instance.AddListener<GameEventType.AddedComboEvent> (OnAddedCombo);
		EventManager.Instance.AddListener<GameEventType.HitObstacleEvent> (OnHitObstacle);
		EventManager.Instance.AddListener<GameEventType.EarnedExtraLife> (OnEarnedExtraLife);
		EventManager.Instance.AddListener<GameEventType.GameStartedEvent>(OnGameStarted);

		zoomOut = false;
	}

	private void OnGameStarted (GameEventType.GameStartedEvent e)
	{
		if (!cameraComp) cameraComp = gameObject.GetComponent<Camera>();
		if(GameManager.playingDaily){
			mJumpVel = 0;
			if(!playerComp) {
				player = GameObject.Find("Player");
				playerComp = player.GetComponent<Player>();
			}
			// Daily mode places the camera one unit above the player at z -10, in front of the 2D
			// scene.
			var playerPos = (Vector3)playerComp.actualPlayerPos;
			Vector3 tempPos = new Vector3(playerPos.x, playerPos.y + 1, -10);
			cameraComp.transform.position = tempPos;
		}
	}

	private void OnEarnedExtraLife (GameEventType.EarnedExtraLife e)
	{
		zoomOut = false;
		mShake = 0;
		zoomVel = 0.05f;
	}
	
	private void OnHitObstacle (GameEventType.HitObstacleEvent e)
	{
		
	}

	private void OnAddedCombo (GameEventType.AddedComboEvent e)
	{
		
	}

	private void OnPlayerDied (GameEventType.PlayerDiedEvent e)
	{
		// Choosing the skull skips both the shake and the zoom.
		if(!e.choseSkull){
			shakeCamera(4);
			zoomOut = true;
			
			if(GameManager.playingDaily){
				// jumpModifier is clamped to 15..35 before convertToRange maps it onto 1..2,
				// scaling the starting zoomVel of 0.045.
				float mod = playerComp.jumpModifier;
				if(mod < 15) mod = 15;
				if(mod > 35) mod = 35;
				zoomVel = 0.045f * ExtensionMethods.convertToRange(mod, 15, 35, 1, 2);
			}
		}
	}

	private void OnEnable ()
	{

	}
	
	void testFunction()
	{
		
	}
	
	/// <summary>
	/// In portrait, scales a size by height/width so the horizontal view matches landscape; 9 on a
	/// 1080x1920 screen becomes 16.
	/// </summary>
	float adjust(float zoom)
	{
		if(Screen.height > Screen.width)
		{
			return zoom * Screen.height/Screen.width;
		}
		return zoom;
	}
	
	/// <summary>
	/// Same scaling on REGULAR_ZOOM: 6.5 becomes about 11.56 on 1080x1920.
	/// </summary>
	float getZoom()
	{
		if(Screen.height > Screen.width)
		{
			return REGULAR_ZOOM * Screen.height/Screen.width;
		}
		return REGULAR_ZOOM;
	}
	
	void UpdateTournamentCamera()
	{
		if (zoomOut)
		{
			float zoomOutVel = 0.00033f;
			
			zoomOutVel *= 1.75f;
			
			// zoomVel drops by 0.0005775 per 1/60 s and is clamped at 0, so targetOrtho stops
			// shrinking once it runs out.
			zoomVel -= zoomOutVel * Time.deltaTime * 60;
			if (zoomVel < 0) zoomVel = 0;
			targetOrtho -= adjust(zoomVel);
		}
		
		float zoomIncr = playerComp.jumpModifier * 0.34f;
		zoomIncr = 4;
		if (zoomIncr > adjust(MAX_ZOOM)) zoomIncr = adjust(MAX_ZOOM);
		
		if (!zoomOut){
			targetOrtho += adjust(zoomIncr);
			float minSpeed = 15;
			// Sets targetOrtho to 16.5 plus jumpModifier mapped from 15..38 onto 0..6.
			targetOrtho = 16.5f + ExtensionMethods.convertToRange(playerComp.jumpModifier , minSpeed, minSpeed + 23, 0, 6);
		}


		Vector3 playerPosition = player.transform.position;

		var jumpVelCalc = new Vector3(0, playerComp.jumpVel, 0);
		var actualPosCalc = new Vector3(playerComp.actualPlayerVel, 0 , 0);

		float speedFactor = 1;

		bool mScreenshot = false;

		if (mScreenshot)
		{
			cameraComp.orthographicSize = 20.5f;
		}
		else
		{
			float currentOrtho = cameraComp.orthographicSize;

			if (initialZoomIn)
			{
				if (Mathf.Abs(currentOrtho - targetOrtho) < 0.1) initialZoomIn = false;
				
				// Covers inc of the gap each frame: from 50 toward 18 with inc 0.035 the first
				// step gives 48.88.
				cameraComp.orthographicSize = currentOrtho + (targetOrtho - currentOrtho) * inc;
			}
			else
			{
				cameraComp.orthographicSize = targetOrtho;
			}
		}
					
		bool usePlayerPositionScreenshot = false;

		Vector3 tempPos = new Vector3(playerPosition.x, playerPosition.y, -10);

		// Pulls the point 9 units toward the origin along its own direction, z included.
		tempPos -= tempPos.normalized * 9;

		float min_camera_distance = MIN_CAMERA_DISTANCE_TOURNAMENT;

		var max_dist = min_camera_distance * min_camera_distance;

		// If that lands within 27 of the origin, it is scaled to length 27 and z is reset to -10,
		// keeping the camera out of the centre.
		if (tempPos.sqrMagnitude < max_dist)
		{
			tempPos = tempPos.normalized * min_camera_distance;
			tempPos = new Vector3(tempPos.x, tempPos.y, -10f);
		}

		transform.position = tempPos; //set camera position

		// Rolls the camera by the player's angle about -Z.
		transform.rotation = Quaternion.AngleAxis(playerComp.playerAngle, new Vector3(0, 0, -1));

		// Low-pass filter: mJumpVel moves 10% of the way toward the player's jumpVel each call.
		mJumpVel = mJumpVel + (playerComp.jumpVel - mJumpVel) * 0.1f;

		Vector3 mPos = transform.position;

		if (usePlayerPositionScreenshot)
		{
			mPos += transform.up * mJumpVel * 25;
		}
		

		transform.position = mPos;

		// The offset of 5 is applied along the camera's rolled right axis, not world X.
		cameraVel = 5;

		//auto scroll to right
		transform.position += transform.right.normalized * cameraVel;

		updateShake();
	}
	
	void updateShake()
	{
		if(mShake > 0)
		{
			float mShakeIntensity = mShake * 0.25f;
			float shakeX = UnityEngine.Random.Range(-mShakeIntensity, mShakeIntensity);
			float shakeY = UnityEngine.Random.Range(-mShakeIntensity, mShakeIntensity);
			float shakeZ = UnityEngine.Random.Range(-mShakeIntensity, mShakeIntensity);
			transform.position = transform.position + new Vector3(shakeX, shakeY, shakeZ);
			// With mUseDelta the decay is frame-rate independent, one factor per 1/60 s; otherwise
			// one factor per call.
			if(mUseDelta)
				mShake *= Mathf.Pow(mShakeSpeed, Time.deltaTime * 60);
			else
				mShake *= mShakeSpeed;
			
			// Amplitudes under 0.001 are zeroed so the jitter stops.
			if( mShake < 0.001  ) mShake = 0;
		}
	}
	
	/// <summary>
	/// Update returns early in daily mode, so that mode runs here, after the frame's Update calls.
	/// </summary>
	private void LateUpdate()
	{
		if(!GameManager.inMainMenu() && GameManager.playingDaily){
		    UpdateTournamentCamera();
		    return;
		}
	}
	
	private void Update ()
	{
		if (GameManager.inMainMenu())
		{
			// Menu view: fixed at the origin with ortho size 16.
			transform.position = new Vector3(0, 0, -10);
			cameraComp.orthographicSize = 16;
			return;
		}

		if (GameManager.playingDaily) return;

		if (zoomOut)
		{
			float zoomOutVel = 0.00033f;
			
			if (GameManager.playingDaily)
			{
				zoomOutVel *= 1.75f;
			}
			
			zoomVel -= zoomOutVel * Time.deltaTime * 60;
			if (zoomVel < 0) zoomVel = 0;
			// Regular mode shrinks the ortho size itself rather than targetOrtho.
			cameraComp.orthographicSize -= adjust(zoomVel);
		}
		
		transform.position = new Vector3(0, 0, -10);

		// Zoom grows by 0.34 per jumpModifier unit, capped at adjust(9); a modifier of 20 gives
		// 6.8.
		float zoomIncr = playerComp.jumpModifier * 0.34f;
		if (zoomIncr > adjust(MAX_ZOOM)) zoomIncr = adjust(MAX_ZOOM);
		
		if (!zoomOut){
			targetOrtho = getZoom() + adjust(zoomIncr);
			
			float currentOrtho = cameraComp.orthographicSize;
			
			if (initialZoomIn)
			{
				if (Mathf.Abs(currentOrtho - targetOrtho) < 0.1) initialZoomIn = false;
				
				if (inc < 0.25f)
				{
					// inc grows by 0.00125 per 1/60 s up to 0.25, so the initial zoom speeds up.
					inc += 0.00125f * Time.deltaTime * 60;
				}
				cameraComp.orthographicSize = currentOrtho + (targetOrtho - currentOrtho) * inc;
			}
			else
			{
				cameraComp.orthographicSize = targetOrtho;
			}
			
		}
		
		Vector3 playerPos = playerComp.actualPlayerPos;
		
		float speedFactor = 1;
		
		// The camera sits at 40% of the player's position.
		transform.position = new Vector3(playerPos.x * 0.4f, playerPos.y * 0.4f, -10);
		
		
		float min_camera_distance = MIN_PLAYER_DISTANCE;
		
		Vector2 newPlayerDist = playerPos - transform.position;

		float cam_player_dist_limit = newPlayerDist.magnitude;

		// If the player is over 10 units away, the camera moves by the excess along the player's
		// direction from the origin: a player at (30,0) puts the camera at 12, 18 away, so it
		// moves 8 to 20.
		if (cam_player_dist_limit > min_camera_distance)
		{
			var diffCamDist = cam_player_dist_limit - min_camera_distance;
			transform.position += playerPos.normalized * diffCamDist;
		}
		
		updateShake();
	}
	
	/// <summary>
	/// Starts a shake at the given amplitude; speed is the decay factor per call, or per 1/60 s
	/// when delta is true.
	/// </summary>
	public void shakeCamera(float intensity, float speed = 0.925f, bool delta = false)
	{
		mShake = intensity;
		mShakeSpeed = speed;
		mUseDelta = delta;
	}
}
