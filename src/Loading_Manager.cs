/*
 * Runs scene transitions. Load_Level shows the loading screen and hides the cross-promotion panel,
 * then after a delay loads the scene asynchronously and reveals the button screen. Show_Ad_Now
 * then clears both screens, or shows the black screen and an interstitial when enough loads have
 * been counted and an ad is ready. While either screen is up, inProcess tells other GUI scripts to
 * stop drawing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading_Manager : MonoBehaviour
{
    
	public GameObject Loading_Screen;
	public GameObject Black_Screen;
	public GameObject Button_Screen;

	public Text startLevelButton;

	public int LvlToLoad = 0;

    public bool isGameScene = false;
    
	/// <summary>
	/// Counts scene loads through OnLevelWasLoaded. Starting at -1, the first load brings it to 0
	/// and the next to 1, which meets AdLevels = 1 and allows an ad, after which it resets to 0.
	/// </summary>
	private int TotalPlays = -1;
	private int AdLevels = 1; // Take Care!
	
	static Loading_Manager _instance;
	
	public static Loading_Manager instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType(typeof(Loading_Manager)) as Loading_Manager;

			return _instance;
		}
	}

	public bool inProcess {
		get {
			return Loading_Screen.activeSelf || Button_Screen.activeSelf;
		}
	}

	void Start()
	{
		Loading_Screen.SetActive (false);
	}
	
	void Update()
	{
		// Invoke counts scaled time, so with the game paused at timeScale 0, Load_Now would never
		// fire.
		if(Loading_Screen.activeSelf)
			Time.timeScale = 1;
	}
	
	public void Load_Level(int LevelNumber,float Delay, string s = "Start New Level",bool ShowBlack = false)
	{
        isGameScene = ShowBlack;

		Loading_Screen.SetActive(true);

		LvlToLoad = LevelNumber;

		startLevelButton.text = s;
		
		if(CrossPromoOldGUI.instance != null)
			CrossPromoOldGUI.instance.hide = true;

		Invoke("Load_Now",Delay);
	}
	
	void Load_Now()
	{
		StartCoroutine(Load_Level_Dynamically(LvlToLoad)); // To Load Asynchronously
	}
	
	public AsyncOperation async;
	IEnumerator Load_Level_Dynamically(int LevelToLoad)
	{

		async = Application.LoadLevelAsync(LevelToLoad);
		while (!async.isDone) {
			
			yield return null;
			
		}
		
		Button_Screen.SetActive (true);
		
	}

	void OnLevelWasLoaded()
	{
		TotalPlays++;
	}
	
	public void Show_Ad_Now()
	{

		if(TotalPlays >= AdLevels && Ad.I.IsAdReady()){

			Black_Screen.SetActive (true);
		
			Button_Screen.SetActive (false);
		
			TotalPlays = 0;

			Ad.I.ShowInterstitial();
		
		}else {
		
			Loading_Screen.SetActive (false);
		
			Button_Screen.SetActive (false);
		}
	}
	
}
