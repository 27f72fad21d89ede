/*
 * Runs one play scene in Unity. Each frame, Update cycles scene effects on timers, keeps the count
 * of AI-controlled enemies topped up, turns elapsed time into points and miles, fires a shot at
 * whatever a tap's ray hits, and spawns my_spdrs prefabs when their slot timers expire. Start
 * reads saved progress from PlayerPrefs and spawn intervals from the level named "1" in the XML
 * asset mpp, then passes the grades on to the shield and Player objects. OnGUI turns the pause and
 * armor flags set by HitSmth into sprite swaps and broadcast messages, and after the player dies
 * it writes the results back to PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections;
using Vectrosity;
using System.Xml;

public class lvlgenerator : MonoBehaviour {
	public TextAsset mpp;
	GUIStyle largeFont;
	Hashtable table = new Hashtable();
	public bool tut_over;
	public GameObject[] my_spdrs;
	/// <summary>
	/// Per-slot spawn countdowns in seconds. Slot i spawns my_spdrs[i] and is refilled from the XML
	/// key "timer"+(i+1), so numTimers must not exceed this array's length or my_spdrs.Length.
	/// </summary>
	public float[] spTimers = new float[3];
	public int numTimers = 3;
	public GameObject yt;
	/// <summary>
	/// Counts shots that landed on an object tagged "enemy". GoTutorial's fourth stage waits for 5.
	/// </summary>
	public int sgnHit = 0;
	public int starBonus;
	/// <summary>
	/// Update stops spawning once this many "enemy"-tagged objects exist, bees included.
	/// </summary>
	public int sgn_max = 12;
	public Material linemat;
	/// <summary>
	/// The screen size is captured once at field initialization and is not refreshed later.
	/// </summary>
	int sizex = Screen.width;
	int sizey = Screen.height;

	public GameObject[] wthrs;
	public float wthrTimer = 20;
	float WTHR = 20;
	/// <summary>
	/// Index into wthrs. At 0 nothing is spawned, so wthrs[0] is never instantiated.
	/// </summary>
	int curWthr;
	public GameObject fog;
	public float fogTimer = 20;
	float c_fogTimer = 20;
	/// <summary>
	/// isFog starts true with no fog object, so the first expiry only flips it off. With the
	/// defaults, the first fog appears after 40 s and then toggles every 20 s.
	/// </summary>
	bool isFog = true;
	public GameObject lis;
	public float lisTimer = 50;
	float c_lisTimer = 10;
	/// <summary>
	/// isLis starts false. With the defaults, the lis object appears after 50 s, stays for
	/// c_lisTimer (10 s), then is absent for 50 s.
	/// </summary>
	bool isLis;
	
	public Color mycolor;	
	
	public AudioClip StepSound;
	public AudioClip laser_snd;
	public AudioClip level_lose;
	public AudioClip starCollect;
	
	public GameObject vzriv;
	
	public bool beealive = true;
	public GUISkin mybuttonskin;
	public GUISkin abileskin;
	public GUISkin saveskin;
	
	private string fileName = "settings.txt";
	
	/// <summary>
	/// Set to one tenth of the screen height at initialization; it sizes the HUD box and the
	/// pause-button area.
	/// </summary>
	int buttonsize = Screen.height/10;
	
	public Texture2D pausepic;
	public Texture2D pauseactpic;
	public Texture2D abila1;
	public Texture2D abila2;
	public Texture2D abila3;
	
	bool canSpawn = true;
	/// <summary>
	/// Screen fractions that bound the spawn box, 16% to 84% on each axis.
	/// </summary>
	public float kxLo = 0.16f;
	public float kxHi = 0.84f;
	public float kyLo = 0.16f;
	public float kyHi = 0.84f;
	public bool canShoot = true;
	/// <summary>
	/// Counted down every frame in HitSmth; a shot is only allowed while it is at or below zero.
	/// </summary>
	public float shotTimer = -1;
	
	/// <summary>
	/// Counts down after beealive goes false; the lose message appears once it drops below 0, about
	/// 4 s after death.
	/// </summary>
	float timerDead = 4;	
	int lives = 3;
	public bool armA;
	
	private int points1;
	public int points;
	private float miles;
	private float miles1;
	private float timer;
	private int days;
	private int sndBtn;
		
	public int hits;
	public float spheretimer;
	
	/// <summary>
	/// Each time beeTimer passes this value, beeCnt grows by one and the threshold moves 300 s
	/// later: 1 bee until 30 s, 2 from 30 s, 3 from 330 s.
	/// </summary>
	float newBeeTime = 30;
	int beeCnt = 1;
	private float beeTimer;
	public GameObject Bbee;
	private float delaySpwn = 5;
	/// <summary>
	/// Set once the lose message has been shown; the next Fire1 in OnGUI then loads the menu.
	/// </summary>
	private bool playFirst;
	bool isPaused;
	bool armorOn;
	private int[] grades = new int[3];
	/// <summary>
	/// tutXlo starts at the screen width and tutXhi at 0, so the first sample sets both. They then
	/// track the extremes of the Player's screen x.
	/// </summary>
	private float tutXlo = Screen.width;
	private float tutXhi;
	
	private float tutTimer;
	public float avoidTimer = 10;
 	public GameObject tutPrefab;
	GameObject tutObj;
	
	bool pause;
	bool armor;
	

	void Awake() {
		// -1 leaves the frame rate to the platform default. The screen is kept from sleeping
		// during play.
		Application.targetFrameRate = -1;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	/// <summary>
	/// Only the renderer is switched off; the shield object itself stays active.
	/// </summary>
	void DeactivateSphere() {
		GameObject go = GameObject.FindGameObjectWithTag("shield");
		if (go != null) {
			MeshRenderer mesh = (MeshRenderer) go.GetComponent("MeshRenderer");
			mesh.enabled = false;
		}
	}

	void ActivateSphere() {
		GameObject go = GameObject.FindGameObjectWithTag("shield");
		if (go != null) {
			MeshRenderer mesh = (MeshRenderer) go.GetComponent("MeshRenderer");
			mesh.enabled = true;
		}
	}
	void DeactivateHint() {
		GameObject go = GameObject.FindGameObjectWithTag("hint");
		if (go != null) {
			SpriteRenderer mesh = (SpriteRenderer) go.GetComponent("SpriteRenderer");
			mesh.enabled = false;
		}
	}
	
	void ActivateHint() {
		GameObject go = GameObject.FindGameObjectWithTag("hint");
		if (go != null) {
			SpriteRenderer mesh = (SpriteRenderer) go.GetComponent("SpriteRenderer");
			mesh.enabled = true;
		}
	}

	void GoFog() {
		fogTimer -= Time.deltaTime;
		if (fogTimer < 0) {
			isFog = ! isFog;
			fogTimer = c_fogTimer;
			// Only the first object tagged "weather_c" is destroyed before a new fog is made.
			GameObject go = GameObject.FindGameObjectWithTag("weather_c");
			if(go != null) {
				DestroyObject(go);
			}
			if (isFog) {
				Instantiate(fog);
			}
		}
	}
	
	
	/// <summary>
	/// pause becomes true only when the tap's ray first hits a collider tagged "pause_on" while the
	/// bee is alive and tut_over is false. Any other outcome clears it, so the flag reflects only
	/// the latest tap.
	/// </summary>
	void checkPause() {
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
			if (hit.collider.gameObject.tag == "pause_on" && beealive && !tut_over) {
				pause = true;
			} else {
				pause = false;
			}
		} else {
			pause = false;
		}	
	}
	
	
	/// <summary>
	/// Same test as checkPause, for the tag "n0" and with no further conditions.
	/// </summary>
	void checkArmor() {
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
			if (hit.collider.gameObject.tag == "n0") {
				armor = true;
			} else {
				armor = false;
			}
		} else {
			armor = false;
	    }	
	}
	
	
	void GoLeaves() {
		lisTimer -= Time.deltaTime;
		if (lisTimer < 0) {
			isLis = ! isLis;
			if (isLis) {
			  lisTimer = c_lisTimer;
			} else {
			  lisTimer = 50;
			}
			
			GameObject go = GameObject.FindGameObjectWithTag("listva");
			if(go != null) {
				DestroyObject(go);
			}
			if (isLis) {
				Instantiate(lis);
			}
		}
	}
	
	/// <summary>
	/// With three prefabs the index cycles 1, 2, 0. Entering 0 destroys the previous "weather"
	/// object and spawns nothing.
	/// </summary>
	void ChangeWeather() {
		wthrTimer -= Time.deltaTime;
		if (wthrTimer < 0) {
			wthrTimer = WTHR;
			if (curWthr != 0) {
				GameObject a = GameObject.FindGameObjectWithTag("weather");
				DestroyObject(a);
			}
			curWthr++;
			if (curWthr >= wthrs.Length) curWthr = 0;
			if (curWthr != 0) {
				Instantiate(wthrs[curWthr]);
			}
		}
	}
	
	/// <summary>
	/// Counts enemies whose beefly.who is "ai". delaySpwn only runs down while that count differs
	/// from beeCnt, and a partial countdown is kept between mismatches. When it falls below 0, the
	/// shortfall is spawned; a surplus spawns nothing.
	/// </summary>
	void RegenBee() {
		beeTimer += Time.deltaTime;
		if (beeTimer >= newBeeTime) {
			beeCnt++;
			newBeeTime += 300;
		}
		GameObject[] sgn = GameObject.FindGameObjectsWithTag("enemy");
		int beesnum = 0;
		for (int i=0; i < sgn.Length; i++) {
			beefly c = (beefly) sgn[i].GetComponent("beefly");
			if (c != null && c.who == "ai") {
				beesnum++;
			}
		}
		if (beeCnt != beesnum) {
			delaySpwn -= Time.deltaTime;
		}
		
		if (delaySpwn < 0) {	
			for (int i=0; i < beeCnt - beesnum; i++) {
				GameObject holderBee = (GameObject) Instantiate(Bbee);
				// The int overload of Random.Range excludes the maximum, so x lies in -10..9 and y
				// in -4..3.
				holderBee.transform.position = new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-4, 4), 0);
			}
			delaySpwn = 5;
		}
	}
	
	/// <summary>
	/// Any missing key is created with 0, so later GetInt calls always find a stored value.
	/// </summary>
	void ReadPars() {
		if (PlayerPrefs.HasKey("points")) {
			points = PlayerPrefs.GetInt("points");
		} else {
			points = 0;
			PlayerPrefs.SetInt("points", 0);
		}
		if (PlayerPrefs.HasKey("days")) {
			days = PlayerPrefs.GetInt("days");
		} else {
			days = 0;
			PlayerPrefs.SetInt("days", 0);
		}
		if (PlayerPrefs.HasKey("miles")) {
			miles = PlayerPrefs.GetInt("miles");
		} else {
			miles = 0;
			PlayerPrefs.SetInt("miles", 0);
		}
		if (PlayerPrefs.HasKey("grade0")) {
			grades[0] = PlayerPrefs.GetInt("grade0");
		} else {
			grades[0] = 0;
			PlayerPrefs.SetInt("grade0", 0);
		}
		if (PlayerPrefs.HasKey("grade1")) {
			grades[1] = PlayerPrefs.GetInt("grade1");
		} else {
			grades[1] = 0;
			PlayerPrefs.SetInt("grade1", 0);
		}
		if (PlayerPrefs.HasKey("grade2")) {
			grades[2] = PlayerPrefs.GetInt("grade2");
		} else {
			grades[2] = 0;
			PlayerPrefs.SetInt("grade2", 0);
		}
		if (PlayerPrefs.HasKey("sound")) {
			sndBtn = PlayerPrefs.GetInt("sound");
		} else {
			sndBtn = 0;
			PlayerPrefs.SetInt("sound", 0);
		}  
	}
	
	/// <summary>
	/// Adds this run's points and starBonus onto the stored total, advances days, and keeps the
	/// best miles. "miles_" holds this run's miles. "armore" holds the shield seconds used: grade 2
	/// gives 20 s, and 7.6 s left gives 20 - 7 = 13.
	/// </summary>
	void WritePars() {
		PlayerPrefs.SetInt("points", starBonus + points + PlayerPrefs.GetInt("points"));
		PlayerPrefs.SetInt("days", days+1);
		if ((int)(miles) > PlayerPrefs.GetInt("miles")) {
			PlayerPrefs.SetInt("miles", (int)(miles));
		}
		PlayerPrefs.SetInt("grade0", grades[0]);
		PlayerPrefs.SetInt("grade1", grades[1]);
		PlayerPrefs.SetInt("grade2", grades[2]);
		PlayerPrefs.SetInt("sound",sndBtn);
		
		PlayerPrefs.SetInt("miles_", (int)(miles));
		PlayerPrefs.SetInt("armore",grades[1]*10-(int)(spheretimer));
	}
	
	/// <summary>
	/// Overwrites every key with the in-memory values, with no accumulation or best-of check.
	/// </summary>
	void WritePars1() {
		PlayerPrefs.SetInt("points", points);
		PlayerPrefs.SetInt("days", days);
		PlayerPrefs.SetInt("miles", (int)(miles));
		PlayerPrefs.SetInt("grade0", grades[0]);
		PlayerPrefs.SetInt("grade1", grades[1]);
		PlayerPrefs.SetInt("grade2", grades[2]);
		PlayerPrefs.SetInt("sound",sndBtn);
	}
	
	/// <summary>
	/// shotTimer runs down before the Fire1 check, so it advances every frame. A tap on the pause
	/// or armor control only sets a flag for MakeDiag and fires no shot.
	/// </summary>
	void HitSmth() {
		shotTimer -= Time.deltaTime;
		if (!Input.GetButtonDown("Fire1"))  return;
		
        checkPause();
		if (pause) return; 

		checkArmor();
		if (armor) return; 		
		
		if ((Input.GetButtonDown("Fire1")) && (hits > 0) && (isPaused == false) && (shotTimer <= 0)) {
			Debug.Log(Input.mousePosition);
			Vector4 sizePauseButton = new Vector4(sizex-sizex/9, sizex-sizex/9+3*buttonsize/2, sizey-sizey/20, sizey-sizey/20-3*buttonsize/2);
            Debug.Log(sizePauseButton);
			 // Skips taps inside the pause-button area at the top right. On 1920x1080, buttonsize
			 // is 108, so x runs 1707..1869 and y runs 864..1026.
			 if ((Input.mousePosition.x >= sizex - sizex/9) && (Input.mousePosition.x <= (sizex-sizex/9+3*buttonsize/2)) && (Input.mousePosition.y >= (sizey - sizey/20-3*buttonsize/2)) && (Input.mousePosition.y <= (sizey-sizey/20))) {
				 return;
			 }
			
			GameObject go = GameObject.FindGameObjectWithTag("Player");
			// With no Player there is no shot and no hit is used up.
			if (go==null)  {
				return;
			}
			hits--;
			// In the tutorial the hit is given back, so shots there are unlimited.
			if (Application.loadedLevelName == "tutorial") {
				hits++;
			}
			AudioSource.PlayClipAtPoint(laser_snd, new Vector3(5, 1, 2));
			// The beam runs from the Player's screen position to the screen position of the hit
			// object's pivot.
			Vector3 scr = Camera.main.WorldToScreenPoint(go.transform.position);
			
			Debug.Log("Huy");
			Vector3 scrMP;
			GameObject[] sgn = GameObject.FindGameObjectsWithTag("enemy");
			int minSgn = -1;
			float minSgnDist = 1000;
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
			  scrMP =  Camera.main.WorldToScreenPoint(hit.transform.position);
			  Vector2[] points = new Vector2[]{
                  new Vector2 (scr.x, scr.y), 
                  new Vector2 (scrMP.x, scrMP.y)};
				  
					VectorLine line = new VectorLine("MyLine", points, linemat, 16.0f);
				    Color myColor = Color.white;
					VectorLine.Destroy(ref line);
					line = VectorLine.SetLine(myColor, 0.25f, new Vector2 (scr.x, scr.y), new Vector2 (scrMP.x, scrMP.y));
					
					line.SetColor(myColor);
					line.material = linemat;
					line.lineWidth = 16.0f;
					line.Draw();	
			  
			  Debug.Log("We hit");
			  Debug.Log(hit.collider.gameObject);
			  // Climbs at most two parents, so a hit on a child or grandchild collider resolves to
			  // the object above it.
			  GameObject a1 = hit.collider.gameObject;
			  if (hit.collider.transform.parent != null) {
				  a1 = hit.collider.transform.parent.gameObject;
				  Debug.Log(a1);
				  if (a1.transform.parent != null) {
				     a1 = a1.transform.parent.gameObject;
					 Debug.Log(a1);
				  }
			  }
			  // The explosion is spawned for any hit, before the tag check. Non-enemy hits get an
			  // explosion but are not counted.
			  GameObject explosion = (GameObject) Instantiate(vzriv);
			  explosion.transform.position = a1.transform.position;
			  beefly bfly = (beefly) a1.GetComponent("beefly");
			  
			  if (a1.tag != "enemy") return;
			  sgnHit++;
			  // Enemies with beefly go through EnemyBeeDeath. The others are read through their
			  // game component, counted per sptype under "sgn_kill"+sptype, and destroyed.
			  if (bfly != null) {
				  PlayerPrefs.SetInt("bee_kill", PlayerPrefs.GetInt("bee_kill")+1);
				  bfly.EnemyBeeDeath();
			  } else {
				  PlayerPrefs.SetInt("sgn_kill", PlayerPrefs.GetInt("sgn_kill")+1);
				  game signal = (game) a1.GetComponent("game");
				  PlayerPrefs.SetInt("sgn_kill"+signal.sptype.ToString(), PlayerPrefs.GetInt("sgn_kill"+signal.sptype.ToString())+1);
				  DestroyObject(a1);
				  Debug.Log("sgn_kill"+signal.sptype.ToString());
				  Debug.Log(PlayerPrefs.GetInt("sgn_kill"+signal.sptype.ToString()));
			  }
			} 
			
		}
	}

	
	/// <summary>
	/// Parses mpp.text; txt is the level name to match. Within each level, a "name" child turns
	/// collection on or off, and later siblings are stored under their element name as strings. For
	/// example, &lt;level&gt;&lt;name&gt;1&lt;/name&gt;&lt;timer1&gt;3&lt;/timer1&gt;&lt;/level&gt;
	/// gives table["timer1"] = "3". A repeated name overwrites earlier values.
	/// </summary>
	public Hashtable ReadLvlParam(string txt) {
	 bool cont = false;	
	 Hashtable myTable = new Hashtable();	
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.LoadXml (mpp.text);
		XmlNodeList level_list = xmlDoc.GetElementsByTagName ("level");
		foreach (XmlNode level_info in level_list) {
			XmlNodeList levelcontent = level_info.ChildNodes;
			foreach (XmlNode levelitens in levelcontent) // levels itens nodes...
			 {
				if (levelitens.Name == "name") {
					if (levelitens.InnerText != txt) {
						cont = false;
					} else {
						cont = true;
					}
				} else if (cont) {
					 myTable[levelitens.Name] = levelitens.InnerText;
				}
			}
		}
		return myTable;
	}
	
	/// <summary>
	/// Lives are mirrored from the Player's beefly, or 0 if the Player is gone. With timer at 12.5
	/// s, points is 500 and miles is 125.
	/// </summary>
	void MilesUpdate() {
		GameObject go = GameObject.FindGameObjectWithTag("Player");
		if (go == null) {
			lives = 0;
		}	else {			
			beefly my_bee = (beefly) go.GetComponent("beefly");
			lives = my_bee.lives;
		}
		timer += Time.deltaTime;
		points = (int)(timer*40);
		miles = timer*10;
	}
	
	void InfoOut() {
		// Boxes are stacked 30 px apart, each 150 px tall, so they overlap.
		GUI.Box (new Rect (0, 0, 100, 150), "Timer  : "+((int)(timer)).ToString());
		GUI.Box (new Rect (0, 30, 100, 150), "Points  : "+(points).ToString());
		GUI.Box (new Rect (0, 60, 100, 150), "Miles   : "+((int)(miles)).ToString());
		GameObject go = GameObject.FindGameObjectWithTag("Player");
		if (go == null) {
			lives = 0;
		}	else {
			
			beefly my_bee = (beefly) go.GetComponent("beefly");
			lives = my_bee.lives;
		}
		GUI.Box (new Rect (0, 90, 100, 150), "Lives   : "+(lives).ToString());
		GUI.Box (new Rect (0, 120, 100, 150), "Hits   : "+(hits).ToString());
	}
	
	void Start () {
		ActivateSphere();
		if (Application.loadedLevelName != "tutorial") {
			armorOn = true;
		}
		// Font sizes scale with the shorter screen side against 600. A 1080 short side gives
		// 25*1080/600 = 45.
		double sz = Screen.width;
		
		if (Screen.height < sz) {
			sz = Screen.height;
		}
		
		largeFont = new GUIStyle();
		largeFont.fontSize = (int)(25*sz/600);
		abileskin.box.fontSize = (int)(20*sz/600);
		mybuttonskin.label.fontSize = (int)(20*sz/600);
		// The step sound loops for the whole scene.
		audio.loop = true;
		audio.clip = StepSound;
		audio.Play();
		// ReadPars must run before the tutorial override and before the grades are handed to the
		// shield and Player.
		ReadPars();
		if (Application.loadedLevelName == "tutorial") {
			grades[0] = 1;
			grades[1] = 0;
			grades[2] = 0;
		}
		// Needs a level named "1" with keys timer1..timerN. A missing key leaves null, and its
		// ToString throws.
		table = ReadLvlParam("1");
		for (int i = 0; i < numTimers; i++) {
			string cstr = (i+1).ToString();
			spTimers[i] = float.Parse(table["timer"+cstr].ToString());
		}
		 		
		// Assumes objects tagged "shield" and "Player" exist at Start.
		GameObject go = GameObject.FindGameObjectWithTag("shield");
		HideObj shield = (HideObj) go.GetComponent("HideObj");
		// The shield lasts 10 s per level of grades[1]. Hits and lives below are taken straight
		// from grades[0] and grades[2], so the tutorial starts with one hit and no shield or lives.
		shield.timer = 10*grades[1];
		spheretimer = shield.timer;
		
		GameObject go1 = GameObject.FindGameObjectWithTag("Player");
		beefly bfly1 = (beefly) go1.GetComponent("beefly");
		bfly1.lives = grades[2];
		lives = bfly1.lives;
		bfly1.hits = grades[0];
		hits = bfly1.hits;
		Debug.Log("----HUYHUYUHUYHU------");
		Debug.Log(lives);
		
	}
	
	void OnPauseGame() {
		Debug.Log("level geneator huy");
		// Mutes the global listener only when the "sound" pref is 0; OnResumeGame restores it
		// under the same condition.
		if (PlayerPrefs.GetInt("sound") == 0) {
			AudioListener.volume = 0;
		}
		GameObject go = GameObject.FindGameObjectWithTag("pause_on");
		SpriteRenderer tmesh = (SpriteRenderer) go.GetComponent("SpriteRenderer");
		tmesh.enabled = false;
		
		GameObject go1 = GameObject.FindGameObjectWithTag("pause_off");
		SpriteRenderer tmesh1 = (SpriteRenderer) go1.GetComponent("SpriteRenderer");
		tmesh1.enabled = true;		
	}
	
	void OnResumeGame() {
		GameObject go = GameObject.FindGameObjectWithTag("pause_on");
		SpriteRenderer tmesh = (SpriteRenderer) go.GetComponent("SpriteRenderer");
		tmesh.enabled = true;
		
		GameObject go1 = GameObject.FindGameObjectWithTag("pause_off");
		SpriteRenderer tmesh1 = (SpriteRenderer) go1.GetComponent("SpriteRenderer");
		tmesh1.enabled = false;
		
		if (PlayerPrefs.GetInt("sound") == 0) {
			AudioListener.volume = 1f;
		}
	}
	
	/// <summary>
	/// Draws one white line between two screen points, with the same material and width as the shot
	/// beam.
	/// </summary>
	void LineCheck(int x1, int y1, int x2, int y2) {
        VectorLine myLine;
		Color myColor = Color.white;
		myLine = VectorLine.SetLine(myColor, 0.25f, new Vector2 (x1, y1), new Vector2 (x2, y2));
		
		myLine.SetColor(myColor);
		myLine.material = linemat;
		myLine.lineWidth = 16.0f;
		myLine.Draw();
	}
	
	
	void OnArmorOn() {
		GameObject go = GameObject.FindGameObjectWithTag("armor_on");
		SpriteRenderer tmesh = (SpriteRenderer) go.GetComponent("SpriteRenderer");
		tmesh.enabled = true;
		
		GameObject go1 = GameObject.FindGameObjectWithTag("armor_off");
		SpriteRenderer tmesh1 = (SpriteRenderer) go1.GetComponent("SpriteRenderer");
		tmesh1.enabled = false;
		GameObject go2 = GameObject.FindGameObjectWithTag("shield");
  		MeshRenderer mesh2 = (MeshRenderer) go2.GetComponent("MeshRenderer");
		// The shield mesh is shown only with at least one whole second left. armA is what
		// GoTutorial's fifth stage waits for.
		if ((int)(spheretimer) > 0) {
		  mesh2.enabled = true;
		}
		armA = true;
	}
	
	void OnArmorOff() {
		GameObject go = GameObject.FindGameObjectWithTag("armor_on");
		SpriteRenderer tmesh = (SpriteRenderer) go.GetComponent("SpriteRenderer");
		tmesh.enabled = false;
		
		GameObject go1 = GameObject.FindGameObjectWithTag("armor_off");
		SpriteRenderer tmesh1 = (SpriteRenderer) go1.GetComponent("SpriteRenderer");
		tmesh1.enabled = true;
		GameObject go2 = GameObject.FindGameObjectWithTag("shield");
  		MeshRenderer mesh2 = (MeshRenderer) go2.GetComponent("MeshRenderer");
		mesh2.enabled = false;
	}
	
	void FillTable() {
		GameObject go3 = GameObject.FindGameObjectWithTag("laser_text");
		GameObject go5 = GameObject.FindGameObjectWithTag("sphere_text");
		GameObject go6 = GameObject.FindGameObjectWithTag("armor_text");
		TextMesh l1 = (TextMesh) go3.GetComponent("TextMesh");
		TextMesh l2 = (TextMesh) go5.GetComponent("TextMesh");
		TextMesh l3 = (TextMesh) go6.GetComponent("TextMesh");
        l1.text = (hits).ToString();
        // Subtracting the remainder truncates to whole seconds, so 7.6 shows as 7.
        l2.text = (spheretimer - (spheretimer%1f)).ToString();
        // The lives figure is shown one higher than the stored value.
        l3.text = (lives+1).ToString();		
	}

	/// <summary>
	/// Runs in OnGUI and clears the armor and pause flags after acting on them, so each tap toggles
	/// once. Flipping armorOn decides whether Update counts spheretimer down.
	/// </summary>
	void MakeDiag() {
        GUI.skin = mybuttonskin;
		GUI.Box (new Rect(0, sizey/30, 12*buttonsize/3, 29*buttonsize/10), "");
	    FillTable();
		
		GUI.Label(new Rect(sizex/15, sizey/13, 19*buttonsize/3, 3*buttonsize), days+"-th day \n"+(points+starBonus)+" points \n"+((int)(miles))+" miles");
		
		
		if (armor && armorOn== false) {
			OnArmorOn();
			armorOn = !armorOn;
			armor=false;
		} else if(armor && armorOn == true) {
			OnArmorOff();
			armorOn = !armorOn;
			armor=false;
		}
		
		if (pause && isPaused == false) {
			Debug.Log(hits);
			
			// The message goes to every GameObject, this one included, whose OnPauseGame swaps the
			// pause sprites. While paused, no shot is fired.
			object[] objs = FindObjectsOfType(typeof(GameObject));
			foreach (GameObject o in objs) {
				o.SendMessage("OnPauseGame", SendMessageOptions.DontRequireReceiver);
			}
			isPaused = !isPaused;
			pause = false;
		} else if( pause && isPaused == true) {
			// Resume is broadcast the same way, so this object's OnResumeGame restores the sprites
			// and volume.
			object[] objs = FindObjectsOfType(typeof(GameObject));
			foreach (GameObject o in objs) {
				o.SendMessage("OnResumeGame", SendMessageOptions.DontRequireReceiver);
			}
			isPaused = !isPaused;
			pause = false;
		}
 	}
	
	void OnGUI() {
		// After the lose message, the next Fire1 returns to the menu.
		if ((playFirst == true) && Input.GetButtonDown("Fire1")) {
			GUI.skin = saveskin;
			Application.LoadLevel("menu");
		}
		
		
		
		MakeDiag();		
		if (beealive == false) {
			// Each GUI pass after death hides the shield. The lose text and the save happen once,
			// guarded by playFirst, after timerDead expires.
			DeactivateSphere();
			lives = -1;
			if ((playFirst == false) && (timerDead < 0)) {
				AudioSource.PlayClipAtPoint(level_lose, new Vector3(5, 1, 2), 0.1f);
				
				GameObject lvl_lose = (GameObject) Instantiate(yt);
			    lvl_lose.transform.Translate(0, 1, 0);
				TextMesh tmesh =  (TextMesh) lvl_lose.GetComponent("TextMesh");
				tmesh.text = tmesh.text + "\n "+points+" points !";
				playFirst = true;
				WritePars();
			}
		}
	}

	
	/// <summary>
	/// Order per frame: scene effects, tutorial stages, Escape to menu, bee refill outside the
	/// tutorial, shield countdown clamped at 0, score while alive, death timer, shooting, then slot
	/// spawning.
	/// </summary>
	void Update () {
		avoidTimer -= Time.deltaTime;
		GoFog();
		ChangeWeather();
		GoLeaves();
		// Any value under one second hides the shield, including during countdown.
		if ((int)spheretimer == 0) DeactivateSphere();
		
		if (Application.loadedLevelName == "tutorial") {
			GoTutorial();
		}
		
		if (Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel("menu");
		if (Application.loadedLevelName != "tutorial") {
			RegenBee();
		}
 		if (armorOn == true) {
			spheretimer -= Time.deltaTime;
		}
		if (spheretimer < 0) {
			spheretimer = 0;
		}
		if (beealive) {
			MilesUpdate();
		}
		if (beealive == false) timerDead -= Time.deltaTime;
		HitSmth();
		GameObject[] sgn = GameObject.FindGameObjectsWithTag("enemy");
		if (sgn.Length < sgn_max) {
			canSpawn = true;
		} else {
			canSpawn = false;
		}
        
		for (int i = 0; i < numTimers; i++) {
			 
			// An expired slot spawns one clone at a random point inside the screen box, 20 to 30
			// units deep. The slot only refills when it spawns, so while capped it stays at or
			// below 0 and fires as soon as there is room.
			if (spTimers[i] <= 0 && canSpawn) {
				
				GameObject myClone = (GameObject) Instantiate(my_spdrs[i]);
				
				Vector3 scrBL = Camera.main.ScreenToWorldPoint(new Vector3 (sizex*kxLo, sizey*kyLo, 20));
				Vector3 scrTR = Camera.main.ScreenToWorldPoint(new Vector3 (sizex*kxHi, sizey*kyHi, 30));
				myClone.transform.position = new Vector3 (UnityEngine.Random.Range(scrBL.x, scrTR.x), UnityEngine.Random.Range(scrBL.y, scrTR.y), UnityEngine.Random.Range(scrBL.z, scrTR.z));
				
				game my_game = (game) myClone.GetComponent("game");
				// The whole level table is handed to the clone's game component.
				my_game.Set(table);
				string key = (i+1).ToString();
				spTimers[i] = float.Parse(table["timer"+key].ToString());
			} else {
				spTimers[i] -= Time.deltaTime;
		    }
		}
	}
	
	/// <summary>
	/// Each stage needs tut.playF true and clears it on advancing. Stage one needs the Player to
	/// reach both the left and right thirds of the screen.
	/// </summary>
	void GoTutorial() {
		GameObject go  = GameObject.FindGameObjectWithTag("tutorial");
		TestCntrl tut = (TestCntrl) go.GetComponent("TestCntrl");
		GameObject go_;
		Vector2 scr;
		if (tut.firstM && tut.playF) {
			go_ = GameObject.FindGameObjectWithTag("Player");
			scr = Camera.main.WorldToScreenPoint(go_.transform.position);
			if (scr.x < tutXlo) {
				tutXlo = scr.x;
			}
			if (scr.x > tutXhi) {
				tutXhi = scr.x;
			}
			if ((tutXlo <  Screen.width/3) && (tutXhi >  2*Screen.width/3)) {
				tut.firstM = false;
				tut.playF = false;
				tut.secondM = true;
				tutObj = (GameObject)Instantiate(tutPrefab);
			}
		} 
		if (tut.secondM && tut.playF ) {
			go_ = GameObject.FindGameObjectWithTag("Player");
			scr = Camera.main.WorldToScreenPoint(go_.transform.position);
			// The middle box spans 40%-60% of each axis. tutTimer is never reset, so the 2 s are
			// cumulative.
			if (scr.x > 12*Screen.width/30 && scr.x < 18*Screen.width/30 && scr.y > 12*Screen.height/30 && scr.y <  18*Screen.height/30) {
				tutTimer += Time.deltaTime;
			} 
			if (tutTimer > 2) {
				tut.secondM = false;
				tut.playF = false;
				tut.thirdM = true;
				DestroyObject(tutObj);
				// The third stage advances once this fresh 20 s has run out.
				avoidTimer = 20;
			}
		}
		if (tut.thirdM && tut.playF && (avoidTimer < 0)) {
			tut.thirdM = false;
			tut.playF = false;
			tut.fourthM = true;
			// Zero slots stop Update's spawn loop from here on.
			numTimers = 0;
		} 
		if (tut.fourthM && tut.playF && (sgnHit >= 5)) {
			tut.fourthM = false;
			tut.playF = false;
			tut.fifthM = true;
			numTimers = 0;
		}
		if (tut.fifthM && tut.playF) {
			GameObject[] sgn = GameObject.FindGameObjectsWithTag("enemy");
			int beesnum = 0;
			for (int i = 0; i < sgn.Length; i++) {
			beefly c = (beefly) sgn[i].GetComponent("beefly");
			if (c != null && c.who == "ai") {
				beesnum++;
				}
			}
			// The fifth stage waits until no AI bees remain and the armor has been switched on.
			if (beesnum == 0 && armA == true) {
				tut.fifthM = false;
				tut.playF = false;
				tut.sixthM = true;
				numTimers = 0;
			}
		}
		
	}
	
}
