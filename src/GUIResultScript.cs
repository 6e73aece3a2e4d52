/*
 * Draws the end-of-run result panel with Unity's immediate-mode GUI: a score plate, shop, play,
 * fbBtn and home buttons, and number labels for height, score, best distance and gold. One
 * persistent instance is created on demand from a resource prefab. Every element is shifted down
 * by currentY, which Update brings back to 0 while the player is in the result state, so the panel
 * slides into place. The play and home buttons save gold and set GameProjectorScript's Fading
 * flag, which hands control to its fade and scene reload.
 */
using UnityEngine;

public class GUIResultScript : MonoWithGUIButtonScale
{
	public DRABETROFont font;
	public GUISkin blankSkin;
	public bool show=false;
	
	static GUIResultScript sharedInstance=null;
	public Texture2D scorePlate;
	public Texture2D flappyBtn;
	public Texture2D playBtn;
	public Texture2D fbBtn;
	public Texture2D homeBtn;
	public Texture2D meterSymboleTexture;
	public Texture2D snowflakeTexture;
	
	public Rect scRect;
	public Rect flRect;
	public Rect plRect;
	public Rect fbRect;  
	public Rect hoRect;

	public Rect meterRect;
	public Rect gold;
	public Rect allTimeRect;
	public Rect allGold;

	public int currentScore;
	public int currentHigh;
	public int currentMaxDistance;
	public int currentGold;	

	public float currentY=0;
	   
	public bool isResult=false;
	
		
	/// <summary>
	/// Creates the instance from the Resources prefab on first access and caches it, so every later
	/// call reaches the same panel.
	/// </summary>
	public static GUIResultScript action{
		get{
			if(sharedInstance==null){
				GameObject g = (GameObject)Instantiate(Resources.Load("SoundControl/GUIResult"),Vector3.zero,Quaternion.identity);
				sharedInstance = g.GetComponent<GUIResultScript>();
				g.name = "GUIResultScript";
			}
			return sharedInstance;
		}
	}

	void Start () {
		DontDestroyOnLoad(gameObject);
		font = GameObject.Find("DRABETROFont").GetComponent<DRABETROFont>();
	}
	
	void OnLevelWasLoaded(int levelNo){
		// The panel outlives scene loads, so the font reference is taken again from the newly
		// loaded PlayScene.
		if(Application.loadedLevelName.Equals("PlayScene")){
			font = GameObject.Find("DRABETROFont").GetComponent<DRABETROFont>();
		}
	}

	void Update () {
		// GameProjectorScript sets currentY to -1000 before reloading the scene; raised 100 per
		// frame and clamped at 0, the panel settles in 10 frames.
		if(PlayerControllerScript.action.isResult ){
			currentY+=100;
			if(currentY>0){
				currentY=0;
			}
		}
	}
	
	
	
	void DrawQuad(Rect position, Color color) 
	{
		Texture2D texture = new Texture2D (1, 1);
		texture.SetPixel(0,0,color);
		texture.Apply();
		GUI.skin.box.normal.background = texture;
		GUI.Box(position, GUIContent.none);
	}
	void Show(){
		
		easingIndex = 0;
		GUI.skin = blankSkin;
		GUI.DrawTexture(new Rect(scRect.x, scRect.y+currentY, scRect.width, scRect.height), scorePlate);

		// Gold is saved before the shop opens and player data is reloaded right after show()
		// returns.
		if(GUI.Button(new Rect(flRect.x, flRect.y+currentY, flRect.width, flRect.height), flappyBtn))
		{
			PlayerData.action.gold = currentGold;
			PlayerData.action.SaveData();
			FlappyShopScript.action.show();
			PlayerData.action.LoadData();
			SoundControl.action.PlayOnesShot("click");
		}
		CacheRect(new Rect(plRect.x, plRect.y+currentY, plRect.width, plRect.height));
		if(GUI.Button(GetScalableRect(), playBtn))
		{
			DoScalingEffect();
			
			// Both branches save gold, hide the panel and start the fade; they differ only in
			// isResult, which is true when a regular or bonus heart remains.
			if (Heart.instance.hearth + Heart.instance.bonusHearth > 0)
			{
				PlayerData.action.gold = currentGold;
				PlayerData.action.SaveData();
				SoundControl.action.PlayOnesShot("click");
				show = false;
				isResult = true;
				GameProjectorScript.action.Fading = true;
			}
			else
			{
				PlayerData.action.gold = currentGold;
				PlayerData.action.SaveData();	
				SoundControl.action.PlayOnesShot("click");
				isResult=false;
				show = false;
				GameProjectorScript.action.Fading = true;
			}
		}

		CacheRect(new Rect(fbRect.x, fbRect.y+currentY, fbRect.width, fbRect.height));
		if(GUI.Button(GetScalableRect(), fbBtn))
		{
			DoScalingEffect();
			Application.OpenURL("https://page.example/game");
			PlayerData.action.gold = currentGold;
			PlayerData.action.SaveData();
			SoundControl.action.PlayOnesShot("click");
		}
		
		CacheRect(new Rect(hoRect.x, hoRect.y+currentY, hoRect.width, hoRect.height));
		if(GUI.Button(GetScalableRect(), homeBtn))
		{
			DoScalingEffect();
			PlayerData.action.gold = currentGold;
			PlayerData.action.SaveData();
			SoundControl.action.PlayOnesShot("click");
			isResult=false;
			show = false;
			GameProjectorScript.action.Fading = true;
		}

		// Label Height
		font.DrawNumber(currentHigh, new Vector2(240-(currentHigh.ToString().Length * meterRect.width /2),meterRect.y+currentY), new Vector2(meterRect.width, meterRect.height));
		// Digits are centred on x = 240, half of the 480-wide space: for currentHigh = 1234 the
		// number starts at 240 - 2 * meterRect.width and the meter symbol at 240 + 4 * 21 + 2.5 =
		// 326.5.
		GUI.DrawTexture(new Rect(240+(currentHigh.ToString().Length*21)+2.5f,meterRect.y+currentY, 50,50), meterSymboleTexture);
		
		
		// Label Gold
		font.DrawNumber(currentScore, new Vector2(240-(currentScore.ToString().Length * gold.width /2),gold.y+currentY), new Vector2(gold.width, gold.height));

		GUI.DrawTexture(new Rect(240+(currentScore.ToString().Length*14)-2.46f,gold.y+currentY-5, 35,35), snowflakeTexture);
		
		// Label Total Height		
		font.DrawNumber(currentMaxDistance, new Vector2(allTimeRect.x,allTimeRect.y+currentY), new Vector2(allTimeRect.width, allTimeRect.height));		

		// Best distance and total gold start at their rect's left edge rather than centred; the
		// snowflake follows at 41 units per digit.
		font.DrawNumber(currentGold, new Vector2(allGold.x,allGold.y+currentY), new Vector2(allGold.width, allGold.height));
		GUI.DrawTexture(new Rect(allGold.x+(currentGold.ToString().Length*41)-2.61f,allGold.y+currentY, 45, 45),snowflakeTexture);
	}

	void OnGUI () {
		// Lower GUI.depth draws on top, so the fade quad at -300800 covers this panel at -100000.
		SetUpGUIMatrix.Resolution(480, 800);
		GUI.depth = -100000;
		Show();
	}
}
