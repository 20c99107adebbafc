using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one persistent service object. It tracks a loading flag, set by LoadLevel and cleared in
/// OnLevelWasLoaded, during which OnGUI covers the screen with loadingTexture and disables GUI. It
/// also forwards screen views and events to the analytics component, spawns the cross-promotion
/// prefab, and keeps an inactive persistent copy of a selected object.
/// </summary>
public class Utility : MonoBehaviour {
	
	private static Utility _instance;

	public Texture2D loadingTexture;
	public bool loading;
	public bool amazon;
	private float t;
	private float t2;
	
	public bool loadStore;
	public bool showAdAfterNextLoad;
	
	public GameObject selectedObject;
	public AudioSource music;
	
	public List<string> levelEditorObjects;
	public string levelEditorName;

    public GoogleAnalyticsV3 googleAnalytics;
	
	/// <summary>
	/// Looks up an existing Utility, otherwise instantiates the Music prefab and takes its Utility;
	/// either way the object is kept across scene loads.
	/// </summary>
	public static Utility instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(Utility)) as Utility;
				
				if(_instance == null)
				{
					GameObject g = Instantiate(Resources.Load("Music", typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					
					_instance = g.GetComponent<Utility>();
				}
				
				DontDestroyOnLoad(_instance.gameObject);
			}
			
			return _instance;
		}
	}
	
	void Awake () {
		
		// Each new Utility overwrites the static reference, so the most recently awakened one is
		// returned.
		_instance = this;

	}
	
	public void Init(){
		if(CrossPromoOldGUI.instance == null)
			CrossPromo();
	}
	
	void Start () {

        googleAnalytics.StartSession();
    }

    void Update () {
	}
	
	public void ToggleMusic(bool b){
		music.volume = b?.4f:0;
	}
	
	public void LoadLevel(int i){
		loading = true;
		Application.LoadLevel(i);
	}
	
	public void LoadLevel(string s){
		loading = true;
		Application.LoadLevel(s);
	}
	
	public void CrossPromo(){
		Instantiate(Resources.Load("CrossPromo", typeof(GameObject)));
	}

	void OnLevelWasLoaded(int i){

        loading = false;

        if(Application.loadedLevel == 0) {
            googleAnalytics.LogScreen(Application.loadedLevelName);
        } else {
            googleAnalytics.LogScreen(Application.loadedLevelName);
        }
	}
    public void LogEvent(string eventCategory, string eventAction, string eventLabel){
        googleAnalytics.LogEvent(eventCategory, eventAction, eventLabel, 0);
    }
	
    void OnApplicationFocus(bool pauseStatus) {
    }
	void OnGUI() {
		if(loading){
			GUI.depth = -1;
			GUI.enabled = false;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),loadingTexture);
			GUI.depth = 0;
		}else {
			GUI.enabled = true;
		}
	}
	
	public void SetSelection(GameObject g){
		// Only one stored copy exists at a time: the previous one is destroyed, and the new copy
		// survives loads but stays inactive.
		if(selectedObject != null){
			Destroy(selectedObject);
		}
		
		GameObject s = Instantiate(g) as GameObject;
		
		DontDestroyOnLoad(s);
		
		s.SetActive(false);
		
		selectedObject = s;
		
	}
}
