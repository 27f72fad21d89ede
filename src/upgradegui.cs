/*
 * Runs an upgrade screen. Start sizes fonts and a background to the screen, loads saved counters
 * from PlayerPrefs and starts a looping step sound. Update blinks a tagged frame object and
 * advances upgradetimer, which OnGUI uses to slide the first and third upgrade buttons out from
 * the middle one. OnGUI shows days, points and miles, navigation buttons, and three upgrade
 * buttons whose art depends on whether the next level is affordable. Buying spends points, raises
 * a level, spawns a short effect and saves everything through WritePars, while an unaffordable
 * click opens the shop scene.
 */
using System.Xml.XPath;
using System.Xml.Serialization;
using UnityEngine;
using GoogleAdsWP8;

public class upgradegui : MonoBehaviour {
	public GUISkin mybuttonskin;
	//тема для улучшений
	public GUISkin skinupgrade;
	
	public Texture2D abilpic1off;
	public Texture2D abilpic2off;
	public Texture2D abilpic3off;
	public Texture2D abilpic1on;
	public Texture2D abilpic2on;
	public Texture2D abilpic3on;
	public Texture2D abilpic1act;
	public Texture2D abilpic2act;
	public Texture2D abilpic3act;
	
	public Transform j1;
	
	public GameObject palochka;
	public GameObject sph;
	public GameObject rmk;
	
	
	/// <summary>
	/// Saved in PlayerPrefs as an int, so any fraction is dropped on save.
	/// </summary>
	float miles;
	int days;
	int points;
	/// <summary>
	/// Loaded and saved back unchanged here, so the stored sound setting survives each WritePars.
	/// </summary>
	int sndBtn = 0;
	
	private string fileName = "settings.txt";
	
	//уровни улучшений
	int[] grades = new int[6];
	
	//цены улучшений
	int[] prices = new int[6];
	/// <summary>
	/// Base price per ability; the next level costs (level + 1) times this, e.g. going from level 2
	/// of ability 1 costs 3 * 500 = 1500.
	/// </summary>
	int priceabil1 = 500;
	int priceabil2 = 900;
	int priceabil3 = 2500;
	
	/// <summary>
	/// Start replaces these with the loaded grades.
	/// </summary>
	int abil1lvl = 0;
	int abil2lvl = 12;
	int abil3lvl = 2;
	
	/// <summary>
	/// Pixel offset of the outer upgrade buttons from the middle one; it grows 5 per frame up to 3
	/// * x.
	/// </summary>
	public float upgradetimer = 0f;
	/// <summary>
	/// Visibility flag and countdown for blinking the "ramka" object; the flag flips each time the
	/// countdown passes 0.2 seconds.
	/// </summary>
	public bool morg = false;
	public float morgTimer = 0.2f;
	
	private GUIStyle largeFont;
	
	public AudioClip StepSound;
	public AudioClip clip;
	public AudioClip upgrade_clip;
	
	void Awake(){
		// A value of -1 leaves the frame rate at the platform default.
		Application.targetFrameRate = -1;
	}
	
	/// <summary>
	/// Loads each counter, writing 0 under any missing key so the key exists afterwards; miles
	/// comes back as an int widened to float.
	/// </summary>
	void ReadPars()
	{
		if(PlayerPrefs.HasKey("points"))
		{
			points = PlayerPrefs.GetInt("points");
		}
		else
		{
			points = 0;
			PlayerPrefs.SetInt("points", 0);
		}
		
		if(PlayerPrefs.HasKey("days"))
		{
			days = PlayerPrefs.GetInt("days");
		}
		else
		{
			days = 0;
			PlayerPrefs.SetInt("days", 0);			
		}
		if(PlayerPrefs.HasKey("miles"))
		{
			miles = PlayerPrefs.GetInt("miles");
		}
		else
		{
			miles = 0;
			PlayerPrefs.SetInt("miles", 0);			
		}	
		if(PlayerPrefs.HasKey("grade0"))
		{
			grades[0] = PlayerPrefs.GetInt("grade0");
			
		}
		else
		{
			grades[0] =0;
			PlayerPrefs.SetInt("grade0", 0);
		}
		if(PlayerPrefs.HasKey("grade1"))
		{
			grades[1] = PlayerPrefs.GetInt("grade1");
			
		}
		else
		{
			grades[1] =0;
			PlayerPrefs.SetInt("grade1", 0);
		}
		if(PlayerPrefs.HasKey("grade2"))
		{
			grades[2] = PlayerPrefs.GetInt("grade2");
			
		}
		else
		{
			grades[2] =0;
			PlayerPrefs.SetInt("grade2", 0);
		}
		if(PlayerPrefs.HasKey("sound"))
		{
			sndBtn = PlayerPrefs.GetInt("sound");
		}
		else
		{
			sndBtn = 0;
			PlayerPrefs.SetInt("sound", 0);
		}
	}
	
	/// <summary>
	/// Stores every counter under the same keys ReadPars reads.
	/// </summary>
	void WritePars()
	{
		PlayerPrefs.SetInt("points", points);
		PlayerPrefs.SetInt("days", days);
		PlayerPrefs.SetInt("miles", (int)miles);
		PlayerPrefs.SetInt("grade0", grades[0]);
		PlayerPrefs.SetInt("grade1", grades[1]);
		PlayerPrefs.SetInt("grade2", grades[2]);
		PlayerPrefs.SetInt("sound", sndBtn);
	}
	
	void Start (){
		Debug.Log(Application.persistentDataPath);
		
		// Font sizes scale with the shorter screen side against 600 pixels, e.g. a 1280x720 screen
		// gives largeFont 32 * 720 / 600 = 38.
		var minResolution = (double)Screen.width;
		if (Screen.height<minResolution)
			minResolution = Screen.height;
		largeFont = new GUIStyle();
		largeFont.fontSize = (int)(32 * minResolution / 600);
		
		mybuttonskin.label.fontSize = (int)(20 * minResolution / 600);
		mybuttonskin.button.fontSize = (int)(28 * minResolution / 600);	
		skinupgrade.label.fontSize = (int)(16 * minResolution / 600);
		
		//расчет размера для параллакса
		double vsize = Camera.main.orthographicSize * 2;
		// An orthographic camera shows 2 * orthographicSize world units vertically, and the width
		// follows the aspect ratio, so j1 is scaled to the visible area.
		double hsize = vsize * Screen.width / Screen.height;
		
		j1.localScale = new Vector3((float)hsize, (float)vsize, 1);
		
		ReadPars();
		// The levels are copied only after ReadPars has filled grades; purchases then keep both in
		// step.
		abil1lvl = grades[0];
		abil2lvl = grades[1];
		abil3lvl = grades[2];
		// Needs an AudioSource on this object for the looping step sound.
		audio.loop = true;
		audio.clip = StepSound;
		
		
		audio.Play();
	}
	
	/// <summary>
	/// Spawns the sphere effect only when no "shield"-tagged object exists, so repeated purchases
	/// don't stack it. It expects sph to already carry a Death component, whose timer is set to 2
	/// seconds.
	/// </summary>
	void MakeAnimationSphere()
	{
		GameObject col = GameObject.FindGameObjectWithTag("shield");
		
		
		if (col == null)
		{
			GameObject boom = (GameObject)Instantiate(sph);
			Death death = (Death)boom.GetComponent("Death");
			death.timer = 2.0f;
		}		
	}
	/// <summary>
	/// Same pattern for the "pal" tag, but it adds the Death component itself before setting its
	/// timer.
	/// </summary>
	void MakeAnimationBak()
	{
	
		GameObject col = GameObject.FindGameObjectWithTag("pal");
		
		
		if (col == null)
		{
			GameObject boom = (GameObject)Instantiate(palochka);
			boom.AddComponent("Death");
			Death death = (Death)boom.GetComponent("Death");
			death.timer = 2.0f;
		}		
	}
	
	/// <summary>
	/// Same as MakeAnimationBak for the "ramka" tag; BlinkingRamka flashes this object while it
	/// exists.
	/// </summary>
	void MakeAnimationRamka()
	{
		GameObject col = GameObject.FindGameObjectWithTag("ramka");
		
		
		if (col == null)
		{
			GameObject boom = (GameObject)Instantiate(rmk);
			boom.AddComponent("Death");
			Death death = (Death)boom.GetComponent("Death");
			death.timer = 2.0f;
		}		
	}
	
	/// <summary>
	/// Does nothing without a "ramka" object. Otherwise it toggles that object's renderer every 0.2
	/// seconds; morg isn't reset, so a new frame starts from the last state.
	/// </summary>
	void BlinkingRamka() {
		GameObject col = GameObject.FindGameObjectWithTag("ramka");
		if (col == null)
		{
			return;
		}
		morgTimer -= Time.deltaTime;
		if(morgTimer < 0)
		{
			morgTimer = 0.2f;
			morg = !morg;
		}
		SpriteRenderer RendCol = (SpriteRenderer)col.GetComponent("SpriteRenderer");
		RendCol.enabled = morg;
	}

	
	void Update (){
		int w = Screen.width;
		int h = Screen.height;
		// x, a tenth of the shorter screen side, is the layout unit. OnGUI computes it the same
		// way, and both must agree for the upgradetimer == 3 * x test there.
		int x = h / 10; 
		if (w < h)
		{
			x = w / 10;
		}		
		//мигание ramki
		BlinkingRamka();
		
		//движение конпок
		if(upgradetimer+5 < 3*x)
		{
			// On a 1280x720 screen x = 72, so the offset reaches 215 after 43 frames and is
			// clamped to 216 on the 44th.
			upgradetimer = upgradetimer+5;
		}
		else
		{
			upgradetimer = 3*x;
		}
	}
	
	void OnGUI () 
	{
		// Immediate-mode GUI: everything is redrawn on each call, and a button returns true only
		// on the event that clicks it.
		GUI.skin = mybuttonskin;		
		
		int w = Screen.width;
		int h = Screen.height;
		
		int x = h / 10; 
		if (w < h)
		{
			x = w / 10;
		}
		
		int imiles = (int)miles;
						
		GUI.Box(new Rect(0, h / 30, 12 * x / 3, 29 * x / 10), string.Empty);
		GUI.Label(new Rect(w / 16, h/ 12, 7 * x / 3, 1 * x), days.ToString() + " days");
		GUI.Label(new Rect(w / 16, h/ 12 + 13 * x / 20, 19 * x / 3, 1 * x), points.ToString() + " points");
		GUI.Label(new Rect(w / 16, h/ 12 + 26 * x / 20, 7 * x / 3, 1 * x), imiles.ToString() + " miles");		
				
		GUI.skin = mybuttonskin;
		//кнопка выхода		
		if (GUI.Button(new Rect(w / 100, 80 * h / 100, 5 * x, 1 * x), "Back")){
			AudioSource.PlayClipAtPoint(clip, new Vector3(5,1,2));
			Application.LoadLevel("menu");
		}
		//кнопка магазина		
		if (GUI.Button(new Rect(w / 100, 65 * h / 100, 5 * x, 1 * x), "Shop $"))
		{
			AudioSource.PlayClipAtPoint(clip, new Vector3(5,1,2));
			Application.LoadLevel("shop");
		}		
		
		// Each upgrade button takes its art from the shared skin's button style just before it is
		// drawn, so each one gets whatever textures were assigned last.
		GUI.skin = skinupgrade;
		//кнопка улучшения способности 1
		if (points >= (abil1lvl + 1) * priceabil1)
		{
			// Affordable buttons get highlighted textures for hover and press; unaffordable ones
			// use the off texture in all states.
			GUI.skin.button.normal.background = abilpic1on;
			GUI.skin.button.hover.background = abilpic1act;
			GUI.skin.button.active.background = abilpic1act;
		}
		else
		{
			GUI.skin.button.normal.background = abilpic1off;
			GUI.skin.button.hover.background = abilpic1off;
			GUI.skin.button.active.background = abilpic1off;
		}
		
		//кнопка улучшения способности 1
		bool ability1_bt 	= GUI.Button (new Rect( 12 * w / 30 + 3 * x - upgradetimer, 145 * h / 200,  3 * x, 5 * x / 2), string.Empty);
		
		//кнопка улучшения способности 2
		if (points >= (abil2lvl + 1) * priceabil2)
		{
			GUI.skin.button.normal.background = abilpic2on;
			GUI.skin.button.hover.background = abilpic2act;
			GUI.skin.button.active.background = abilpic2act;
		}
		else
		{
			GUI.skin.button.normal.background = abilpic2off;
			GUI.skin.button.hover.background = abilpic2off;
			GUI.skin.button.active.background = abilpic2off;
		}
		// The middle button stays fixed; ability 1 sits left of it and ability 3 right of it by
		// upgradetimer.
		bool ability2_bt 	= GUI.Button (new Rect( 12 * w / 30 + 3 * x, 145 * h / 200,  3 * x, 5 * x / 2), string.Empty);
		
		//кнопка улучшения способности 3
		if (points >= (abil3lvl + 1) * priceabil3)
		{
			GUI.skin.button.normal.background = abilpic3on;
			GUI.skin.button.hover.background = abilpic3act;
			GUI.skin.button.active.background = abilpic3act;
		}
		else
		{
			GUI.skin.button.normal.background = abilpic3off;
			GUI.skin.button.hover.background = abilpic3off;
			GUI.skin.button.active.background = abilpic3off;
		}		
		bool ability3_bt 	= GUI.Button (new Rect( 12 * w / 30 + 3 * x + upgradetimer, 145 * h / 200, 3 * x, 5 * x / 2), string.Empty);
		
		
		//проверка покупки способности 3
		if (points >=  (abil3lvl + 1) * priceabil3 && ability3_bt)
		{
			// Clearing the click flag keeps the next check, which uses the raised price, from also
			// sending the player to the shop.
			ability3_bt = false;
			MakeAnimationRamka();
			AudioSource.PlayClipAtPoint(upgrade_clip, new Vector3(5,1,2));
			// E.g. at level 2 with 8000 points, the price is 3 * 2500 = 7500, leaving 500 points
			// and level 3; the change is saved at once.
			points -= (abil3lvl + 1) * priceabil3;
			abil3lvl++;
			grades[2] = abil3lvl;
			WritePars();
		}
		// Only an unaffordable click reaches the shop.
		if (points < (abil3lvl + 1) * priceabil3 && ability3_bt)
		{
			audio.PlayOneShot(clip);
			Application.LoadLevel("shop");
		}
		
		//проверка покупки способности 2
		if (points >=  (abil2lvl + 1) * priceabil2 && ability2_bt)
		{	
			ability2_bt = false;
			MakeAnimationSphere();
			AudioSource.PlayClipAtPoint(upgrade_clip, new Vector3(5,1,2));
			points -= (abil2lvl + 1) * priceabil2;
			abil2lvl++;
			grades[1] = abil2lvl;
			WritePars();
		}
		if (points < (abil2lvl + 1) * priceabil2 && ability2_bt)
		{
			AudioSource.PlayClipAtPoint(clip, new Vector3(5,1,2));
			Application.LoadLevel("shop");
		}
		
		//проверка покупки способности 1
		if (points >=  (abil1lvl + 1) * priceabil1 && ability1_bt)
		{
			ability1_bt = false;
			MakeAnimationBak();
			AudioSource.PlayClipAtPoint(upgrade_clip, new Vector3(5,1,2));
			points -= (abil1lvl + 1) * priceabil1;
			abil1lvl++;
			grades[0] = abil1lvl;
			WritePars();
		}	
		if (points<  (abil1lvl + 1) * priceabil1 && ability1_bt)
		{
			AudioSource.PlayClipAtPoint(clip, new Vector3(5,1,2));
			Application.LoadLevel("shop");
		}
		
		// Prices and levels show only once the buttons have fully slid out, with the same left,
		// middle and right offsets as the buttons.
		if (upgradetimer == 3 * x)
		{
			// Each label shows the price of the next level, (level + 1) * base price.
			GUI.Label(new Rect( 127 * w / 300 + 3 * x - upgradetimer, 150 * h / 200,  3 * x, 1 * x), ((abil1lvl+1) * priceabil1).ToString() + " points");
			GUI.Label(new Rect( 127 * w / 300 + 3 * x , 150 * h / 200,  3 * x, 1 * x), ((abil2lvl+1) * priceabil2).ToString() + " points");
			GUI.Label(new Rect( 127 * w / 300 + 3 * x + upgradetimer, 150 * h / 200,  3 * x, 1 * x), ((abil3lvl+1) * priceabil3).ToString() + " points");
			
			GUI.Label(new Rect( 148 * w / 300 + 3 * x - upgradetimer, 179 * h / 200,  3 * x, 1 * x), abil1lvl.ToString() + " level");
			GUI.Label(new Rect( 148 * w / 300 + 3 * x , 179 * h / 200,  3 * x, 1 * x), abil2lvl.ToString() + " level");
			GUI.Label(new Rect( 148 * w / 300 + 3 * x + upgradetimer, 179 * h / 200,  3 * x, 1 * x), abil3lvl.ToString() + " level");
		}
		
	}


}
