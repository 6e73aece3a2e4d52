/*
 * Runs a play scene: it waits for a tap to start a run, applies owned power-ups and remote
 * settings, toggles the fire particles and widens the camera during flight, and draws a
 * full-screen fade quad. The static action field is assigned in Start, so other scripts can reach
 * it only after this object has started. The Fading flag links the parts: while false the overlay
 * fades out, and once the result panel sets it, the overlay fades in and, when fully covering,
 * either quits or reloads PlayScene after a death.
 */
using UnityEngine;
using System.Collections;

public class GameProjectorScript : MonoBehaviour
{
	public static GameProjectorScript action;
	public MenuGUIScript menu;
	
	public int max;
	public Color color;
	public bool Fading;
	/// <summary>
	/// Amount alpha changes per FixedUpdate step; it grows every step so fades speed up, and is
	/// reset when a fade completes.
	/// </summary>
	private float currentFadeSpeed=0;
	public float fadeSpeed;
	/// <summary>
	/// Overlay opacity; it starts at 1, fully covering the scene.
	/// </summary>
	private float alpha=1;
	public bool start=false;
	public int countDown;
	public int score;
	/// <summary>
	/// Starting value of countDown, so OnGUI shows the countdown only once it has dropped below its
	/// start.
	/// </summary>
	private int tempCountDown;

	public GUISkin startButton;
	private float[] LimitHorizontal = new float[2];
	
	public Transform FireTransform;
	public Transform RemoveFromStart;
	public Transform Floor;
	
	public bool pause = false;
	public bool exit = false;
	/// <summary>
	/// False until clickAble has waited 1.5 s, and set false again by SetStart.
	/// </summary>
	bool clickable = false;

	/// <summary>
	/// Set the first time the fade-out reaches 0, so that clamp and reset run once.
	/// </summary>
	bool autostart;
	public GUISkin startSkin;
	
	public bool isStart = false;
	/// <summary>
	/// Assigned in SetStart; Update touches it only while start is true, which happens after
	/// SetStart.
	/// </summary>
	Camera camera;
	public Transform PopupTransform;
	public Texture2D[] popupTextures;
	
	
	public bool isResult = false;

	public MapLevel maplevel;
	public float blowDelay;
	public float magnetDelay;
	bool isFirstPlay;
	
	void Start ()
	{
		action = this;
		StartCoroutine(clickAble());
		
		CheckFirstPlay();
		start = false;
		LimitHorizontal [0] = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 0)).x;
		LimitHorizontal [1] = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 0)).x;
		tempCountDown = countDown;
		// With Fading false and alpha at 1, the overlay fades out to reveal the scene.
		Fading = false;
		
		FireTransform.gameObject.SetActive(false);
		foreach(Transform trans in FireTransform)
		{
			if(trans!=null)
			{
				try
				{
					trans.particleSystem.Clear();
				}
				catch{}
			}
		}
				
		StartCoroutine(PlayerData.action.StartLoadData());
		// The result panel persists across loads, so its show flag decides whether this scene
		// opens on the results.
		SetResultGUI(GUIResultScript.action.show);
		isResult = GUIResultScript.action.show;		
		SoundControl.action.PlayLoopSound("Menu Sound");
	}
	
	public IEnumerator StartGame(float delay)
	{
		PlayerData.action.LoadData();
		LoadGameSetting();
		// Runs after LoadGameSetting, so the saved character choice overrides the main_character
		// setting.
		PlayerControllerScript.action.indexCharacter = PlayerPrefs.GetInt("currentIndexCharacter");
		// One parachute is spent and saved as soon as any are owned. A thruster only sets the flag
		// here; one is taken when it revives the player.
		PlayerControllerScript.action.used_para = PlayerData.action.all_parachute>0?true:false;
		if(PlayerControllerScript.action.used_para){
			PlayerData.action.all_parachute--;
			PlayerData.action.SaveData();
		}
		if(PlayerData.action.all_thruster>0){
			PlayerControllerScript.action.used_thruster = true;
		}
		
		// Data, settings and the parachute are handled at once; the run itself begins only after
		// the delay.
		yield return new WaitForSeconds(delay);
		GameAnalytic.action.StartPlayTime();
		start = true;
			Floor.gameObject.SetActive(false);
			
		FireTransform.gameObject.SetActive(true);
		foreach(Transform trans in FireTransform)
		{
			if(trans!=null)
			{
				try
				{
					trans.particleSystem.Play();
				}
				catch{}
			}
		}
			PlayerControllerScript.action.SetJump(35);
			SpawnUFOScript.action.StartSpawnUFO();
			SpawnMeteoriteScript.action.StartSpawnMissin();
			if(PlayerData.action.all_booster>0)
			{
				PlayerControllerScript.action.boost = true;
				PlayerControllerScript.action.StartBooster(PlayerControllerScript.action.distanceBooster);	
			}
		
		SoundControl.action.PlayOnesShot("01 start race Go sound");
		if(PlayerControllerScript.action.boost){
			SoundControl.action.PlayOnesShot("deeppo happy sound when he collect item01");
			PlayerControllerScript.action.BoosterEffect[0].gameObject.SetActive(true);
			PlayerControllerScript.action.BoosterEffect[1].gameObject.SetActive(true);
		}
		SoundControl.action.PlayLoopSound("");		
		
		isStart = true;
		start = true;
		
		// Each started run costs one heart; Update calls SetStart only when regular plus bonus
		// hearts exceed 0.
		Heart.instance.SpendHearth(1);
		print ("Heart spend!");
		
		Debug.Log("Hearth = "+Heart.instance.hearth +" Bonus : "+Heart.instance.bonusHearth);
		GameAnalytic.action.StartGame();
	}
	
	public void SetStart()
	{
		// Blocks further taps so a second tap cannot start another run.
		clickable = false;
		camera =GameObject.FindGameObjectWithTag("MainCamera").transform.GetComponent<Camera>();
		StartCoroutine(StartGame(0.1f));
	}
	
	
	
	
	IEnumerator clickAble()
	{
		clickable = false;
		yield return new WaitForSeconds(1.5f); 
		clickable = true;
	}
	
	// Update is called once per frame
	void Update ()
	{ 
		if(!PlayerControllerScript.action.isResult){
		if(Input.GetMouseButtonDown(0))   
		{
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Only taps below world y -5.5 count, and only with the menu and character selection
			// closed.
			if(mousePos.y < -5.5 && clickable)
			{
				if(mousePos.y < -1 && !MenuGUIScript.action.open && !CharacterSelectionScript.action.show )
				{
					if (Heart.instance.hearth + Heart.instance.bonusHearth > 0)
					{
						// On the first play the game is paused with timeScale 0 and the control
						// menu shown; storing 0 makes this happen once.
						if(PlayerPrefs.GetInt("firstplay",1) ==1 ){
							Time.timeScale = 0;
							menu.showMenuControl = true;
							PlayerPrefs.SetInt("firstplay",0);
						}
						SetStart();
					}
					else
					{
						if(!BatteryScript.action.showPopup){
							SoundControl.action.PlayOnesShot("click");
						}
						PlayerControllerScript.action.FixedCenter();
					}
				}
			}
		}
	
		if(start)
		{
			// Fire shows while rising and is cleared while falling; the activeSelf checks restart
			// the particles only when the direction changes.
			if(PlayerControllerScript.action.moveDirection.y < 0)
			{
				if(FireTransform.gameObject.activeSelf)
				{
					FireTransform.gameObject.SetActive(false);
					foreach(Transform trans in FireTransform)
					{
						if(trans!=null)
						{
							try
							{
								trans.particleSystem.Clear();
							}
							catch{}
						}
					}
				}
			}
			else
			{
				if(!FireTransform.gameObject.activeSelf)
				{
					FireTransform.gameObject.SetActive(true);
					foreach(Transform trans in FireTransform)
					{
						if(trans!=null)
						{
							try
							{
								trans.particleSystem.Play();
							}
							catch{}
						}
					}
				}
			}

			
			
			// The view widens at 7 units per second once the player is above y -5, capped at 11;
			// at 60 frames per second that is about 0.12 per frame.
			if(camera.orthographicSize < 11)
			{
				if(PlayerControllerScript.action.GetCurrentPosition().y>-5)
				{
					camera.orthographicSize += 7 * Time.deltaTime;
					
					if(camera.orthographicSize>=11)
					{
						camera.orthographicSize = 11;
					}
				}
			}
		}
		}
	}
	
	void FixedUpdate()
	{
		
		
		if(!Fading)
			FadeOut();
		else
		FadeIn();
	}
	
	void FadeOut()
	{
		// Alpha drops by the current step, which then grows by deltaTime: with a 0.02 s fixed step
		// the drops are 0, 0.02, 0.04 and so on, passing 0 after 11 steps, about 0.22 s.
		if(alpha > 0)
		{
			alpha -= currentFadeSpeed;
			currentFadeSpeed += Time.deltaTime;
		}
		else
		{
			if(!autostart)
			{
				alpha = 0;
				currentFadeSpeed = 0;
				autostart = true;
			}
		}
	}
	
	void FadeIn()
	{
		if(alpha<1)
		{
			alpha += currentFadeSpeed;
			currentFadeSpeed += Time.deltaTime * fadeSpeed;
		}
		else
		{
			if(exit)
			{
				print ("Quit");
				Time.timeScale = 0;
				Application.Quit();
			}
			else
			{
				alpha = 1;
				currentFadeSpeed = 0;
				// After a death the panel is moved to -1000 so it slides back in once PlayScene
				// reloads; it persists, so it keeps that value.
				if(PlayerControllerScript.action.die)
				{
					GUIResultScript.action.currentY = -1000;
					Application.LoadLevel("PlayScene");
				}
			}
		}
	}
	
	
	void OnGUI()
	{		
		SetUpGUIMatrix.Resolution(480, 800);
		GUI.skin = startSkin;
			if(action.start == false &&  countDown < tempCountDown){
					GUI.Label(new Rect(190,250,200,500),string.Empty + countDown);
			}
		// Lower depth draws on top, so this quad covers the result panel drawn at -100000.
		GUI.depth = -300800;
		color = new Color(color.r,color.g,color.b,alpha);
		DrawQuad(new Rect(0,0,480,800),color);
	}
	
	Texture2D texture;
	
	void DrawQuad(Rect position, Color color) 
	{
		// One 1x1 texture is reused and recoloured each pass, its alpha carrying the fade; setting
		// the box background changes the active skin, here startSkin.
		if (texture == null) texture = new Texture2D (1, 1);
		texture.SetPixel(0,0,color);
		texture.Apply();
		GUI.skin.box.normal.background = texture;
		GUI.Box(position, GUIContent.none);
	}
	
	public void CreatePopup(int index){
		print("Create Popup!!!!!");
		string str = string.Empty;
		// The index also selects popupTextures[index], so that array must keep the same order, 0
		// Booster through 4 Parachute.
		if(index == 0){
			str = "Booster";
		}
		else if(index == 1){
			str = "Thruster";
		}
		else if(index == 2){
			str = "Ice Barrier";
		}
		else if(index == 3){
			str = "Ice Vaccum";
		}
		else if(index == 4){
			str = "Parachute";
		}
		GameAnalytic.action.UseExtra(str);
		Transform currentPopup = Instantiate(PopupTransform,new Vector3(0,-5f,-5),Quaternion.identity) as Transform;
		
		// Parented to the camera at local (0, 8, 10) so the popup moves with the view.
		currentPopup.parent = GameObject.FindGameObjectWithTag("MainCamera").transform;
		currentPopup.localPosition = new Vector3(0,8,10);
		PopupScript popScript = currentPopup.GetComponent<PopupScript>();
		popScript.texture = popupTextures[index];
		
	}
	
	
	public void SetResultGUI(bool val){		
		// Hiding takes effect on the panel at once, while isResult stays true for another 0.5 s.
		if(!val){
			StartCoroutine(isresultDelay());
			GUIResultScript.action.show=false;
		}		
		else{
			GUIResultScript.action.show=true;
		}			
	}
	IEnumerator isresultDelay(){
		yield return new WaitForSeconds(0.5f);
		isResult=false;
	}
	
	public void LoadGameSetting(){
		try {
			// Each value is read with a default, turned to text and parsed as an int; a value that
			// does not parse throws, skipping every assignment after it, and is only logged.
			// SaveData runs either way.
			maplevel.ZoneA = int.Parse (GameSetting.instance.GetSetting("Map_Zone_A", 200).ToString());
			maplevel.ZoneB = int.Parse (GameSetting.instance.GetSetting("Map_Zone_B", 500).ToString());
			maplevel.ZoneC = int.Parse (GameSetting.instance.GetSetting("Map_Zone_C", 800).ToString());
			maplevel.ZoneD = int.Parse (GameSetting.instance.GetSetting("Map_Zone_D", 1200).ToString());
			maplevel.ZoneE = int.Parse (GameSetting.instance.GetSetting("Map_Zone_E", 1600).ToString());
			maplevel.ZoneF = int.Parse (GameSetting.instance.GetSetting("Map_Zone_F", 2000).ToString());
			
			blowDelay = int.Parse(GameSetting.instance.GetSetting("ice_barrier_delay",3).ToString());
			magnetDelay = int.Parse(GameSetting.instance.GetSetting("ice_vacuum_delay",3).ToString());
			
			PlayerControllerScript.action.indexCharacter = int.Parse(GameSetting.instance.GetSetting("main_character",1).ToString());
			
			PlayerControllerScript.action.distanceBooster = int.Parse(GameSetting.instance.GetSetting("booster_distance",100).ToString());

			PlayerControllerScript.action.distanceThruster = int.Parse(GameSetting.instance.GetSetting("thruster_distance",100).ToString());
			
			PlayerControllerScript.action.parachuteCount = int.Parse(GameSetting.instance.GetSetting("parachute_count",5).ToString());
			
			//extra price
			FlappyShopScript.action.items[0].prise = int.Parse (GameSetting.instance.GetSetting("parachute_price",1500).ToString());
			FlappyShopScript.action.items[1].prise = int.Parse (GameSetting.instance.GetSetting("booster_price",2000).ToString());
			FlappyShopScript.action.items[2].prise = int.Parse (GameSetting.instance.GetSetting("thruster_price",3000).ToString());
			
			//character price
			CharacterSelectionScript.action.prices[0] = int.Parse (GameSetting.instance.GetSetting("Player0_Price", 0).ToString());
			CharacterSelectionScript.action.prices[1] = int.Parse (GameSetting.instance.GetSetting("Player1_Price", 10000).ToString());
			CharacterSelectionScript.action.prices[2] = int.Parse (GameSetting.instance.GetSetting("Player2_Price", 10000).ToString());
			
			//character name
			CharacterSelectionScript.action.displayText[0] = GameSetting.instance.GetSetting("Player0_name", "Bobo").ToString();
			CharacterSelectionScript.action.displayText[1] = GameSetting.instance.GetSetting("Player1_name", "Pingu").ToString();
			CharacterSelectionScript.action.displayText[2] = GameSetting.instance.GetSetting("Player2_name", "Owlie").ToString();
		}
		catch (System.Exception e) {
			print ("Cannot load setting "+e);
		}
		
		PlayerData.action.SaveData();
	}
	
	void CheckFirstPlay(){
		// Sound and loop preferences are switched on for a first play; a saved choice is kept.
		PlayerPrefs.SetInt("sound",PlayerPrefs.GetInt("sound",1));
		PlayerPrefs.SetInt("soundLoop",PlayerPrefs.GetInt("soundLoop",1));
	}
}
