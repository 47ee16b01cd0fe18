using UnityEngine;
using UnityEngine.SceneManagement;

public class NextScreen : MonoBehaviour
{
    public string nextScreen = "HomeScreen";
    public float countTime = 2f;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        countTime -= Time.deltaTime;
        if(countTime <= 0)
        {
            SceneManager.LoadScene(nextScreen);
        }
    }
}
