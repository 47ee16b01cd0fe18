using UnityEngine;

public class C_Arrow : MonoBehaviour {
    Vector2 mouseScreenPosition;
    Vector2 direction;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        mouseScreenPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        direction = (mouseScreenPosition - (Vector2)transform.position).normalized;
        transform.up = direction;
    }
}
