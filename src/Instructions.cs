using UnityEngine;

public class Instructions : MonoBehaviour {

	public GUIStyle style;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
		// Quits only in desktop standalone players; elsewhere escape does nothing.
		if (Input.GetKeyUp("escape")){
			if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer){
				Application.Quit();
			}
		}
	}
	
}
