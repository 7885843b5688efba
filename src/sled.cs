/*
 * Drives a 2D sled rigidbody. On each physics step while unpaused, it picks the score rate, boost
 * force and torque cap from whether premium gas is on and time remains. It reads arrow and space
 * keys on desktop players, or the toggle flags set by the UI button methods, and applies either a
 * boost with ramping torque or plain forward thrust. Once crashed is true, whether set elsewhere
 * or here when slow in water, each step runs the crash branch. That branch plays one sound, stops
 * the body, saves gas time, unlocks milestone colours, records scores and schedules the popup.
 * Settings and progress persist between scene loads through PlayerPrefs keys that Start reads
 * back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PlayFab.ClientModels;

public class sled : MonoBehaviour
{

	/// <summary>
	/// FixedUpdate skips all movement and crash handling while this is true; only unPause clears
	/// it.
	/// </summary>
	public bool paused = true;

	/// <summary>
	/// Grows by 1 per physics step while not crashed, as long as it is at most maxFwdSpeed, so with
	/// the defaults it stops at 11 (10 becomes 11, then 11 &gt; 10 ends it).
	/// </summary>
	public float acceleration = 1.0f;




	public float maxFwdSpeed = 10f;

	public float torque = 1.0f;

	public float braapPower;

	public float braapMeter;

	public float braapTorque = 100f;

	public bool leaderboardEnabled;

	public float maxBraapTorque = 20000.0f;

	public bool forward;

	public Button braapButton;
    

	public float braapVolume = 0.2f;

	public float multiplier = 1.0f;

	public int premiumToggle = 1;

	public int turn;


	public bool crashed;

	public AudioSource braap;

	public AudioClip mirror;
	public AudioClip snap;
	public AudioClip gunShot;
	public AudioClip bubbles;

	public float highScore;
	public float greatestBraapEver;

	public bool rightButtonDown;
	public bool leftButtonDown;

	public bool braapMute;
	public bool audioMute;

	public GameObject fifty;
	public GameObject oneFifty;
	public GameObject twoFifty;


	public GameObject pointer;

	public bool premium;
	public int gascans;
	public GameObject gascan1;
	public GameObject gascan2;
	public GameObject gascan3;

	public int superSledInt;
	public GameObject crashPopup;
	public GameObject centerParent;

	public int sledColor;

	public GameObject fiftyPopup;
	public GameObject oneFiftyPopup;
	public GameObject twoFiftyPopup;

	public GameObject redButton;
	public GameObject blueButton;
	public GameObject yellowButton;
	public GameObject gascanButton;
	public GameObject superSledButton;

	public GameObject redAnimations;
	public GameObject yelAnimations;
	public GameObject blueANimations;
	public GameObject superANimations;

	public GameObject pauseFilter;



	public Text popupScoreString;
	public Text videoAdText;
	public Text gasTimerString;

	public float Video;

	public float gasTimer;
	public float maxGasTime;

    public Image slotPermium;

	public bool water;
	public float waterFactor;
    public int braapOnPressed;


	public GameObject terrain;

	public GameObject cameraObject;

	public GameObject facebookPanel;
	public GameObject fbManager;

	public GameObject customise;

	public GameObject gascanSettings;

	public Image settingsGascanImage;
	public GameObject settingsTarget;

	public GameObject FacebookAndPlayFabManager;

	public GameObject fbLoggedOutTab;


	/// <summary>
	/// Multiplier on braapTorque while boosting and turning; it rises by 0.25 per step up to the
	/// torqueUsed cap and returns to 1 when boosting straight.
	/// </summary>
	private float torqueCount = 1f;



	/// <summary>
	/// Values captured when the sled first enters water, so braapTorque and torque can be restored
	/// when it leaves.
	/// </summary>
	private float tempTorque;
	private float tempBraapTorque;
	private float tempMaxBraapTorque;
	private float tempTorqueUsed;


	private bool waterApplied;

	private bool crashPopupBool;

	private bool rightDown;
	private bool leftDown;


	/// <summary>
	/// Needle Z angles in degrees: zero speed shows 429, and speed equal to braapPower (at
	/// multiplier 1) shows 307.
	/// </summary>
	private float minPointer = 429f;
	private float maxPointer = 307f;


	private Text scoreString;
	private Text highScoreString;
	private Text greatestBraapEverString;

	private bool braapBool;

	private Animator anim;

	private bool crashSound;
	private int crashClipIndex;
	private bool tempBraap;
	private bool tempMusic;

	private float pointerValue;
	private float vec2Velocity;

	private float torqueUsed;
	private float scoreIncriment;

	private float gasTimerMins;

	/// <summary>
	/// Ensures the 150-point gas bonus is granted at most once per scene.
	/// </summary>
	private bool bonusCan;

	/// <summary>
	/// Records which gascan colour set was last applied, so recolouring happens only when premium
	/// state changes.
	/// </summary>
	private bool colorTag;
	/// <summary>
	/// Counts crash-branch steps; once it reaches 16 the engine audio is silenced.
	/// </summary>
	private int muteCount;

	private int vidTextInt;

	private bool fbCellUpdate;
	private bool onPC;
	private bool vidWatched;
	/// <summary>
	/// Limits the high-score write and upload to once per scene.
	/// </summary>
	private bool scoreSet;


	void Awake()
	{
        
        // If the manager is not found, the inspector-assigned fbManager is kept.
        if (GameObject.Find("FacebookAndPlayFabManager"))
        {
            fbManager = GameObject.Find("FacebookAndPlayFabManager");
        }



		// setup runs before gameStarted and loggedIn are read below.
		fbManager.GetComponent<SampleScene>().setup();

		FacebookAndPlayFabManager = GameObject.Find("FacebookAndPlayFabManager");

		if (fbManager.GetComponent<SampleScene>().gameStarted) {
			crashPopup.transform.position = settingsTarget.transform.position;
		}

		if (fbManager.GetComponent<SampleScene>().loggedIn) {
			fbLoggedOutTab.SetActive(false);
			FacebookAndPlayFabManager.GetComponent<FacebookAndPlayFabManager> ().GetStatistics();
		}

	}




	// Use this for initialization
	void Start() {

		// Only Windows and macOS standalone players use the keyboard; other platforms rely on the
		// button methods.
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer) {
			onPC = true;
		}




		scoreString = GameObject.Find("score").GetComponent<Text>();

		highScore = PlayerPrefs.GetFloat("highScore");
        greatestBraapEver = PlayerPrefs.GetFloat("greatestBraapEver");

		highScoreString = GameObject.Find("highScoreString").GetComponent<Text>();

		Debug.Log("logged in??? " + fbManager.GetComponent<SampleScene>().loggedIn);

		// When logged in, the manager's userScore replaces the locally stored high score.
		if (fbManager.GetComponent<SampleScene>().loggedIn) {
			highScore = fbManager.GetComponent<SampleScene>().userScore;
			Debug.Log("highscore updated from playfab");
			fbManager.GetComponent<SampleScene>().hideLoggedOutPanel ();
		}

		// "F" + 1 forms the format "F1", one decimal place.
		highScoreString.text = highScore.ToString("F" + 1);





		sledColor = PlayerPrefs.GetInt("sledColor");
		superSledInt = PlayerPrefs.GetInt("superSled");
        braapOnPressed = PlayerPrefs.GetInt("braapOnPressed");
		premiumToggle = PlayerPrefs.GetInt("premiumToggle");
		gasTimer = PlayerPrefs.GetFloat("gasTimer");

		// Stored gas time is clamped to 0..1800 seconds on load.
		if (gasTimer >= 1800f) {
			gasTimer = 1800f;
		} else if (gasTimer <= 0f) {
			gasTimer = 0f;
		}




		// Milestone unlocks come from the stored high score here; the crash branch unlocks them
		// again from the run's score.
		if (highScore >= 50f) {
			fifty.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
			fiftyPopup.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

			redButton.GetComponent<Image>().color = new Color(1f, 0f, 0f, 1f);
			blueButton.GetComponent<Image>().color = new Color(0f, 0f, 1f, 1f);
			yellowButton.GetComponent<Image>().color = new Color(1f, 1f, 0f, 1f);
		}

		if (highScore >= 150f) {
			oneFifty.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
			oneFiftyPopup.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		}

		if (highScore >= 250f) {
			twoFifty.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
			twoFiftyPopup.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		}



		// The red animator is assigned first and replaced below when another look is chosen.
		anim = GameObject.Find("sledAnimationsRed").GetComponent<Animator>();


		// The super sled needs both the saved toggle and a high score of 250; every branch
		// destroys the other three sled animation objects.
		if (superSledInt == 1 && highScore >= 250f) {

			Destroy(GameObject.Find("sledAnimationsRed"));
			Destroy(GameObject.Find("sledAnimationsYellow"));
			Destroy(GameObject.Find("sledAnimationsBlue"));


			anim = GameObject.Find("sledAnimationsSuper").GetComponent<Animator>();

		} else if (sledColor == 1)
		{
			Destroy(GameObject.Find("sledAnimationsSuper"));
			Destroy(GameObject.Find("sledAnimationsYellow"));
			Destroy(GameObject.Find("sledAnimationsRed"));

			anim = GameObject.Find("sledAnimationsBlue").GetComponent<Animator>();
		} else if (sledColor == 2) {
			Destroy(GameObject.Find("sledAnimationsSuper"));
			Destroy(GameObject.Find("sledAnimationsBlue"));
			Destroy(GameObject.Find("sledAnimationsRed"));

			anim = GameObject.Find("sledAnimationsYellow").GetComponent<Animator>();
		} else {
			Destroy(GameObject.Find("sledAnimationsSuper"));
			Destroy(GameObject.Find("sledAnimationsBlue"));
			Destroy(GameObject.Find("sledAnimationsYellow"));

			anim = GameObject.Find("sledAnimationsRed").GetComponent<Animator>();
		}


		braapMeter = 0f;

		// Applied on any load with the toggle set, regardless of high score; with the defaults,
		// 20000 × 1.0 stays 20000.
		if (superSledInt == 1) {
			maxBraapTorque *= multiplier;
		}



		// A missing key reads as 0, so premium starts off; any stored nonzero value is normalised
		// to 1 and saved back.
		if (premiumToggle == 0)
		{
			PlayerPrefs.SetInt("premiumToggle", premiumToggle);
			settingsGascanImage.color = new Color(0f, 0f, 0f, 1f);
            gascan1.GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);

        }
        else
        {
			premiumToggle = 1;
			PlayerPrefs.SetInt("premiumToggle", premiumToggle);
            settingsGascanImage.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            gascan1.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }

        // The needle starts at its zero-speed angle.
        pointerValue = minPointer;
        pointer.transform.eulerAngles = new Vector3(0, 0, pointerValue);


    }

	void FixedUpdate()
	{
		if (!paused)
		{


			Rigidbody2D rb = GetComponent<Rigidbody2D>();


			// Premium needs both the toggle and remaining gas; Time.deltaTime inside FixedUpdate
			// is the fixed step length, so gas drains in seconds of play.
			if (premiumToggle >= 1 && gasTimer > 0)
			{
                gasTimer -= Time.deltaTime;
				premium = true;





				if (superSledInt == 1)
				{
					// Example with multiplier 2: a super sled scores 0.22 per step with cap
					// maxBraapTorque, while a normal sled scores 0.2 with cap 20000 × 2 × 0.95 =
					// 38000 and power 200.
					scoreIncriment = 0.1f * multiplier * 1.1f;
					torqueUsed = maxBraapTorque;

					braapPower = 100f;
				}
				else {
					scoreIncriment = 0.1f * multiplier;
					torqueUsed = maxBraapTorque * multiplier * 0.95f;

					braapPower = 100f * multiplier;
				}

				if (!colorTag)
				{
					gascan1.GetComponentInChildren<Image>().color = new Color(1f, 1f, 1f, 1f);
					gascan1.GetComponentInChildren<Text>().color = new Color(1f, 1f, 1f, 1f);
                    slotPermium.color = new Color(0.8f, 0.5f, 0.0f, 1.0f);               
					colorTag = true;
				}
			}
			else {
				premium = false;
				scoreIncriment = 0.1f;
				torqueUsed = maxBraapTorque;

				braapPower = 100f;
				if (colorTag)
				{
					gascan1.GetComponentInChildren<Image>().color = new Color(0f, 0f, 0f, 1f);
					gascan1.GetComponentInChildren<Text>().color = new Color(1f, 1f, 1f, 1f);
					slotPermium.color = new Color(0.2f, 0.2f, 0.2f, 1.0f);
					colorTag = false;
				}
			}

			// At 100 seconds or more the value shows minutes, e.g. 150 s shows "2.5"; below that
			// it shows seconds, e.g. "99.0".
			if (gasTimer >= 100)
			{
				gasTimerMins = gasTimer / 60;
				gasTimerString.text = gasTimerMins.ToString("F" + 1);
			}
			else
			{
				gasTimerString.text = gasTimer.ToString("F" + 1);
			}


			if (onPC)
			{
				// If both arrows are held, right wins.
				if (Input.GetKey(KeyCode.RightArrow))
				{
					rightButtonDown = true;
					leftButtonDown = false;
				}
				else if (Input.GetKey(KeyCode.LeftArrow))
				{
					rightButtonDown = false;
					leftButtonDown = true;
				}
				else
				{
					rightButtonDown = false;
					leftButtonDown = false;
				}
				if (Input.GetKey(KeyCode.Space))
				{
					braapBool = true;
				}
				else {
					braapBool = false;
				}
			}


	



			// Example: speed 50, braapPower 100, multiplier 1 gives 429 + (−122 × 0.5) = 368; the
			// angle is not clamped, so faster speeds swing past 307.
			pointerValue = minPointer + (maxPointer - minPointer) * (rb.velocity.magnitude / braapPower) * multiplier;
			pointer.transform.eulerAngles = new Vector3(0, 0, pointerValue);








			if (!crashed)
			{

				// In water, dropping below speed 40 crashes the sled. Setting crashSound here
				// stops the crash branch from playing a random clip on top of the bubbles.
				if (water)
				{
					if (rb.velocity.magnitude < 40f)
					{
						crashed = true;
						anim.GetComponent<SpriteRenderer>().color = new Color(0.2f, 0.2f, 0.2f, 1f);
						this.GetComponent<AudioSource>().volume = 1.0f;			
						AudioSource.PlayClipAtPoint(bubbles, transform.position);
						crashSound = true;
						crashPopupFunction();
					}
				}



				if (acceleration <= maxFwdSpeed)
				{
					acceleration = acceleration + 1;
				}

				// Torques are scaled by waterFactor only once on entry, and the saved values are
				// restored on exit.
				if (water && !waterApplied)
				{
					waterApplied = true;
					tempBraapTorque = braapTorque;
					tempTorque = torque;

					tempMaxBraapTorque = maxBraapTorque;

					tempTorqueUsed = torqueUsed;


					braapTorque = braapTorque * waterFactor;
					torque = torque * waterFactor;
				}
				else if (!water && waterApplied)
				{
					braapTorque = tempBraapTorque;
					torque = tempTorque;
					waterApplied = false;
				}

				// Score grows per physics step of boosting, e.g. 0.1 per step at 50 steps per
				// second adds 5 per second.
				if (braapBool)
				{
					rb.AddForce(transform.up * braapPower);

					if (!braapMute)
					{
						this.GetComponent<AudioSource>().volume = braapVolume;
					}

					braapMeter = braapMeter + scoreIncriment;
					scoreString.text = braapMeter.ToString("F" + 1);


					// Left turns apply positive torque. Example: braapTorque 100 and torqueUsed
					// 20000 let the count grow until 100 × count exceeds 20000, stopping at
					// 200.25, for about 20025 torque.
					if  (leftButtonDown)
					{
						anim.SetInteger("turn", -1);
						rb.AddTorque(braapTorque * torqueCount);

						if (torqueCount * braapTorque <= torqueUsed)
						{
							torqueCount += .25f;
						}
					}
					else if (rightButtonDown)
					{

						anim.SetInteger("turn", 1);
						rb.AddTorque(-braapTorque * torqueCount);

						if (torqueCount * braapTorque <= torqueUsed)
						{
							torqueCount += .25f;
						}
					}
					else
					{
						anim.SetInteger("turn", 0);
						torqueCount = 1f;
					}


				}
				else if (forward)
				{
					anim.SetInteger("turn", 0);
					rb.AddForce(transform.up * acceleration);
					rb.velocity = forwardVelocity();


					this.GetComponent<AudioSource>().volume = 0f;


					if (leftButtonDown)
					{
						rb.AddTorque(torque);
						anim.SetInteger("turn", -1);
					}

					if (rightButtonDown)
					{
						rb.AddTorque(-torque);
						anim.SetInteger("turn", 1);
					}

				}
			}
			else {

				// The crash branch runs on every step after a crash; crashSound limits the sound
				// and popup scheduling to the first step.
				if (!crashSound)
				{
					forward = false;

					if (!braapMute)
					{
						// The integer Random.Range excludes its upper bound, so the index is 0, 1
						// or 2.
						crashClipIndex = Random.Range(0, 3);
						if (crashClipIndex == 0)
						{
							AudioSource.PlayClipAtPoint(mirror, transform.position);
						}
						else if (crashClipIndex == 1)
						{
							AudioSource.PlayClipAtPoint(snap, transform.position);
						}
						else {
							AudioSource.PlayClipAtPoint(gunShot, transform.position);
						}


					}
					crashSound = true;
					crashPopupFunction();
				}

				anim.SetBool("crashed", true);
				




				// Velocity is zeroed and gas time saved on every crash step, not just once.
				popupScoreString.text = braapMeter.ToString("F" + 1);
				rb.velocity = new Vector2(0, 0);
				PlayerPrefs.SetFloat("gasTimer", gasTimer);


				if (superSledInt == 1 && highScore >= 250f)
				{
					superSledButton.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				}

				if (muteCount < 16)
				{
					muteCount = muteCount + 1;
				}
				else {
					this.GetComponent<AudioSource>().volume = 0.0f;
				}







				
				GameObject.Find("Camera").GetComponent<CameraFollow>().crashed = true;


				if (braapMeter >= 50f)
				{
					fifty.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
					fiftyPopup.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

					redButton.GetComponent<Image>().color = new Color(1f, 0f, 0f, 1f);
					blueButton.GetComponent<Image>().color = new Color(0f, 0f, 1f, 1f);
					yellowButton.GetComponent<Image>().color = new Color(1f, 1f, 0f, 1f);
				}
                // The 120-second bonus is added without the 1800 clamp, which Start applies only
                // on the next load.
                if (braapMeter >= 150f && !bonusCan)
                {
					gascanButton.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
					gascanButton.GetComponentInChildren<Text>().color = new Color(1f, 1f, 1f, 1f);
					gasTimer = gasTimer + 120;
					bonusCan = true;
                }
				if (braapMeter >= 250f)
				{
					twoFifty.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
					twoFiftyPopup.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				}



				// The upload casts to int, truncating, e.g. 152.7 is sent as 152.
				if (braapMeter > highScore && !scoreSet)
				{




					highScore = braapMeter;
					
                   
					PlayerPrefs.SetFloat("highScore", braapMeter);
                   
					highScoreString.text = braapMeter.ToString("F" + 1);
					if (fbManager.GetComponent<SampleScene>().loggedIn)
					{
						FacebookAndPlayFabManager.GetComponent<FacebookAndPlayFabManager>().UpdateBraapScore((int) braapMeter);
					}

					scoreSet = true;
				}

					// Runs every crash step; greatestBraapEver keeps the largest high score stored
					// locally.
					if (highScore > greatestBraapEver)
					{
						greatestBraapEver = highScore;
						PlayerPrefs.SetFloat("greatestBraapEver", highScore);
					}




                // Shares crashPopupBool with crashPopupFunction, so the popup coroutine starts at
                // most once.
                if (!crashPopupBool)
                {
                    StartCoroutine(WaitFor(1.2f));

                    crashPopupBool = true;
                }


			}
		}




        // Checked even while paused: a flag saved by braapOnPress and loaded by Start unpauses the
        // game on the first step, and is cleared so it fires once.
        if (braapOnPressed == 1)
        {

            PlayerPrefs.SetInt("braapOnPressed", 0);
            braapOnPressed = 0;
            unPause();
		}



	}



	/// <summary>
	/// Does nothing if already unpaused, so repeated calls do not restart the engine audio.
	/// </summary>
	public void unPause()
	{
		if (paused)
		{
			cameraObject.GetComponent<CameraFollow>().unPause();
			Debug.Log("unPaused");
			terrain.GetComponent<treesAndSnow>().unPause();
			paused = false;

			GetComponent<AudioSource>().Play();

			pauseFilter.SetActive(false);
		}
	}



	/// <summary>
	/// Keeps only the velocity component along the facing direction, e.g. up (0,1) and velocity
	/// (3,4) give (0,4).
	/// </summary>
	private Vector2 forwardVelocity()
	{
		return transform.up * Vector2.Dot(GetComponent<Rigidbody2D>().velocity, transform.up);
	}


















	/// <summary>
	/// Each press flips the boost flag; braapfalseFunction clears it.
	/// </summary>
	public void braapButtonFunction()
	{
		if (braapBool == true)
		{
			braapBool = false;
		}
		else
		{
			braapBool = true;
		}

	}

	/// <summary>
	/// Each press toggles right steering, and turning it on clears left; leftButton mirrors this,
	/// and steeringfalseFunction clears both.
	/// </summary>
	public void rightButton()
	{

		if (rightButtonDown == true)
		{
			rightButtonDown = false;
		}
		else
		{
			rightButtonDown = true;
			leftButtonDown = false;
		}
	}

	public void leftButton()
	{

		if (leftButtonDown == true)
		{
			leftButtonDown = false;
		}
		else
		{
			leftButtonDown = true;
			rightButtonDown = false;
		}
	}

	/// <summary>
	/// Only the stored value changes; the in-memory highScore and its text stay until the next
	/// Start.
	/// </summary>
	public void highScoreReset()
	{
		PlayerPrefs.SetFloat("highScore", 0);
	}

	public void steeringfalseFunction()
	{
		leftButtonDown = false;
		rightButtonDown = false;
	}

	public void braapfalseFunction()
	{
		braapBool = false;
	}

	/// <summary>
	/// Arguments other than 0 or 1 leave the flag unchanged; audioMuteFunction follows the same
	/// rule.
	/// </summary>
	public void braapMuteFunction(int number)
	{
		if (number == 1)
		{
			braapMute = true;
		}
		else if (number == 0)
		{
			braapMute = false;
		}
	}

	public void audioMuteFunction(int number)
	{
		if (number == 1)
		{
			audioMute = true;
		}
		else if (number == 0)
		{
			audioMute = false;
		}
	}

    /// <summary>
    /// Grants Video seconds once per scene, capped at maxGasTime, and saves the result.
    /// </summary>
    public void gasPlusVideo()
    {
		if (!vidWatched)
		{
			gasTimer = gasTimer + Video;
			if (gasTimer >= maxGasTime)
			{
				gasTimer = maxGasTime;
			}
			PlayerPrefs.SetFloat("gasTimer", gasTimer);
			vidWatched = true;
		}
    }

	/// <summary>
	/// Needs a high score of 250. The score rate changes on the next step, while the animation and
	/// torque multiplier wait for the next Start.
	/// </summary>
	public void superSledToggle()
	{

		if (highScore >= 250f)
		{
			if (superSledInt >= 1)
			{
				superSledInt = 0;
				superSledButton.GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f, 1f);
				PlayerPrefs.SetInt("superSled", 0);

			}
			else if (superSledInt <= 0) {
				superSledInt = 1;
				PlayerPrefs.SetInt("superSled", 1);
				superSledButton.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
			}
		}
	}


	/// <summary>
	/// 1 selects blue and 2 yellow, and anything else red, matching Start's mapping; the new look
	/// appears after the next load.
	/// </summary>
	public void sledColorFunc(int num)
	{

		if (highScore >= 50f)
		{
			if (num == 1)
			{
				sledColor = 1;
				PlayerPrefs.SetInt("sledColor", 1);
			} 
			else if (num == 2)
			{
				sledColor = 2;
				PlayerPrefs.SetInt("sledColor", 2);
			}
			else
			{
				sledColor = 0;
				PlayerPrefs.SetInt("sledColor", 0);
			}
		}
	}

	/// <summary>
	/// Shares vidWatched with gasPlusVideo, so only one of the two grants gas per scene.
	/// </summary>
	public void freeGas()
	{
		if (highScore >= 150f)
		{
			gasPlusVideo();
		}
	}





	/// <summary>
	/// The saved flag is read by the next Start, and the following FixedUpdate then unpauses
	/// automatically.
	/// </summary>
	public void braapOnPress()
	{

		fbManager.GetComponent<SampleScene>().setGameStarted(1);

		PlayerPrefs.SetInt("braapOnPressed", 1);
	}

	public void titlePressed()
	{

		fbManager.GetComponent<SampleScene>().setGameStarted(0);
	}


	public void crashPopupFunction()
	{
		if (!crashPopupBool)
		{
			StartCoroutine(WaitFor(1.2f));

			crashPopupBool = true;
		}
	}

	// The crash popup moves into view after the wait.
	IEnumerator WaitFor(float duration)
	{
		// Realtime waiting is unaffected by Time.timeScale.
		yield return new WaitForSecondsRealtime(duration);
		crashPopup.transform.position = centerParent.transform.position;
		Debug.Log("crashed and popup moved");
	}














	public void fbLogin() {




		fbManager.GetComponent<SampleScene>().FacebookLogin();


	



	}


	/// <summary>
	/// Swaps panels: the crash popup goes to the customise panel's spot and the customise panel
	/// goes to centre; customiseMoveBack reverses this, assuming neither has moved since.
	/// </summary>
	public void customiseMove()
	{

		crashPopup.transform.position = customise.transform.position;
        customise.transform.position = centerParent.transform.position;

	}

	public void customiseMoveBack()
	{
        customise.transform.position = crashPopup.transform.position;
		crashPopup.transform.position = centerParent.transform.position;
	}


    /// <summary>
    /// Any value other than 1 becomes 1. FixedUpdate reads the new value on its next step.
    /// </summary>
    public void gasToggle()
    {
		if (premiumToggle == 1)
		{
			premiumToggle = 0;
			PlayerPrefs.SetInt("premiumToggle", premiumToggle);
			settingsGascanImage.color = new Color(0f, 0f, 0f, 1f);
            gascan1.GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
        }
        else
        {
			premiumToggle = 1;
			PlayerPrefs.SetInt("premiumToggle", premiumToggle);
			settingsGascanImage.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            gascan1.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
    }










}
