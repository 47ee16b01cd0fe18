/*
 * Watches 2D trigger contacts with objects tagged "Ground": while touching one it stores that
 * object, sets isTouchGround and deactivates trigger plus the optional triggerBeside, and on
 * leaving it clears the reference and reactivates both.
 */
using UnityEngine;

public class C_AvoidSideGround : MonoBehaviour {
    public GameObject trigger;
    public GameObject triggerBeside;
    public GameObject ground;
    public bool isTouchGround; 
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter2D(Collider2D target) {
        if(target.tag == "Ground") {
            ground = target.gameObject;
            isTouchGround = true;
            trigger.SetActive(false);
            // triggerBeside may be left unassigned, so it is null-checked; trigger is not.
            if(triggerBeside != null) {
                triggerBeside.SetActive(false);
            }
        }
    }
    void OnTriggerExit2D(Collider2D target) {
        if (target.tag == "Ground") {
            ground = null;
            isTouchGround = false;
            trigger.SetActive(true);
            if (triggerBeside != null) {
                triggerBeside.SetActive(true);
            }
        }
    }
}
