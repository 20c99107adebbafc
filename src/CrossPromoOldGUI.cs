using UnityEngine;
using System.Collections;
using System;
using System.Xml;
 
/// <summary>
/// Downloads the promo XML for the current platform, picks one game entry at random and draws it as
/// a clickable panel once its thumbnail has arrived.
/// </summary>
public class CrossPromoOldGUI : MonoBehaviour {
 
  public static CrossPromoOldGUI instance;
  public bool hide;
  int id; // ID of this game in the cross-promotion XML
  string promoText;	// description from XML
  string thumbURL;		// icon from XML
  string link;		// Link from XML
  public Texture2D background; // Border Texture
  public GUISkin gS;
  public string crossPromoXMLUrlIOS = "http://promo.example/games/promo.xml"; // iOS XML
  public string crossPromoXMLUrlWeb = "http://promo.example/games/promo.xml"; // Web XML
  public string crossPromoXMLUrlAndroid = "http://promo.example/games/promo.xml"; // Android XML
  bool loaded;
  Texture2D image;	// Xml thumbnail
  string text;		// XML description

  Utility util;
 
	private void Awake () {
    instance = this;
	}

	IEnumerator Start () {
    hide = false;
    
    WWW www;
    // Platform specific check to see which link to grab the XML.

		if (Application.platform == RuntimePlatform.Android)
		 {
		 	www = new WWW(crossPromoXMLUrlAndroid);
		 } 
		 else if(Application.platform == RuntimePlatform.IPhonePlayer) 
		 {
		 	www = new WWW(crossPromoXMLUrlIOS);
		 }
		 else
		 {
		 	www = new WWW(crossPromoXMLUrlWeb);
		 }

 
    // Waits for the download. Check the error before reading the text.
    yield return www;
 
    if(www.error == null) {
      // We have grabbed the XML!
			XmlDocument xmlDoc = new XmlDocument();
			// Malformed XML throws here and ends the coroutine, so nothing is shown.
			xmlDoc.LoadXml(www.text);
			// Process the game nodes and find which one matches with ID
			ProcessGames(xmlDoc.SelectNodes("games/game"));
		} else {
      // Techncial difficulties :( :( :( :(
			Debug.Log("ERROR: "+www.error);
		}
		yield return null;
	}

  // Process the games and check their ID attribute
	void ProcessGames (XmlNodeList nodes) {
    // Pick a random numbers that match with our ID
    double randomID = Math.Floor(UnityEngine.Random.Range(1f, 3.99f));

    // Find the random ID that matches
		foreach (XmlNode node in nodes) {
			// Math.Floor of a float in [1, 3.99) gives 1, 2 or 3, so only ids 1 to 3 can match. A
			// game node without a numeric id attribute throws here.
			if(randomID == Convert.ToInt16(node.Attributes.GetNamedItem("id").Value))
			{
        promoText = node.SelectSingleNode("promoText").InnerText;
 
				thumbURL = node.SelectSingleNode("thumbURL").InnerText;

				link = node.SelectSingleNode("Link").InnerText;

        text = promoText;

        // If several nodes match, the last one sets the text and link, and each match starts its
        // own thumbnail download.
        StartCoroutine("setThumb");
			}
		}
	}
 
  IEnumerator setThumb (){
    WWW www = new WWW (thumbURL);
    yield return www;
    // On a failed download, loaded stays false and the panel is never drawn.
    if(www.error != null)
      yield break;
    image = www.texture;
    loaded = true;
  }
 
  void OnGUI (){
    // Stays out of sight while the loading or button screen is up, or while Utility is loading a
    // level.
    if(Loading_Manager.instance.inProcess)
      return;

    if(Utility.instance == null || Utility.instance.loading)
      return;

    if(loaded && !hide){
      GUI.skin = gS;
      GUI.skin.label.fontSize = (int) (0.0225f*Screen.width);
      // For example, at 1280x720 the panel is at (25.6, 288) and is 256 wide by 384 high. Both
      // sizes come from the screen width.
      Rect r = new Rect(Screen.width*.02f,Screen.height*.4f,Screen.width*.25f,Screen.width*.3f);
		  // The button has no label and covers the whole panel, so the border, text and icon drawn
		  // after it all open the link.
		  if(GUI.Button(r, string.Empty)){
        Utility.instance.LogEvent("Button","XML Click",string.Empty);
        Application.OpenURL(link); // Open link to game
      }
      GUI.DrawTexture(r, background); //  Draw border
      r.x += 0.025f*Screen.width;
      r.y += Screen.width*.02f;
      r.height = Screen.width*.05f;
      r.width = Screen.width*.2f;
      OutlinedText(r, text); // Draw description
      r.y += Screen.width*.05f;
      // The icon is square, at 0.2 of the screen width.
      r.height = r.width;
      GUI.DrawTexture(r, image); // Draw Icon
    }
  }
  public void OutlinedText(Rect r, string text){
    DrawOutline(r, text);
    // Restores the colour because the skin is shared with every other label.
    Color old = GUI.skin.label.normal.textColor;
    GUI.skin.label.normal.textColor = Color.white;
    GUI.Label(r, text);
    GUI.skin.label.normal.textColor = old;
  }
  /// <summary>
  /// Draws the text offset one pixel left, right, up and down in the skin colour. A white copy
  /// drawn on top makes the outline. Rect is a struct, so the caller's rect is not moved.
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
}
