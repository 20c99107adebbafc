using UnityEngine;

/// <summary>
/// Shows a grid of ten level buttons, each enabled only if the saved "level" progress reaches it.
/// Below the grid are More Games and a Back button that swaps this component for MenuMain.
/// </summary>
public class MenuLevelSelection : MonoBehaviour {
	
	private GUISkin gS;
	private Texture2D googlePlayImage;
	private int relWidth;
	private int relHeight;

	// Use this for initialization 
	void Start () {
		gS = Resources.Load("TP", typeof(GUISkin)) as GUISkin;
		googlePlayImage = Resources.Load("ButtonGPlay", typeof(Texture2D)) as Texture2D;
    }
	
	// Update is called once per frame
	void Update () {
	}

	void OnGUI () 
	{
		GUI.skin = gS;
		GUI.skin.button.fontSize = (int) (.022f*Screen.width);
		
		relWidth = (int) (Screen.width*.1f);
		relHeight = (int) (Screen.height*.1f);
		
		int x = relWidth*3;
		int y = relHeight*3;
		
		// GetInt returns 0 when the key is missing, so a fresh install unlocks only level 1.
		int g = PlayerPrefs.GetInt("level");
		for(int i = 1; i <= 10; i++){
			
			string s = " "+i;
			
			if(i == 1 || g >= i)
			{
				GUI.enabled = true;
			}
			else 
			{
				GUI.enabled = false;
			}
			
			if(GUI.Button( new Rect(x,y,relWidth,relHeight), s)){
				Utility.instance.LoadLevel("Level "+i);
			}
			
			x += relWidth;	
			
			// Four buttons per row: x runs 3, 4, 5, 6 relWidth and then wraps, so levels 1-4, 5-8
			// and 9-10 sit on rows 3, 4 and 5.
			if(x >= relWidth*7){
				x = relWidth*3;
				y += relHeight;
			}
		}
		
		GUI.enabled = true;
		if(GUI.Button( new Rect(relWidth*3,relHeight*7,relWidth*2,relHeight), "More Games")){
			Utility.instance.LogEvent("Button","MoreGamesClick",string.Empty);
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		}

		if(GUI.Button( new Rect(relWidth*5,relHeight*7,relWidth*2,relHeight), "Back")){
			Destroy(this);
			gameObject.AddComponent<MenuMain>();	
		}
    }

}
