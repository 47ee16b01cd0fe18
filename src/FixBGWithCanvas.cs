using UnityEngine;
using UnityEngine.UI;

public class FixBGWithCanvas : MonoBehaviour {

	public GameObject BG169;
	public GameObject BG43;
	public float sizeBG;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		sizeBG = (float)Screen.width / Screen.height;
		if (sizeBG < 0.6f && sizeBG >= 0.55f) {
			BG43.SetActive (false);
			BG169.SetActive (true);
		} else {
			BG43.SetActive (true);
			BG169.SetActive (false);
		}
	}
}
