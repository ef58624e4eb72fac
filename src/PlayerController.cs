/*
 * Drives a joystick-controlled player that survives scene loads and holds the game's coins, health
 * and score. FixedUpdate turns joystick input into rigidbody velocity and turning. Trigger
 * callbacks take damage, collect coins, start healing near the companion, and arm the interaction
 * flags that LapTop later acts on. Coins, the chosen weapon, the pants tier, the four heart-part
 * purchases and the high score live in PlayerPrefs, so each shop method writes its change at once,
 * and Start and OnLevelWasLoaded read the values back. SetCountText is the one place that
 * refreshes the labels, so every change to coins, health or score is followed by a call to it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
	public Joystick joystick;
	
	private float currentSpeed;
	private Vector3 cachedForward;
	private Rigidbody cachedRigidbody;
	private Transform cachedTransform;
	
	public float Speed;
	public float rotationSpeed;
	
	Animator anim;
	
	public GameObject JoyStick_1;
	
	public GameObject Internet;
	
	public bool InternetOn_1;
	public bool InternetOn_3;
	public bool InternetOn_4;
	public bool InternetOn_5;
	public bool InternetOn_6;
	public bool InternetOn_7;
	public bool InternetOn_8;
	
	
	public bool Senpaihealing_1;
	
	public int CurrentHealth;
	public UILabel Hlabel;
	public int Damage;
	
	
	public UILabel label;
	public UILabel ScoreLabel;
	public UILabel ScoreResult;
	public UILabel InterLabel;
	public int count;
	
	
	public int HighScore;
	public int SavedHighScore;
	
	public int ClosePanel_1;
	public int ClosePanel_2;
	public int ClosePanel_3;
	public int ClosePanel_4;
	
	public static PlayerController Player_1;
	public static RootmenuController RootContr;
	
	public GameObject Blood;
	public Transform Bloodspawn;
	
	private int PantsInt;
	
	
	GameObject Weapon;
	
	public GameObject GameOverTablet;
	public GameObject NotEnoughMoney;
	public GameObject ScoreResultPanel;
	
	public GameObject partickle;
	
	
	public GameObject SenpaiSlave;
	public GameObject SenpaiPet;
	
	public GameObject InteractButton;
	
	public GameObject BuyBat;
	public GameObject BuyAxe;
	public GameObject Buykatana;
	
	public GameObject Knife;
	
	public int PlayerWeapon;
	
	private AudioSource source;
	
	public AudioClip CoinSound;
	public AudioClip AttackSound;
	
	private float volLowRange = 0.3f;
	private float volHighRange = 1.0f;
	
	public GameObject Sold_1;
	public GameObject Sold_2;
	public GameObject Sold_3;
	public GameObject Sold_4;
	
	public GameObject Heart_1;
	public GameObject Heart_2;
	public GameObject Heart_3;
	public GameObject Heart_4;
	
	
	/// <summary>
	/// Keeps the first player alive across scene loads and destroys any copy that a reloaded scene
	/// brings along, so Player_1 points at the surviving instance.
	/// </summary>
	void Awake()
	{
		if(Player_1 == null)
		{
			DontDestroyOnLoad(transform.gameObject);
			Player_1 = this;
		}
		else if(Player_1 != this)
		{
			Destroy(gameObject);
		}
	}
	
    // Use this for initialization
    void Start ()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts with 0 coins,
		// pants tier 0 and weapon 0.
		count = PlayerPrefs.GetInt("count");
		
		PantsInt = PlayerPrefs.GetInt("PantsInt");
		
		
		// Default damage taken; ItemStatus below replaces it from the saved pants tier.
		Damage = 4;
		
	    anim = GetComponent<Animator>();
		
		cachedRigidbody = GetComponent<Rigidbody>();
    	cachedTransform = transform;
		
		joystick.OnJoystickTouched += OnJoystickTouched;
		
		Internet.SetActive(false);
		
		CurrentHealth = 100;
		SetCountText ();
		
		ItemStatus ();
		
		GameOverTablet.SetActive (false);
		
		// Must be read before PlayerWeaponStatus runs so the right weapon model is shown; a
		// missing key gives 0, the knife.
		PlayerWeapon = PlayerPrefs.GetInt ("PlayerWeapon_1");
		
		ClosePanelStatus ();
		
	
		
		SavedHighScore = PlayerPrefs.GetInt("HighScore");
		
		
		
		
		PlayerWeaponStatus ();
		
		NotEnoughMoney.SetActive (false);
		
		source = GetComponent<AudioSource>();
		
		SavedHighScore = PlayerPrefs.GetInt("HighScore");
		
		ScoreResultPanel.SetActive (false);
		
		
		InteractButton.SetActive (false);
		
		
		SenpaiStatus ();
		
		partickle.SetActive (false);
	}
	
	
	
	/// <summary>
	/// Maps the pants tier to damage taken per enemy hit: tier 1 gives 3, tier 2 gives 2, tier 3
	/// gives 1, and any other value, including the unsaved 0, gives 4.
	/// </summary>
	void ItemStatus()
	{
		if (PantsInt == 1) 
		{
			Damage = 3;
		}
		
		else if (PantsInt == 2) 
		{
			Damage = 2;
		}
		
		else if (PantsInt == 3) 
		{
			Damage = 1;
		}
		else
		{
			Damage = 4;
		}
		
	}
		
	
	
	
	/// <summary>
	/// Shows only the model for the chosen weapon (0 knife, 1 bat, 2 axe, 3 katana) and enables its
	/// sphere collider; any other value changes nothing. Attack calls this to arm the hit collider,
	/// and DontAttack disables all four colliders again.
	/// </summary>
	void PlayerWeaponStatus()
	{
		if (PlayerWeapon == 1) 
		{
			BuyBat.SetActive(true);
			BuyAxe.SetActive(false);
			Buykatana.SetActive(false);
			Knife.SetActive(false);
			BuyBat.GetComponent<SphereCollider>().enabled = true;
			
		}
		
		if (PlayerWeapon == 2) 
		{
			BuyBat.SetActive(false);
			BuyAxe.SetActive(true);
			Buykatana.SetActive(false);
			Knife.SetActive(false);
			BuyAxe.GetComponent<SphereCollider>().enabled = true;
		}	
		
		if (PlayerWeapon == 3) 
		{
			BuyBat.SetActive(false);
			BuyAxe.SetActive(false);
			Buykatana.SetActive(true);
			Knife.SetActive(false);
			Buykatana.GetComponent<SphereCollider>().enabled = true;
		}	

		if (PlayerWeapon == 0) 
		{
			BuyBat.SetActive(false);
			BuyAxe.SetActive(false);
			Buykatana.SetActive(false);
			Knife.SetActive(true);
			Knife.GetComponent<SphereCollider>().enabled = true;
		}
	}
	
	/// <summary>
	/// The pet appears only when all four heart parts are bought, meaning each ClosePanel key was
	/// saved as 1 by Heartpart_1 to Heartpart_4, and then the slave object is hidden.
	/// GameObject.Find only returns active objects, so both lookups rely on the objects being
	/// active in the scene just loaded.
	/// </summary>
	void SenpaiStatus()
	{
		SenpaiPet = GameObject.Find ("SenpaiPet");
		SenpaiSlave = GameObject.Find ("SenpaiSlave");
		
		ClosePanel_1 = PlayerPrefs.GetInt ("ClosePanel_1");
		ClosePanel_2 = PlayerPrefs.GetInt ("ClosePanel_2");
		ClosePanel_3 = PlayerPrefs.GetInt ("ClosePanel_3");
		ClosePanel_4 = PlayerPrefs.GetInt ("ClosePanel_4");
		
		if (ClosePanel_1 == 1 && ClosePanel_2 == 1 && ClosePanel_3 == 1 && ClosePanel_4 == 1) 
		{
			SenpaiPet.SetActive(true);
			SenpaiSlave.SetActive(false);
			
		}
		else
		{
			SenpaiPet.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Same four-key check as SenpaiStatus, but it touches only the pet; OnLevelWasLoaded uses it
	/// for levels 1 to 3.
	/// </summary>
	void SenpaiPetStatus()
	{
		SenpaiPet = GameObject.Find ("SenpaiPet");
		
		ClosePanel_1 = PlayerPrefs.GetInt ("ClosePanel_1");
		ClosePanel_2 = PlayerPrefs.GetInt ("ClosePanel_2");
		ClosePanel_3 = PlayerPrefs.GetInt ("ClosePanel_3");
		ClosePanel_4 = PlayerPrefs.GetInt ("ClosePanel_4");
		
		if (ClosePanel_1 == 1 && ClosePanel_2 == 1 && ClosePanel_3 == 1 && ClosePanel_4 == 1) 
		{
			SenpaiPet.SetActive(true);
		}
		else
		{
			SenpaiPet.SetActive(false);
		}	
	}
	
	/// <summary>
	/// Shows a sold marker for each heart part already bought, so the shop matches the saved
	/// purchases after a restart.
	/// </summary>
	void ClosePanelStatus()
	{
		ClosePanel_1 = PlayerPrefs.GetInt ("ClosePanel_1");
		ClosePanel_2 = PlayerPrefs.GetInt ("ClosePanel_2");
		ClosePanel_3 = PlayerPrefs.GetInt ("ClosePanel_3");
		ClosePanel_4 = PlayerPrefs.GetInt ("ClosePanel_4");	
		
		
		Sold_1.SetActive(ClosePanel_1 == 1);

		Sold_2.SetActive(ClosePanel_2 == 1);
		
		Sold_3.SetActive(ClosePanel_3 == 1);

		Sold_4.SetActive(ClosePanel_4 == 1);
		
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{
		Walk ();
	}
	
	void FixedUpdate()
	{
		Vector2 direction = joystick.GetDirection();
    	currentSpeed = direction.magnitude;
    	
		// Forward speed is the stick length times Speed times the negated vertical component. With
		// the stick fully down, direction (0, -1), the magnitude is 1 and the dot is -1, so the
		// player moves forward at Speed; pushing up moves it backward. The current vertical
		// velocity is added back so that gravity and falling are kept.
		cachedRigidbody.velocity = cachedTransform.forward * currentSpeed * Speed * - Vector2.Dot(direction, Vector2.up) + new Vector3 (0, cachedRigidbody.velocity.y, 0);
    
		// Turns about the up axis by minus the horizontal component times rotationSpeed degrees on
		// each physics step: a stick at (0.5, 0) with rotationSpeed 3 gives -1.5 degrees per step.
		cachedRigidbody.rotation *= Quaternion.Euler (-(Vector2.Dot(direction, Vector2.right)) * rotationSpeed * Vector3.up);
	}
	
	/// <summary>
	/// Stops movement while the hit animation plays, and enables the current weapon's collider
	/// through PlayerWeaponStatus.
	/// </summary>
	public void Attack()
	{
		anim.SetBool ("Hit", true);
		
		Speed = 0; 
		
		PlayerWeaponStatus ();
		
	}
	
	/// <summary>
	/// Ends an attack: restores walking speed to 5 and disables every weapon collider so that
	/// contact no longer counts as a hit.
	/// </summary>
	public void DontAttack()
	{
		Speed = 5; 
		
		anim.SetBool ("Hit", false);
		
		Knife.GetComponent<SphereCollider>().enabled = false;
		BuyAxe.GetComponent<SphereCollider>().enabled = false;
		BuyBat.GetComponent<SphereCollider>().enabled = false;
		Buykatana.GetComponent<SphereCollider>().enabled = false;
		
	}
	
	/// <summary>
	/// Each call adds 100 points; the total is saved as HighScore only when the player dies with a
	/// larger score.
	/// </summary>
	public void UpdateScore()
	{
		HighScore = HighScore + 100; 
		
		SetCountText ();
	}
	
	/// <summary>
	/// Costs 210 coins, and the new balance and weapon 1 are saved at once. Without enough coins
	/// nothing is spent and the warning panel opens. The bat's collider stays as it is until the
	/// next Attack.
	/// </summary>
	public void Buy_1()
	{		
		if (count >= 210) 
		{
			count = count - 210;
			
			PlayerPrefs.SetInt("count", count);
			
			SetCountText ();
			
			BuyBat.SetActive(true);
			BuyAxe.SetActive(false);
			Buykatana.SetActive(false);
			Knife.SetActive(false);
			
			PlayerWeapon = 1;
			
			PlayerPrefs.SetInt("PlayerWeapon_1", PlayerWeapon);
		}
		else
		{
			NotEnoughMoney.SetActive(true);
		}
	}
	
	/// <summary>
	/// Same as Buy_1, for weapon 2 at 320 coins.
	/// </summary>
	public void Buy_2()
	{
		if (count >= 320) 
		{
			count = count - 320;
			
			PlayerPrefs.SetInt("count", count);
			
			SetCountText ();
			
			BuyBat.SetActive(false);
			BuyAxe.SetActive(true);
			Buykatana.SetActive(false);
			Knife.SetActive(false);
			
			PlayerWeapon = 2;
			
			PlayerPrefs.SetInt("PlayerWeapon_1", PlayerWeapon);
		}
		else
		{
			NotEnoughMoney.SetActive(true);
		}
	}
	
	/// <summary>
	/// Same as Buy_1, for weapon 3 at 400 coins.
	/// </summary>
	public void Buy_3()
	{
		if (count >= 400) 
		{
			count = count - 400;
			
			PlayerPrefs.SetInt("count", count);
			
			SetCountText ();
			
			BuyBat.SetActive(false);
			BuyAxe.SetActive(false);
			Buykatana.SetActive(true);
			Knife.SetActive(false);
			
			PlayerWeapon = 3;
			
			PlayerPrefs.SetInt("PlayerWeapon_1", PlayerWeapon);
		}
		else
		{
			NotEnoughMoney.SetActive(true);
		}
		
	}
	
	/// <summary>
	/// At a speed of exactly 0 both branches run and the second one wins, so "Speed" ends false;
	/// any positive stick length sets it true.
	/// </summary>
	void Walk()
	{
		if (currentSpeed >= 0) 
		{
			anim.SetBool ("Speed", true);
		}
		
		if (currentSpeed <= 0) 
		{
			anim.SetBool ("Speed", false);
		}
	}
	
	public void NotEnoughMoneyClose()
	{
		NotEnoughMoney.SetActive (false);
	}
	
	void SpawnBlood()
	{

		Instantiate(Blood, Bloodspawn.position, Bloodspawn.rotation);
		
	}
	
	/// <summary>
	/// Called from the interact button. Each flag is set while the player stands in the matching
	/// trigger, and every set flag is handled in turn, so overlapping triggers can fire several
	/// actions from one press.
	/// </summary>
	public void LapTop()
	{
		if (InternetOn_1) 
		{
			Internet.SetActive(true);
		}
		if	(InternetOn_3)
		{
			SetCountText();
			PlayerPrefs.GetInt ("HighScore");
			
			ScoreResultPanel.SetActive(true);
		}
		
		if (InternetOn_4) 
		{
			Application.Quit();
		}
		
		if (InternetOn_5) 
		{
			Application.LoadLevel("Bathroom");
		}
		
		if (InternetOn_6) 
		{
			Application.LoadLevel("Lockerroom");
		}
		
		if (InternetOn_7) 
		{
			Application.LoadLevel("Hall");
		}
		
		if (InternetOn_8) 
		{
			Application.LoadLevel("Class 3-4");
		}
	}
	
	public void CloseInternet()
	{
		Internet.SetActive(false);
	}
	
	public void CloseScoreTablet()
	{
		ScoreResultPanel.SetActive(false);
	}
	
	
	/// <summary>
	/// Tag checks handle damage and pickups, while name checks arm interactions; one collider can
	/// match more than one branch.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		
		if(other.gameObject.tag == "Enemy")
		{
			// Health falls by Damage, 1 to 4 depending on the pants tier, for each enemy trigger
			// entered.
			CurrentHealth = CurrentHealth - Damage;
			SetCountText();
			
			SpawnBlood();
			
			float vol = Random.Range (volLowRange, volHighRange);
			source.PlayOneShot (AttackSound, vol);	
		}
		
		if(other.gameObject.tag == "Pick Up")
		{
			other.gameObject.SetActive (false);
			// Coins give 10 and diamonds give 50 further down; each pickup is hidden and the
			// balance saved straight away.
			count = count + 10;
			SetCountText();
			
			PlayerPrefs.SetInt ("count", count);
			
			float vol = Random.Range (volLowRange, volHighRange);
			source.PlayOneShot (CoinSound, vol);
		}	
		
		if(other.gameObject.tag == "Diamond")
		{
			other.gameObject.SetActive (false);
			count = count + 50;
			SetCountText();
			
			PlayerPrefs.SetInt ("count", count);
			
			float vol = Random.Range (volLowRange, volHighRange);
			source.PlayOneShot (CoinSound, vol);
		}	
		
		// Checked after every trigger, not just enemy hits. On death the score is saved if it
		// beats the stored best, time slows to a tenth, and movement and the joystick are
		// disabled. Health and the saved coin balance reset to 100 and 0. Movement comes back only
		// through Resurection after level 0 loads.
		if (CurrentHealth <= 0) 
		{	
			if (HighScore > SavedHighScore)
			{
				SavedHighScore = HighScore;
				PlayerPrefs.SetInt("HighScore", SavedHighScore);
			}
			
			anim.SetBool ("Death", true);
			
			GameOverTablet.SetActive(true);
			
			Time.timeScale = 0.1f;
			
			Speed = 0;
			rotationSpeed = 0;
			
			CurrentHealth = 100;
			
			count = 0;
			
			SetCountText();
			
			PlayerPrefs.SetInt("count", count);
			
			
			JoyStick_1.SetActive(false);
		}
		
		if (other.gameObject.name == "Diary")
		{
			InternetOn_1 = true;
			
			InteractButton.SetActive (true);
			
			InterLabel.text = "Diary";
		}
		if (other.gameObject.name == "SenpaiSlave")
		{
			// The flag keeps Senpaihealing looping; leaving the trigger clears it.
			Senpaihealing_1 = true;
			StartCoroutine (Senpaihealing ());
		}
		
		if (other.gameObject.name == "ScoreDesk")
		{
			InternetOn_3 = true;
			
			InteractButton.SetActive (true);
			
			InterLabel.text = "Score";
		}
		
		
		if (other.gameObject.name == "ExitGame")
		{
			InternetOn_4 = true;
			
			InteractButton.SetActive (true);
			
			InterLabel.text = "Exit Game";
		}
		
		if (other.gameObject.name == "ToGym")
		{
			InternetOn_5 = true;
			
			InteractButton.SetActive (true);
			
			InterLabel.text = "WC";
		}
		
		if (other.gameObject.name == "Locker room")
		{
			InternetOn_6 = true;
			
			InteractButton.SetActive (true);
			
			InterLabel.text = "Locker room";
		}
		
		if (other.gameObject.name == "Hall")
		{
			InternetOn_7 = true;
			
			InteractButton.SetActive (true);
			
			InterLabel.text = "Hall";
		}
		
		if (other.gameObject.name == "Class 3-4")
		{
			InternetOn_8 = true;
			
			InteractButton.SetActive (true);
			
			InterLabel.text = "Class 3-4";
		}
		
		if (other.gameObject.name == "SenpaiPet")
		{
			Senpaihealing_1 = true;
			StartCoroutine (Senpaihealing ());
		}
	}
	
	/// <summary>
	/// Each branch clears the flag and hides the interact button that the matching OnTriggerEnter
	/// branch armed.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "Diary")
		{
			InternetOn_1 = false;
			
			InteractButton.SetActive (false);
		}
		if (other.gameObject.name == "SenpaiSlave")
		{
			Senpaihealing_1 = false;
			// With the flag false this run heals nothing; it only hides the particles if health is
			// already 100 or more.
			StartCoroutine (Senpaihealing ());
			
			partickle.SetActive (false);
		}
		
		if (other.gameObject.name == "ScoreDesk")
		{
			InternetOn_3 = false;
			
			InteractButton.SetActive (false);
		}
		
		if (other.gameObject.name == "ExitGame")
		{
			InternetOn_4 = false;
			
			InteractButton.SetActive (false);
		}
		
		if (other.gameObject.name == "ToGym")
		{
			InternetOn_5 = false;
			
			InteractButton.SetActive (false);
		}
		
		if (other.gameObject.name == "Locker room")
		{
			InternetOn_6 = false;
			
			InteractButton.SetActive (false);
		}
		
		if (other.gameObject.name == "Hall")
		{
			InternetOn_7 = false;
			
			InteractButton.SetActive (false);
		}
		
		if (other.gameObject.name == "Class 3-4")
		{
			InternetOn_8 = false;
			
			InteractButton.SetActive (false);
		}
		
		if (other.gameObject.name == "SenpaiPet")
		{
			Senpaihealing_1 = false;
			StartCoroutine (Senpaihealing ());
			
			partickle.SetActive (false);
		}
	}
	
	/// <summary>
	/// Heals 1 point per second while the flag is set and health is 99 or below, by starting a
	/// fresh copy of itself after each step. The chain stops once the flag is cleared or health
	/// reaches 100. Example: at 97 health it runs three more steps to reach 100, and the particles
	/// end hidden.
	/// </summary>
	IEnumerator Senpaihealing()
	{
		if(Senpaihealing_1 && CurrentHealth <= 99)
		{
			yield return new WaitForSeconds (1);
			CurrentHealth++;
			SetCountText();
			StartCoroutine (Senpaihealing ());
			
			partickle.SetActive (true);
		}
		
		if (CurrentHealth >= 100) 
		{
			partickle.SetActive (false);
		}
	}
	
	/// <summary>
	/// Refreshes every label from the current fields; call it after changing coins, health or
	/// score, since nothing else updates the labels.
	/// </summary>
	public void SetCountText()
	{
		label.text = count.ToString ();
		Hlabel.text =  CurrentHealth.ToString ();
		ScoreLabel.text = "Current Score: " + HighScore.ToString ();
		ScoreResult.text = "Your HighScore: " + SavedHighScore.ToString ();
		
		
	}
	
	void OnJoystickTouched()
 	{
    	cachedForward = transform.forward;
	}
	
	
	
	/// <summary>
	/// Pants tier 1 for 100 coins: damage taken per hit drops to 3, and the tier and balance are
	/// saved. Buying a lower tier later overwrites the saved one.
	/// </summary>
	public void Buypants_2()
	{		
		if (count >= 100) 
		{
			PantsInt = 1;
			
			Damage = 3;
			
			count = count - 100;
			
			PlayerPrefs.SetInt("PantsInt", PantsInt);
			
			SetCountText ();
			
			PlayerPrefs.SetInt("count", count);
		}
		else
		{
			NotEnoughMoney.SetActive(true);
		}
	}
	
	/// <summary>
	/// Tier 2 for 220 coins; damage taken becomes 2.
	/// </summary>
	public void Buypants_3()
	{		
		if (count >= 220) 
		{
			PantsInt = 2;
			
			Damage = 2;
			
			count = count - 220;
			
			PlayerPrefs.SetInt("PantsInt", PantsInt);
			
			SetCountText ();
			
			PlayerPrefs.SetInt("count", count);
		}
		else
		{
			NotEnoughMoney.SetActive(true);
		}
	}
	
	/// <summary>
	/// Tier 3 for 330 coins; damage taken becomes 1.
	/// </summary>
	public void Buypants_4()
	{		
		if (count >= 330) 
		{
			PantsInt = 3;
			
			Damage = 1;
			
			count = count - 330;
			
			PlayerPrefs.SetInt("PantsInt", PantsInt);
			
			SetCountText ();
			
			PlayerPrefs.SetInt("count", count);
		}
		else
		{
			NotEnoughMoney.SetActive(true);
		}
	}
	
	/// <summary>
	/// Heart part 1 costs 200 coins. Saving ClosePanel_1 as 1 counts toward the four purchases the
	/// pet needs in SenpaiStatus, and the sold marker replaces the heart.
	/// </summary>
	public void Heartpart_1()
	{		
		if (count >= 200) 
		{
			count = count - 200;
			
			SetCountText ();
			
			PlayerPrefs.SetInt("count", count);
			
			ClosePanel_1 = 1;
			
			PlayerPrefs.SetInt("ClosePanel_1", ClosePanel_1);
			
			Sold_1.SetActive(true);
			
			Heart_1.SetActive(false);
		}
		else
		{
			NotEnoughMoney.SetActive(true);
		}
	}
	
	/// <summary>
	/// Same as Heartpart_1, for part 2 and the key ClosePanel_2.
	/// </summary>
	public void Heartpart_2()
	{		
		if (count >= 200) 
		{
			count = count - 200;
			
			SetCountText ();
			
			PlayerPrefs.SetInt("count", count);
			
			
			ClosePanel_2 = 1;
			
			PlayerPrefs.SetInt("ClosePanel_2", ClosePanel_2);
			
			Sold_2.SetActive(true);
			
			Heart_2.SetActive(false);
		}
		else
		{
			NotEnoughMoney.SetActive(true);
		}
	}
	
	/// <summary>
	/// Same as Heartpart_1, for part 3 and the key ClosePanel_3.
	/// </summary>
	public void Heartpart_3()
	{		
		if (count >= 200) 
		{
			count = count - 200;
			
			SetCountText ();
			
			PlayerPrefs.SetInt("count", count);
			
			
			ClosePanel_3 = 1;
			
			PlayerPrefs.SetInt("ClosePanel_3", ClosePanel_3);
			
			Sold_3.SetActive(true);
			
			Heart_3.SetActive(false);
		}
		else
		{
			NotEnoughMoney.SetActive(true);
		}
	}
	
	/// <summary>
	/// Same as Heartpart_1, for part 4 and the key ClosePanel_4.
	/// </summary>
	public void Heartpart_4()
	{		
		if (count >= 200) 
		{
			count = count - 200;
			
			SetCountText ();
			
			PlayerPrefs.SetInt("count", count);
			
			
			ClosePanel_4 = 1;
			
			PlayerPrefs.SetInt("ClosePanel_4", ClosePanel_4);
			
			Sold_4.SetActive(true);
			
			Heart_4.SetActive(false);
		}
		else
		{
			NotEnoughMoney.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Because the player survives loads, this resets per-scene state by build index. It clears all
	/// interaction flags, hides the button and particles, moves the player to that scene's spawn
	/// point and refreshes the pet.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		// Level 0 also ends a death: the time scale returns to 1, the game-over panel closes and
		// Resurection restores movement.
		if (level == 0) 
		{
			
			SenpaiStatus ();
			
			
			InternetOn_1 = false;
			InternetOn_3 = false;
			InternetOn_4 = false;
			InternetOn_5 = false;
			InternetOn_6 = false;
			InternetOn_7 = false;
			InternetOn_8 = false;
			
			
			InteractButton.SetActive (false);
			
			SetCountText ();
			
			GameOverTablet.SetActive (false);
			
			// Restored before Resurection starts, so its 3-second wait runs at normal speed rather
			// than ten times longer.
			Time.timeScale = 1;
			
			transform.position = new Vector3 (10, 1, -6);
			
			StartCoroutine (Resurection ());
			
			partickle.SetActive (false);
		}
		
		if (level == 3) 
		{
			InternetOn_1 = false;
			InternetOn_3 = false;
			InternetOn_4 = false;
			InternetOn_5 = false;
			InternetOn_6 = false;
			InternetOn_7 = false;
			InternetOn_8 = false;
			
			
			InteractButton.SetActive (false);
			
			transform.position = new Vector3 (-5, 1, 17);
			SenpaiPetStatus ();
			
			partickle.SetActive (false);
		}
		
		if (level == 1) 
		{
			InternetOn_1 = false;
			InternetOn_3 = false;
			InternetOn_4 = false;
			InternetOn_5 = false;
			InternetOn_6 = false;
			InternetOn_7 = false;
			InternetOn_8 = false;
			
			
			InteractButton.SetActive (false);
			
			transform.position = new Vector3 (-3, 1, -28);
			SenpaiPetStatus ();
			
			partickle.SetActive (false);
			
			// Also clears any attack left in progress, restoring Speed 5 and disabling the weapon
			// colliders.
			DontAttack ();
		}
		
		if (level == 2) 
		{
			InternetOn_1 = false;
			InternetOn_3 = false;
			InternetOn_4 = false;
			InternetOn_5 = false;
			InternetOn_6 = false;
			InternetOn_7 = false;
			InternetOn_8 = false;
			
			
			InteractButton.SetActive (false);
			
			transform.position = new Vector3 (-6, 2, 7);
			
			SenpaiPetStatus ();
			
			partickle.SetActive (false);
		}
	}
	
	/// <summary>
	/// After 3 seconds it clears the death animation and restores walking speed 5, turning speed 3
	/// and the joystick that death disabled.
	/// </summary>
	IEnumerator Resurection()
	{
		yield return new WaitForSeconds (3);
		
		
		anim.SetBool ("Death", false);
		
		Speed = 5;
		rotationSpeed = 3;
		
		JoyStick_1.SetActive(true);
	}
	
	/// <summary>
	/// Resets this run's score before loading the scene.
	/// </summary>
	public void GameOver ()
	{
		HighScore = 0;
		
		Application.LoadLevel ("Class 3-4");
	}
}
