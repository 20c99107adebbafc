using UnityEngine;

/// <summary>
/// Base for immediate-mode menus. Start loads the shared skin and textures and makes sure one
/// persistent music object with a Utility exists, and OnGUI recomputes skin font sizes and layout
/// units from the screen size each frame. The button helpers draw a texture, an outlined caption
/// and a GUI.Button over the same rect. The navigation buttons swap menus by destroying this
/// component and adding another to the same GameObject.
/// </summary>
public abstract class Menu : MonoBehaviour {

	public Utility util;
	public GameObject musicP;

	public GUISkin gS;
	public Texture2D googlePlayImage;
	public Texture2D logo;
	public Texture2D button;
	public string playStoreLink;
	
	public float fontSize;
	
	public int relWidth;
	public int relHeight;
	public float buttonWidth;
	public float buttonHeight;
	public float buttonSpacing;

	// Use this for initialization 
	public virtual void Start () {
		gS = Resources.Load("TP", typeof(GUISkin)) as GUISkin;
		googlePlayImage = Resources.Load("ButtonGPlay", typeof(Texture2D)) as Texture2D;
		logo = Resources.Load("Logo", typeof(Texture2D)) as Texture2D;
		button = Resources.Load("Button", typeof(Texture2D)) as Texture2D;

		playStoreLink = "https://play.google.com/store/apps/details?id=com.ZalneTor.BikeTricksHawaiiTrails";

		GameObject m;
		
		// An instantiated prefab gets a "(Clone)" suffix, so this finds a music object spawned
		// earlier and kept by DontDestroyOnLoad, and a new one is created only when none survives.
		m = GameObject.Find("Music(Clone)");
		
		if(m == null)
		{
			musicP = Resources.Load("Music", typeof(GameObject)) as GameObject;
			
			m = Instantiate(musicP ,Vector3.zero,Quaternion.identity) as GameObject;
			
			DontDestroyOnLoad(m);
		}
		
		util = m.GetComponent<Utility>();

		fontSize = 0.03f;

	}
	
	public virtual void OnGUI () 
	{	
		GUI.skin = gS;
		GUI.skin.button.fontSize = (int)(fontSize*Screen.width);
		GUI.skin.label.fontSize = (int)(fontSize*Screen.width);
		
		// On a 1280x720 screen: relWidth 128, relHeight 72, buttonWidth 256, buttonHeight 92.16,
		// buttonSpacing 100.8, and font size (int)(0.03*1280) = 38.
		relWidth = (int) (Screen.width*.1f);
		relHeight = (int) (Screen.height*.1f);
		
		buttonWidth = relWidth*2f;
		buttonHeight = relWidth*.72f;
		buttonSpacing = relHeight*1.4f;
	}
	/// <summary>
	/// Rect is a struct, so these shifts change only this copy. Four labels at one pixel left,
	/// right, up and down form the outline drawn under the caption.
	/// </summary>
	public void DrawOutline(Rect r, string text){
		int width = 1;
		r.x -= width;
		GUI.Label(r, text);
		r.x += width*2;
		GUI.Label(r, text);
		r.x -= width;
		r.y -= width;
		GUI.Label(r, text);
		r.y += width*2;
		GUI.Label(r, text);
	}
	public void MoreGamesButton(Rect r){
		GUI.DrawTexture(r, button);
		
		DrawOutline(r, "More Games");
		
		if(GUI.Button(r, "More Games")){
			Utility.instance.LogEvent("Button","MoreGamesClick",string.Empty);
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		}
	}
	public void PlayStoreButton(Rect r){
		GUI.DrawTexture(r, googlePlayImage);
		if(GUI.Button(r, string.Empty)){
			Application.OpenURL(playStoreLink);
		}
	}
	public void MainMenuButton(Rect r){
		GUI.DrawTexture(r, button);
		
		DrawOutline(r, "Main Menu");
		
		if(GUI.Button(r, "Main Menu")){
			// Destroy takes effect at the end of the frame, so the call below still runs. Only
			// this component is removed, not the GameObject.
			Destroy(this);
			Utility.instance.LoadLevel("MainMenu");
		}
	}
	public void RetryButton(Rect r){
		GUI.DrawTexture(r, button);
		
		DrawOutline(r, "Retry");
		
		if(GUI.Button(r, "Retry")){
			Destroy(this);
            Loading_Manager.instance.Load_Level(Application.loadedLevel, 1f, "Retry", true);
		}
	}
	public void PlayButton(Rect r){
		GUI.DrawTexture(r, button);
		
		DrawOutline(r, "Play");
		
        if(GUI.Button(r, "Play")){
            Destroy(this);
            gameObject.AddComponent<MenuLevelSelection>();
        }
	}
	public void QuitButton(Rect r){
		GUI.DrawTexture(r, button);
		
		DrawOutline(r, "Quit");
		
		if(GUI.Button(r, "Quit")){
			Application.Quit();
		}
	}
	public void BackButton(Rect r){
		GUI.DrawTexture(r, button);
		
		DrawOutline(r, "Back");
		
        if(GUI.Button(r, "Back")){
            Destroy(this);
            gameObject.AddComponent<MenuMain>();
        }
	}

	public void OutlinedText(Rect r, string text){
		DrawOutline(r, text);
		Color old = GUI.skin.label.normal.textColor;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(r, text);
		GUI.skin.label.normal.textColor = old;
	}

}
