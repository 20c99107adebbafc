using UnityEngine;

/// <summary>
/// Draws the level-cleared screen while Loading_Manager is not busy: a yellow outlined title and
/// buttons laid out in tenths of the screen. If a later scene exists in the build, Next Level loads
/// it through Loading_Manager; otherwise only Main Menu is offered. More Games logs an event and
/// opens a store page.
/// </summary>
public class MenuCleared : MonoBehaviour {
	
	private GUISkin gS;
	private Texture2D googlePlayImage;
	private int relWidth;
	private int relHeight;

	// Use this for initialization 
	void Start () {
		gS = Resources.Load("TP", typeof(GUISkin)) as GUISkin;
		googlePlayImage = Resources.Load("ButtonGPlay", typeof(Texture2D)) as Texture2D;
	}
	
	void OnGUI () 
	{
        if(Loading_Manager.instance.inProcess)
            return;

        GUI.skin = gS;
		GUI.skin.button.fontSize = (int) (.022f*Screen.width);
		
		relWidth = (int) (Screen.width*.1f);
		relHeight = (int) (Screen.height*.1f);

		string s;

		// With 5 scenes and loadedLevel 3, 3 < 4, so Next Level loads index 4 and the title reads
		// "Cleared Level 3"; at index 4 the else branch runs.
		if(Application.loadedLevel < Application.levelCount-1) {
			
			if(GUI.Button( new Rect(relWidth*4,relHeight*3,relWidth*2,relHeight), "Next Level")){
                Loading_Manager.instance.Load_Level(Application.loadedLevel+1, 1f, "Start next level", true);
			}
			
			if(GUI.Button( new Rect(relWidth*4,relHeight*5,relWidth*2,relHeight), "Main Menu")){
				Application.LoadLevel("MainMenu");
			}
			
			s =  "Cleared Level "+Application.loadedLevel;

		}else {
			
			if(GUI.Button( new Rect(relWidth*4,relHeight*3,relWidth*2,relHeight), "Main Menu")){
				Application.LoadLevel("MainMenu");
			}
			
			s = "Cleared All Levels" ;
		}
		// This edits the loaded skin itself, so the colour persists for any later user of that
		// skin.
		gS.label.normal.textColor = Color.black;
		GUI.Label( new Rect(relWidth*2-2,relHeight*1+2,relWidth*6,relHeight), s);
		GUI.Label( new Rect(relWidth*2-2,relHeight*1-2,relWidth*6,relHeight), s);
		GUI.Label( new Rect(relWidth*2+2,relHeight*1-2,relWidth*6,relHeight), s);
		GUI.Label( new Rect(relWidth*2+2,relHeight*1+2,relWidth*6,relHeight), s);

		gS.label.normal.textColor = Color.yellow;
		GUI.Label( new Rect(relWidth*2,relHeight*1,relWidth*6,relHeight), s);
		
		if(GUI.Button( new Rect(relWidth*4,relHeight*4,relWidth*2,relHeight), "More Games")){
			Utility.instance.LogEvent("Button","MoreGamesClick",string.Empty);
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		}
    }

}
