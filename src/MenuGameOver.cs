using UnityEngine;

/// <summary>
/// Shows the crash screen with an outlined "Crashed" title and Retry, More Games and Main Menu
/// buttons, hidden while Loading_Manager is busy. Retry reloads the current scene through
/// Loading_Manager after a one-second delay. Main Menu calls Application.LoadLevel directly, so
/// Utility's loading flag is not set.
/// </summary>
public class MenuGameOver : MonoBehaviour {

	private GUISkin gS;
	private Texture2D googlePlayImage;
	private Texture2D gameIcon;
	
	private string gameLink;
	
	private int relWidth;
	private int relHeight;
	
	// Use this for initialization 
	void Start () {
		
		gS = Resources.Load("TP", typeof(GUISkin)) as GUISkin;
		googlePlayImage = Resources.Load("ButtonGPlay", typeof(Texture2D)) as Texture2D;
		
		// The int overload of Random.Range excludes its maximum, so r is 1, 2 or 3. That value
		// selects one of the three links and also the Texture2D resource named by the same digit.
		int r = Random.Range(1,4);
		
		switch(r)
		{
		case 1:gameLink = "market://details?id=com.ZalneTor.CrashitSmashit2";
			break;
		case 2:gameLink = "market://details?id=com.ZalneTor.PigParking";
			break;
		case 3:gameLink = "market://details?id=com.ZalneTor.RacingCity2";
			break;
		}
		gameIcon = Resources.Load(r.ToString(), typeof(Texture2D)) as Texture2D;
		
	}
	
	void OnGUI () 
	{
        if(Loading_Manager.instance.inProcess)
            return;

        GUI.skin = gS;
		GUI.skin.button.fontSize = (int) (.022f*Screen.width);
		GUI.skin.label.fontSize = (int) (.05f*Screen.width);
		
		relWidth = (int) (Screen.width*.1f);
		relHeight = (int) (Screen.height*.1f);

		// Four black copies offset two pixels diagonally, then a yellow one on top, give the title
		// an outline.
		gS.label.normal.textColor = Color.black;
		GUI.Label( new Rect(relWidth*3-2,relHeight*1+2,relWidth*4,relHeight), "Crashed");
		GUI.Label( new Rect(relWidth*3-2,relHeight*1-2,relWidth*4,relHeight), "Crashed");
		GUI.Label( new Rect(relWidth*3+2,relHeight*1-2,relWidth*4,relHeight), "Crashed");
		GUI.Label( new Rect(relWidth*3+2,relHeight*1+2,relWidth*4,relHeight), "Crashed");
		gS.label.normal.textColor = Color.yellow;
		GUI.Label( new Rect(relWidth*3,relHeight*1,relWidth*4,relHeight), "Crashed");

        if (GUI.Button( new Rect(relWidth*4,relHeight*3,relWidth*2,relHeight), "Retry")){
            Loading_Manager.instance.Load_Level(Application.loadedLevel, 1f, "Retry", true);
        }

        if(GUI.Button( new Rect(relWidth*4,relHeight*5,relWidth*2,relHeight), "Main Menu")){
            Application.LoadLevel("MainMenu");
        }
		
		
		if(GUI.Button( new Rect(relWidth*4,relHeight*4,relWidth*2,relHeight), "More Games")){
			Utility.instance.LogEvent("Button","MoreGamesClick",string.Empty);
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		}
    }
}
