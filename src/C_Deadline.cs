/*
 * Ends the round by calling Lose on the gameplay controller singleton when a collider tagged with
 * any of six colour tags enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class C_Deadline : MonoBehaviour
{
   // Use this for initialization
   void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	private void OnTriggerEnter2D(Collider2D target)
	{
		if (target.tag == "White"
            || target.tag == "Red"
            || target.tag == "Yellow"
            || target.tag == "Pink"
            || target.tag == "Blue"
            || target.tag == "Green")
		{
			C_GamePlayController.instance.Lose();
		}
	}

}
