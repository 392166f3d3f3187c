using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Ball controller: a kick needs a touch while the ball overlaps a body sensor, and hitting the
/// floor ends the round.
/// </summary>
public class ballMechanics : MonoBehaviour {
	
	//VARS
	public GameObject spawnPoint;
	public GameObject player;
	public Transform leftLimit, rightLimit;
	public Text scoreText, hitsText, recordText;
	public GameObject ressetBT;
	public AudioClip ball1, ball2, oh;

	private Animator anim;
	private Vector3 currentVel,playerPos;
	private Quaternion playerRot;
	private bool grounded;
	private int score,hits,hitType,lastHit;
	private bool newHit;
	private int showInters;

	public int partidasParaPubli = 5;

	//force of the rebound and sides
	public float reboundForce = 10f;
	public float sideForce = 10f;

	//invert ball direction
	private int leftSide = 1;

	//score related
	private int bonus = 1;
	
	
	void Start () {
		ressetBT.SetActive(false);
		//get player animator and parts
		anim = player.GetComponent<Animator>();
		
		//keep player position in a var
		playerPos = player.transform.position;
		playerRot = player.transform.rotation;
		
		//score
		scoreText.text = "0";
		hitsText.text = "0";
		
		// GetInt returns 0 when no record has been saved yet.
		recordText.text = PlayerPrefs.GetInt("record").ToString();
		
		GetComponent<ParticleSystem>().Stop();
	}
	
	
	void Update () {
		// Gravity follows the countdown every frame, so the ball hangs at spawn until Go.
		checkGameStart();
		
		// The player is pinned every frame so the animated body never drifts from its start pose.
		playerPosition();
		
		//reset
		if (Input.GetKeyDown(KeyCode.Space)){
	      	ballReset();
		}
		
	}
	
	//trigger ball
	void OnTriggerStay (Collider other) { 
		// Only a falling ball can be hit, so a ball still rising from the last kick is ignored by
		// the sensors.
		if (GetComponent<Rigidbody>().velocity.y < 0f){
			newHit = true;
		}else{
			newHit = false;
		}
		
		if (!grounded && newHit){			
			//collider of right leg
			if(other.name.Contains("kneeRSensor")){
				//if has touches
				foreach(Touch touch in  Input.touches){
					// The right knee accepts any new or held touch anywhere on screen; the other
					// sensors also check the screen half.
					if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary){
						//up force
						GetComponent<Rigidbody>().velocity = new Vector3(0f,reboundForce,0f);
						//ball rotation
						GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(600,900)*(Random.Range(0,2)*2-1),Random.Range(600,900)*(Random.Range(0,2)*2-1),Random.Range(600,900)*(Random.Range(0,2)*2-1));
						anim.SetTrigger("RKnee");
						hitType = 1;
						hits++;
						scoreCalc();
						playBallSound();
						
						//side force in random
						if(Random.Range(1,4) > 1){
							//u have to reset the x velocity ffirst, then apply the force
							currentVel = GetComponent<Rigidbody>().velocity;
							currentVel.x = 0f;
							GetComponent<Rigidbody>().velocity = currentVel + new Vector3(leftSide*sideForce,0f,0f);
							// Flipping the sign sends the next side push the other way, keeping
							// the ball near the centre.
							leftSide *= -1;
						}

					}
				}
				
				
			}
			
			
			//collider of left leg
			if(other.name.Contains("kneeLSensor")){ 
				foreach(Touch touch in  Input.touches){
					if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled){
						// The left knee needs a touch on the right half of the screen.
						if(touch.position.x > Screen.width/2){
							//up force
							GetComponent<Rigidbody>().velocity = new Vector3(0f,reboundForce,0f);
							//ball rotation
							GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(600,900)*(Random.Range(0,2)*2-1),Random.Range(600,900)*(Random.Range(0,2)*2-1),Random.Range(600,900)*(Random.Range(0,2)*2-1));
							anim.SetTrigger("LKnee");
							hitType = 2;
							hits++;
							scoreCalc();
							playBallSound();
							
							//side force in random
							if(Random.Range(1,4) > 1){
								//u have to reset the x velocity ffirst, then apply the force
								currentVel = GetComponent<Rigidbody>().velocity;
								currentVel.x = 0f;
								GetComponent<Rigidbody>().velocity = currentVel + new Vector3(leftSide*sideForce,0f,0f);
								leftSide *= -1;
							}
						}
					}
				}
				
			}
			
			//collider of right foot
			if(other.name.Contains("footRSensor")){ 
				foreach(Touch touch in  Input.touches){
					if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled){
						// The right foot needs a touch on the left half.
						if(touch.position.x < Screen.width/2){
							//up force
							GetComponent<Rigidbody>().velocity = new Vector3(0f,reboundForce,0f);
							//ball rotation
							GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(600,900)*(Random.Range(0,2)*2-1),Random.Range(600,900)*(Random.Range(0,2)*2-1),Random.Range(600,900)*(Random.Range(0,2)*2-1));
							anim.SetTrigger("RFoot");
							hitType = 3;
							hits++;
							scoreCalc();
							playBallSound();
							
							//side force in random
							if(Random.Range(1,4) > 1){
								//u have to reset the x velocity ffirst, then apply the force
								currentVel = GetComponent<Rigidbody>().velocity;
								currentVel.x = 0f;
								GetComponent<Rigidbody>().velocity = currentVel + new Vector3(leftSide*sideForce,0f,0f);
								leftSide *= -1;
							}
						}
					}
				}
				
			}
			
			//collider of left foot
			if(other.name.Contains("footLSensor")){ 
				foreach(Touch touch in  Input.touches){
					if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled){
						// The left foot, like the left knee, needs a touch on the right half.
						if(touch.position.x > Screen.width/2){
							//up force
							GetComponent<Rigidbody>().velocity = new Vector3(0f,reboundForce,0f);
							//ball rotation
							GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(600,900)*(Random.Range(0,2)*2-1),Random.Range(600,900)*(Random.Range(0,2)*2-1),Random.Range(600,900)*(Random.Range(0,2)*2-1));
							anim.SetTrigger("LFoot");
							hitType = 4;
							hits++;
							scoreCalc();
							playBallSound();
							
							//side force in random
							if(Random.Range(1,4) > 1){
								//u have to reset the x velocity ffirst, then apply the force
								currentVel = GetComponent<Rigidbody>().velocity;
								currentVel.x = 0f;
								GetComponent<Rigidbody>().velocity = currentVel + new Vector3(leftSide*sideForce,0f,0f);
								leftSide *= -1;
							}
						}
					}
				}
				
			}
			
		}
	}
	

	//ball collision
	void OnCollisionEnter (Collision other) { 
		
		//other is the gameobject wich collided 
		if(other.gameObject.name == "terra" && !grounded){
			// The grounded check keeps the sound and the reset coroutine to once per fall.
			touchGround();
		}
		
		
	}
	
	
	/// <summary>
	/// Called by the countdown when it ends; zeroes ball motion and round state but keeps the
	/// stored record.
	/// </summary>
	public void ballReset(){
		transform.position = spawnPoint.transform.position;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<Rigidbody>().rotation = Quaternion.identity;
		
		//center balance
		grounded = false;
		// The next side push goes to positive x again.
		leftSide = 1;
		
		//score data
		score = 0;
		hits = 0;
		hitType = 0;
		lastHit = 0;
		bonus = 1;
		newHit = false;
		ressetBT.SetActive(false);
		scoreText.text = "0";
		hitsText.text = "0";
		
		//keep the score in
		recordText.text = PlayerPrefs.GetInt("record").ToString();
	}
	
	
	void playerPosition(){
		player.transform.position = playerPos;
		player.transform.rotation = playerRot;
	}
	
	void touchGround(){
		grounded = true;
		GetComponent<AudioSource>().PlayOneShot(oh);
		StartCoroutine(showResset());
	}
	
	/// <summary>
	/// Counts rounds: with partidasParaPubli 5, rounds one to four wait 1 s, and the fifth shows an
	/// ad, waits 4 s and restarts the count.
	/// </summary>
	IEnumerator showResset(){
		if (showInters < partidasParaPubli - 1){
			showInters++;
			yield return new WaitForSeconds(1f);
		}else{
			showInters = 0;
			EasyGoogleMobileAds.GetInterstitialManager().ShowInterstitial();
			yield return new WaitForSeconds(4f);
		}
		ressetBT.SetActive(true);
	}
	
	/// <summary>
	/// The bonus grows while hits switch body part: right knee, left knee, right foot gives
	/// 10+20+30 = 60, and repeating a part drops back to 10.
	/// </summary>
	void scoreCalc(){
		
		if (newHit){
			//bonus score
			if(hitType != lastHit && score > 0){
				bonus++;
				GetComponent<ParticleSystem>().Play();
				StartCoroutine(stopParticles());
			}else{
				bonus = 1;
			}
			
			// Cleared so further touches in the same trigger call add hits but no score.
			newHit = false;
			score += bonus*10;
			
			//save score record
			if(score > PlayerPrefs.GetInt("record")){
				PlayerPrefs.SetInt("record", score);
				PlayerPrefs.Save(); 
			}
			
			
		}

		// Updated even when no score was added, so the next comparison uses the latest part.
		lastHit = hitType;
		
		//updateScore	
		scoreText.text = score.ToString();
		hitsText.text = hits.ToString();
		recordText.text = PlayerPrefs.GetInt("record").ToString();

	}
	
	
	IEnumerator stopParticles(){
		yield return new WaitForSeconds(0.5f);
		GetComponent<ParticleSystem>().Stop();
	}
	
	void playBallSound(){
		// Int Range excludes the max, so 0..48 gives 25 of 49 picks to ball1, just as 1..3 above
		// gives side force on two kicks in three.
		if(Random.Range(0,49) < 25){
			gameObject.GetComponent<AudioSource>().PlayOneShot(ball1);
		}else{
			gameObject.GetComponent<AudioSource>().PlayOneShot(ball2);
		}
		
	}
	
	void checkGameStart(){
		//ball physcis active only when the timer ends
		if(!GameObject.Find("UI").GetComponent<countDown>().gameStart){
			gameObject.GetComponent<Rigidbody>().useGravity = false;
			
		}else{
			gameObject.GetComponent<Rigidbody>().useGravity = true;
		}
	}
	
	
}
