using UnityEngine;

/// <summary>
/// Draws the main menu with a logo and Play, More Games and Quit buttons; Play replaces this
/// component with MenuLevelSelection on the same GameObject.
/// </summary>
public class MenuMain : MonoBehaviour {
	
	private GUISkin gS;
	private Texture2D googlePlayImage;
	private Texture2D logo;
	private int relWidth;
	private int relHeight;

	// Use this for initialization 
	void Start () {
		gS = Resources.Load("TP", typeof(GUISkin)) as GUISkin;
		googlePlayImage = Resources.Load("ButtonGPlay", typeof(Texture2D)) as Texture2D;
		logo = Resources.Load("Logo", typeof(Texture2D)) as Texture2D;

		// Creates the cross-promotion object through Utility unless one already exists, so
		// returning to this menu does not spawn duplicates.
		Utility.instance.Init();
	}
	
	void OnGUI () 
	{
		GUI.skin = gS;
		GUI.skin.button.fontSize = (int) (.022f*Screen.width);
		GUI.skin.label.fontSize = (int) (.06f*Screen.width);
		
		relWidth = (int) (Screen.width*.1f);
		relHeight = (int) (Screen.height*.1f);

        // The logo's height uses relWidth, giving it a 6:1 aspect ratio regardless of screen
        // shape.
        GUI.DrawTexture(new Rect(relWidth*2, relHeight*1.5f,relWidth*6,relWidth),logo);

		if(GUI.Button( new Rect(relWidth*3,relHeight*4,relWidth*2,relHeight), "Play")){
			Destroy(this);
			gameObject.AddComponent<MenuLevelSelection>();
		}

		if(GUI.Button( new Rect(relWidth*3,relHeight*5,relWidth*2,relHeight), "More Games")){
			Utility.instance.LogEvent("Button","MoreGamesClick",string.Empty);
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		}
		
		if(GUI.Button( new Rect(relWidth*3,relHeight*6,relWidth*2,relHeight), "Quit")){
			Application.Quit();
		}
    }

}
