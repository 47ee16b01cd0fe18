/*
 * Drives a round: lays out staggered rows of enemy prefabs inside enemies_group, adds a row above
 * the top one on each startTurn call, and shows the score, pause and lose panels. Rows alternate
 * between 13 whole-cell columns and 12 half-shifted ones, with handHoldBall nudged half a cell to
 * match. currentline both places the next row and raises the DeleteAll cut-off, and isPauseLose is
 * read by C_Player to block firing while a panel is up.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class C_GamePlayController : MonoBehaviour {

    /// <summary>
    /// Assigned in Start, not Awake, so it stays null until this object's Start has run.
    /// </summary>
    public static C_GamePlayController instance;
    public GameObject prefabs_Enemy;
    public C_Player player;
    public Text score;
    public Transform enemies_group;
    public int score_int;
    public int number;
    public float currentline = 1;
    public float widthEnemy = 150;
    public float[] pos;
    public float turn;
    public bool IsLose;
    public GameObject losePanel;
    public Text scoretextpanel;
    public Text hstextpanel;
    public GameObject pausePanel;
    public bool isOneMoreLifeAlready;
    public GameObject continueButton;
    public Button pause;
    public bool isPauseLose;
    public bool Run = true;

    public List<Transform> Line1;
    public RectTransform handHoldBall;
    public bool isStartTurn;
    void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Awake()
    {
        // timeScale survives scene loads, so it is reset here in case the scene was left while
        // paused.
        Application.targetFrameRate = 60;
        Time.timeScale = 1;
        isPauseLose = false;
        currentline = 3;
        losePanel.SetActive(false);
    }
    // Use this for initialization
    void Start () {
        number = 13;
        MakeInstance();
        // With widthEnemy 150 these rows sit at local y ≈ 1530.6, 1402.8 and 1275, one 23/27-cell
        // step apart.
        startTurn_AtStart (46f/27f);
		startTurn_AtStart (23f/27f);
        startTurn_AtStart(0f);
    }
	
	// Update is called once per frame
	void Update () {
        if (player.startNextTurn)
        {
            // C_Player.TurnToTrue raises this flag; it is cleared here on the next frame.
            player.startNextTurn = false;
        }
        avoidPressPauseInPanel();
        if(Input.GetKeyDown(KeyCode.Escape)) {
            myAdController._AdController.exit();
        }
    }
    public void updateScoreToScreen()
    {
        score.text = score_int.ToString();
    }
    public void Lose()
    {
        DeleteAll();
        isPauseLose = true;
        scoretextpanel.text = score_int.ToString();
        // The stored best is read again after the possible write, so the panel shows the new
        // record when one was set.
        if (score_int > HighScoreController.instance.GetHSFromDevice())
        {
            HighScoreController.instance.SetHSToDevice(score_int);
        }
        hstextpanel.text = HighScoreController.instance.GetHSFromDevice().ToString();
        checkFullAdsOrUnityAds();
        losePanel.SetActive(true);
    }
    void checkFullAdsOrUnityAds() {
        myAdController._AdController.ShowAD();
    }

    public void oneMoreLifeToAds(){
        myAdController._AdController.ShowAD();
        // Runs straight after ShowAD returns, restoring time and input and hiding the lose panel
        // and continue button.
        afterAdsFinish();
    }
    public void afterAdsFinish() {
        Time.timeScale = 1;
        isPauseLose = false;
        if (losePanel != null){
            losePanel.SetActive(false);
        }
        if(continueButton != null) {
            continueButton.SetActive(false);
        }
    }
    public void DeleteAll(){
        foreach(Enemy enemy in FindObjectsOfType<Enemy>())
        {
            // Cut-off rises one row step per startTurn: at currentline 3 it is 590, at 5 it is 590
            // + 2*150*23/27 ≈ 845.6. Pieces at or below it are flagged through isDestroy, not
            // destroyed here.
            if(enemy.GetComponent<RectTransform> ().localPosition.y <= 590f + (currentline - 3 ) * widthEnemy * 23f / 27f) {
                enemy.isDestroy = true;
            }
        }
        foreach (CloneBall ball in FindObjectsOfType<CloneBall>())
        {
            if(ball.GetComponent<RectTransform> ().localPosition.y <= 590f + (currentline - 3 ) * widthEnemy * 23f / 27f) {
                ball.isDestroy = true;
            }
        }
    }
	public void startTurn_AtStart(float NewY){
        isStartTurn = true;
        for (int i = 0; i < number; i++)
        {
			// Row y is (NewY + 8.5) cells; X runs from -6 to 6 when turn is 0 and from -5.5 to 5.5
			// when turn is 0.5.
			float newY = NewY + 8.5f;
            float X = i - 6 + turn;
            SpawnEnemy(new Vector2(X*widthEnemy,newY*widthEnemy));

        }
        // Flips parity for the next row so whole-cell and half-shifted rows alternate.
        if (turn == 0)
        {
            turn = 0.5f;
            number = 12;
            handHoldBall.localPosition = new Vector3(handHoldBall.localPosition.x + widthEnemy / 2f, handHoldBall.localPosition.y, handHoldBall.localPosition.z);
        }
        else
        {
            turn = 0;
            number = 13;
            handHoldBall.localPosition = new Vector3(handHoldBall.localPosition.x - widthEnemy / 2f, handHoldBall.localPosition.y, handHoldBall.localPosition.z);
        }

        isStartTurn = false;
    }
    public void startTurn(){
        
        // currentline 3 gives NewY = 69/27, exactly one 23/27 step above the top row laid out in
        // Start, and the increment below moves each later row one step higher.
        float NewY = currentline * 23f / 27f;
        isStartTurn = true;
		for (int i = 0; i < number; i++)
		{
			float newY = NewY + 8.5f;
			float X = i - 6 + turn;
			SpawnEnemy(new Vector2(X*widthEnemy,newY*widthEnemy));
		}
        if (turn == 0)
        {
            turn = 0.5f;
            number = 12;
            handHoldBall.localPosition = new Vector3(handHoldBall.localPosition.x + widthEnemy/2f, handHoldBall.localPosition.y, handHoldBall.localPosition.z);
        }
        else
        {
            turn = 0;
            number = 13;
            handHoldBall.localPosition = new Vector3(handHoldBall.localPosition.x - widthEnemy/2f, handHoldBall.localPosition.y, handHoldBall.localPosition.z);
        }
        currentline += 1;
        isStartTurn = false;
    }

    public void SpawnEnemy(Vector2 pos){
		GameObject enemy = Instantiate (prefabs_Enemy);
		enemy.transform.SetParent(enemies_group);
		enemy.transform.localPosition = pos;
		enemy.transform.localRotation = Quaternion.identity;
		float sizeEnemy = 1.16f;
		enemy.transform.localScale = new Vector3 (sizeEnemy,sizeEnemy,sizeEnemy);     
    }

    //Buttons
    public void restartButton() {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void pauseButton(){
        // Freezes physics and scaled-time waits; resumeButton, restartButton and homeButton set it
        // back to 1.
        Time.timeScale = 0;
        isPauseLose = true;
        pausePanel.SetActive(true);
        myAdController._AdController.ShowAD();
    }
    public void resumeButton() {
        isPauseLose = false;
        pausePanel.SetActive(false);     
        Time.timeScale = 1;
        
    }
    public void homeButton() {
        Time.timeScale = 1;
        SceneManager.LoadScene("HomeScreen");
    }

    public void shareButton(){
    }
    public void rateButton(){
        Application.OpenURL("market://details?id=com.quarelin.letsup");
    }
    void avoidPressPauseInPanel() {
        // Called every frame from Update so the pause button cannot be pressed while either panel
        // is showing.
        if (pausePanel.activeInHierarchy || losePanel.activeInHierarchy) {
            pause.interactable = false;
        }
        else {
            pause.interactable = true;
        }
    }
}
