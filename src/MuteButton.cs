using UnityEngine;

/// <summary>
/// Adds global controls, all paused while Loading_Manager is busy. Escape quits from scene 0 or
/// returns to it from any other scene, a 40-pixel toggle at the top-left mutes all audio, and a
/// More Games button appears in level scenes.
/// </summary>
public class MuteButton : MonoBehaviour {
	
	bool muted = false;
	private GUISkin gS;
	private Texture2D googlePlayImage;
	private int relWidth;
	private int relHeight;
	
	public Texture2D ButtonMute;
	public Texture2D ButtonUnmute;
	
	private Texture2D tex;
		
	void Start () {
		gS = Resources.Load("TP", typeof(GUISkin)) as GUISkin;
		tex = ButtonMute;
		googlePlayImage = Resources.Load("ButtonGPlay", typeof(Texture2D)) as Texture2D;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	void Update () {
        if(Loading_Manager.instance.inProcess)
            return;

        if (Input.GetKeyDown(KeyCode.Escape)) {
            if(Application.loadedLevel == 0) { 
                Application.Quit();
			}else {
                Application.LoadLevel(0);
			}
		}
	}
	
	void OnGUI(){ 
        if(Loading_Manager.instance.inProcess)
            return;

        GUI.skin.button.fontSize = (int) (.022f*Screen.width);

		relWidth = (int) (Screen.width*.1f);
		relHeight = (int) (Screen.height*.1f);

		GUI.DrawTexture(new Rect(0,0,40,40),tex);
		// Zero alpha makes the button invisible over the icon drawn just above. Colour is restored
		// to opaque afterwards so later GUI draws normally.
		GUI.color = new Color(1,1,1,0);
        
		if(GUI.Button(new Rect(0,0,40,40),string.Empty)){
			muted = !muted;
			if(muted){
				AudioListener.volume = 0;
				tex = ButtonUnmute;
			}else {
				AudioListener.volume = 1;
				tex = ButtonMute;
			}
		}
		GUI.color = new Color(1,1,1,1);
		
		GUI.skin = gS;

		// More Games shows only outside scene 0, when time is not paused, and when there is no
		// Game or it is in play.
		if(Application.loadedLevel != 0 && Time.timeScale == 1){
			if(Game.instance == null || Game.instance.playing){
				if(GUI.Button( new Rect(relWidth*8,relHeight*0,relWidth*2,relHeight), "More Games")){
					Utility.instance.LogEvent("Button","MoreGamesClick",string.Empty);
					Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
				}
			}
		}
    }
	
}
