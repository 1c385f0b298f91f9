/*
 * Moves one of two paired balls and links it to its partner through RedBall. Start stores the
 * gravity scale and zeroes it so the ball hangs still. GameStart, after a short Invoke, restores
 * gravity and throws the ball up and sideways, and taps count only once EnablePlayer runs half a
 * second later. Each tap sets the velocity up and toward Direction, and walls or the partner ball
 * flip Direction. Killing either ball also kills its partner. Only the Blue ball updates the
 * score, reports game over and handles the END trigger, which flies both balls up and puts them
 * back at their start.
 */
using UnityEngine;  
 
public class MyPlayer : MonoBehaviour {
	
	[SerializeField]
	private float Velocity;
	[SerializeField]
	private float DirectionVelocity;
	[SerializeField]
	private float DirectionForce;
	[SerializeField]
	private MapGenerator Map;
	[SerializeField]
	private GameManager GameManager;
	[SerializeField]
	private bool Blue;
	[SerializeField]
	private MyPlayer RedBall;
	[SerializeField]
	private Collider2D ReviveCircle;
	[SerializeField]
	private SpriteRenderer HighLight;
	[SerializeField]
	private Color[] ColorSet1;
	[SerializeField]
	private Color[] ColorSet2;
	[SerializeField]
	private Color[] ColorSet3;
	
	/// <summary>
	/// Holds the inspector gravity scale while Start zeroes the live value; RunGameStart restores
	/// it.
	/// </summary>
	private float GravityS;
	private float FirstHeight;
	private Rigidbody2D Body;
	private int FloorTextNumber;
	private AudioFxManager AudioFX;
	private bool isDead;
	
	/// <summary>
	/// -1 means moving left, 1 right and 0 dead. The sign drives the tap velocity and the
	/// horizontal slowdown in Update.
	/// </summary>
	private int Direction;
	
	private Vector2 FirstPos;
	private SpriteRenderer SR;
	
	/// <summary>
	/// Starts true and is cleared only by EnablePlayer; nothing here sets it true again.
	/// </summary>
	private bool PlayerDisable = true;
	
	/// <summary>
	/// Set for 0.3 seconds after a wall sound so repeated contacts don't replay it.
	/// </summary>
	private bool WaitWallContact;
	private Color MainColor;
	private int SetColorNumber;
	
	private bool levelFinished;
	
	void Start()
	{
		Direction = 0;
		isDead = false;
		Body = GetComponent<Rigidbody2D>();
		AudioFX = GameObject.FindWithTag("AF").GetComponent<AudioFxManager>();
		SR = GetComponent<SpriteRenderer>();
		GravityS = Body.gravityScale;
		Body.gravityScale = 0;
		FirstPos = new Vector2(transform.position.x, transform.position.y);
		FirstHeight = transform.position.y;
	}
	
	public void GameStart()
	{
		Invoke("RunGameStart", 0.01f);
	}
	
	void RunGameStart()
	{
		MainColor = SR.color;
		Body.velocity = new Vector2(Body.velocity.x, Velocity / 2f);
		GameManager.Enable = true;
		Body.gravityScale = GravityS;
		Body.simulated = true;
		Body.bodyType = RigidbodyType2D.Dynamic;
		
		// Blue launches left with +320 spin and red launches right with -320, both at 1.2 times
		// the tap speeds.
		if(Blue)
		{
			Direction = -1;
			Body.velocity = new Vector2(Direction * DirectionVelocity * 1.2f, Velocity * 1.2f);
			Body.angularVelocity = 320;
		}
		else
		{
			Direction = 1;
			Body.velocity = new Vector2(Direction * DirectionVelocity * 1.2f, Velocity * 1.2f);
			Body.angularVelocity = -320;
		}
		
		// Taps are ignored for the first 0.5 seconds after launch.
		Invoke("EnablePlayer", 0.5f);
	}
	
	void EnablePlayer()
	{
		PlayerDisable = false;
	}
	
	void Update()
	{
		if(PlayerDisable)
		{
			return;
		}
		if(isDead || !GameManager.Enable)
		{
			return;
		}
		
		if(Blue)
		{
			// Height climbed is counted in 3-unit floors: starting at y 0, y 31.5 gives floor 10.
			// The score only rises, so falling below a reached floor never lowers it.
			int Floor = Mathf.FloorToInt((transform.position.y - FirstHeight) / 3.0f);
			if(Floor > GameManager.Score)
			{
				GameManager.Score = Floor;
			}
		
			if(Floor % 10 == 0 && FloorTextNumber <= Floor)
			{
			}
		}
		
			
		// In the Windows editor, Fire1 is the tap. Elsewhere, every touch that begins this frame
		// counts, each setting the same velocity.
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			if(Input.GetButtonDown("Fire1") && !GameManager.InMenu)
			{
				// The velocity is assigned rather than added, so every tap gives the same jump
				// regardless of current fall speed.
				Body.velocity = new Vector2(Direction * DirectionVelocity, Velocity);
				if(Blue)
				{
					AudioFX.Tap();
				}	
			}
		}
		else
		{
			for(int i=0;i<Input.touchCount;i++)
			{
				if(Input.GetTouch(i).phase == TouchPhase.Began && !GameManager.InMenu)
				{
					Body.velocity = new Vector2(Direction * DirectionVelocity, Velocity);
					if(Blue)
					{
						AudioFX.Tap();
					}
				}
			}
		}
		
		// Horizontal speed drops by 0.02 per frame while it exceeds 0.5 in the moving direction. A
		// speed of 2.0 takes about 75 frames to fall to 0.5, so the slowdown depends on frame
		// rate.
		if(Direction > 0)
		{
			if(Body.velocity.x > 0.5f)
			{
				Body.velocity -= new Vector2(0.02f, 0);
			}
		}
		else if(Direction < 0)
		{
			if(Body.velocity.x < -0.5f)
			{
				Body.velocity += new Vector2(0.02f, 0);
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(isDead)
		{
			return;
		}
		
		if(other.CompareTag("DeadZone"))
		{
			// Every DeadZone-tagged collider except the one named exactly "DeadZone" is switched
			// off on contact, so each of those fires only once.
			if(other.name != "DeadZone")
			{
				other.GetComponent<Collider2D>().enabled = false;
			}
			
			Die();
		}
		// Only the Blue ball reacts to END, and it disables that collider so the end fires once.
		// levelFinished then stops the wall and background colour changes for the rest of the
		// level.
		if(other.CompareTag("END") && Blue)
		{
			other.GetComponent<Collider2D>().enabled = false;
			GameManager.EndPos = other.transform.position.y;
			ChallengeEnd();
			levelFinished = true;

			if(Blue)
			{
				AudioFX.EndEffect(transform.position.y);
				
				AudioFX.WinEffect(other.transform.position.y);
			}
							
			this.GameManager.ChallengeEnd();
		}
		
	}
	
	void OnCollisionEnter2D(Collision2D other)
	{
		if(isDead)
		{
			return;
		}
		if(other.collider.tag == "Obstacle")
		{
			Die();
		}
		if(other.collider.tag == "LeftWall")
		{
			Direction = 1;
			// A wall bounce sets the velocity from DirectionForce: with DirectionForce 4 the ball
			// leaves at (±5.2, 6.2), away from the wall it hit.
			Body.velocity = new Vector2(Direction * DirectionForce * 1.3f, DirectionForce * 1.55f);
			Body.angularVelocity = -320;
			if(!WaitWallContact)
			{
				AudioFX.LightWallEffectLeft(transform.position.y);
				WallContact();
			}
		}
		if(other.collider.tag == "RightWall")
		{
			Direction = -1;
			Body.velocity = new Vector2(Direction * DirectionForce * 1.3f, DirectionForce * 1.55f);
			Body.angularVelocity = 320;
			if(!WaitWallContact)
			{
				AudioFX.LightWallEffectRight(transform.position.y);
				WallContact();
			}

			// Colour changes happen only on right-wall bounces and only in the listed levels.
			// SetColorNumber is shared by all three colour sets, so any change advances the index
			// for the others; each set is read modulo its length.
			if(!levelFinished)
			{
				if(PlayerPrefs.GetInt("LastLevel") == 10 || PlayerPrefs.GetInt("LastLevel") == 24 || PlayerPrefs.GetInt("LastLevel") == 38 || PlayerPrefs.GetInt("LastLevel") == 52 || PlayerPrefs.GetInt("LastLevel") == 66 || PlayerPrefs.GetInt("LastLevel") == 73 || PlayerPrefs.GetInt("LastLevel") == 80 || PlayerPrefs.GetInt("LastLevel") == 94)
				{
					SetColorNumber ++;
					Map.WallColorChange(ColorSet2[SetColorNumber % ColorSet2.Length]);
				}

				if(PlayerPrefs.GetInt("LastLevel") == 8 || PlayerPrefs.GetInt("LastLevel") == 15 || PlayerPrefs.GetInt("LastLevel") == 26 || PlayerPrefs.GetInt("LastLevel") == 36 || PlayerPrefs.GetInt("LastLevel") == 43 || PlayerPrefs.GetInt("LastLevel") == 57 || PlayerPrefs.GetInt("LastLevel") == 71 || PlayerPrefs.GetInt("LastLevel") == 85 || PlayerPrefs.GetInt("LastLevel") == 99)
				{
					SetColorNumber ++;
					Map.BackColorChange(ColorSet3[SetColorNumber % ColorSet3.Length]);
				}
			}
		}
		
		if(other.collider.tag == "Ball")
		{
			// A ball moving left turns right and plays the contact sound. Any other Direction,
			// including 0, turns left without a sound.
			if(Direction == -1)
			{
				AudioFX.BallContact();
				Direction = 1;
				Body.velocity = new Vector2(Direction * DirectionForce * 1.3f, DirectionForce * 1.55f);
				Body.angularVelocity = -320;
			}
			else
			{
				Direction = -1;
				Body.velocity = new Vector2(Direction * DirectionForce * 1.3f, DirectionForce * 1.55f);
				Body.angularVelocity = 320;
			}

			if(PlayerPrefs.GetInt("LastLevel") == 33 || PlayerPrefs.GetInt("LastLevel") == 61 || PlayerPrefs.GetInt("LastLevel") == 89)
			{
				SetColorNumber ++;
				SR.color = ColorSet1[SetColorNumber % ColorSet1.Length];
			}
		}
	}
	
	void WallContact()
	{
		WaitWallContact = true;
		Invoke("DisableWallContact", 0.3f);
	}
	
	void DisableWallContact()
	{
		WaitWallContact = false;
	}
	
	/// <summary>
	/// Undoes Die where the ball stopped and launches it again as RunGameStart does; the revive
	/// circle is on for a moment to clear the obstacles around it.
	/// </summary>
	public void Revive()
	{
		isDead = false;
		SR.enabled = true;
		gameObject.layer = 0;
		HighLight.enabled = true;
		ReviveCircle.enabled = true;
		Invoke("HideReviveCircle", 1f);
		RunGameStart();
	}
	
	void HideReviveCircle()
	{
		ReviveCircle.enabled = false;
	}
	
	void Die()
	{
		// Die calls the partner's Die, which calls back into this one. This flag makes the second
		// call return, so the pair stops after one round.
		if(isDead)
		{
			return;
		}
		isDead = true;
		Direction = 0;
		Body.simulated = false;
		Body.bodyType = RigidbodyType2D.Kinematic;
		AudioFX.Explode(transform.position);
		SR.enabled = false;
		// Revive restores layer 0.
		gameObject.layer = 8;
		HighLight.enabled = false;
		
		// Only the Blue ball reports game over and shakes the object tagged "Cam"; both balls
		// still die.
		if(Blue)
		{
			GameManager.GameOver();
			GameObject.FindWithTag("Cam").SendMessage("Shake");
		}
		
		OtherBallDie();
	}
	
	void OtherBallDie()
	{
		RedBall.Die();
	}
	
	void ChallengeEnd()
	{
		RestartPlayer();
		RedBall.RestartPlayer();
	}
	
	void RestartPlayer()
	{
		if(Blue)
		{
			Direction = -1;
			Body.gravityScale = 0;
			// With gravity off, the ball rises straight up at 2.8 times Velocity for 0.6 seconds
			// before PlayerReset runs.
			Body.velocity = new Vector2(0f, Velocity * 2.8f);
			Body.angularVelocity = 320;
		}
		else
		{
			Direction = 1;
			Body.gravityScale = 0;
			Body.velocity = new Vector2(0f, Velocity * 2.8f);
			Body.angularVelocity = -320;
		}
		
		Invoke("PlayerReset", 0.6f);
	}
	
	void PlayerReset()
	{
		// Returns the ball to the start position stored in Start, keeping its z, and switches
		// physics off. The ball stays still until GameStart launches it again.
		transform.position = new Vector3(FirstPos.x, FirstPos.y, transform.position.z);
		Body.gravityScale = 0;
		Body.simulated = false;
		Body.bodyType = RigidbodyType2D.Kinematic;
	}
}
