using UnityEngine;

public class C_AvoidBesideLR : MonoBehaviour {
    public bool isTouchBall; 
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
    }
}
