using UnityEngine;

public class C_AvoidBottomLR : MonoBehaviour {
    public bool isTouchBall;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
    }
}
