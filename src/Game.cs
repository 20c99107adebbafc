using UnityEngine;

public class Game : MonoBehaviour {

	public static Game instance;
	public bool playing;

	void Awake () {
		instance = this;
	}

	void Start () {
		playing = true;
	}
}
