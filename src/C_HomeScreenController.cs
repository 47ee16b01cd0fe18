/*
 * Drives the home screen: on start it shows the saved coin total from CoinController, and its
 * public handlers load the GamePlay scene or open the app's store page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class C_HomeScreenController : MonoBehaviour
{
    public const string gameplay = "GamePlay";
    public Text coin_Text;
    public int coin_Int;
    // Start is called before the first frame update
    void Start()
    {
        // StartCoroutine returns at the coroutine's first yield, so the coin read below runs in
        // this same frame rather than after the wait.
        StartCoroutine(Wait());
        // Relies on CoinController.instance having been assigned in that object's Awake before
        // this Start runs.
        coin_Int = CoinController.instance.GetCoinFromDevice();
        coin_Text.text = coin_Int.ToString();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public void playButton()
    {
        SceneManager.LoadScene(gameplay);
    }

    public void leaderBoardIOSButton()
    {
    }
    public void leaderBoardAndroidButton()
    {
    }
    public void shareFBButton()
    {
    }
    public void openMoreAppsURL()
    {
    }
    public void openAppURL()
    {
        Application.OpenURL("market://details?id=" + "com.quarelin.letsup"); 
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.01f);
    }
}
