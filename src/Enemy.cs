/*
 * Controls one coloured ball on the play field's UI. On start it picks a random colour, sprite and
 * tag, and turns neighbour triggers on or off by its horizontal position. Each frame it runs a
 * timer: when nothing is held below on either side and the player's DontDestroy flag is off, it
 * counts countDestroy seconds down, then destroys itself. Destroying frees the neighbours' contact
 * flags, spawns an explosion, raises the game score and plays a sound. Touching the DeadLine ends
 * the game through C_GamePlayController.Lose.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    public Image image;
    public Sprite image1;
    public Sprite image2;
    public Sprite image3;
    public Sprite image4;
    public Sprite image5;
    public Sprite image6;
    private RectTransform rectTransform;
    public int kindOfBall;
    public AudioClip destroySound;
    private float temp_countDestroy;
    /// <summary>
    /// Seconds a ball may stay unsupported before it pops; temp_countDestroy keeps the starting
    /// value for resets.
    /// </summary>
    public float countDestroy = 0.3f;
    public bool isDestroy = false;
    public float width;
    public int temp;
    public Vector3 vec_temp;
    public GameObject explosion;
    public int temp_CountShot;
    public bool allowScanTrigger = false;
    public bool isTouchGroundLeft;
    public bool isTouchGroundRight;
    public GameObject scan_Trigger;
    public GameObject bottomRight_Trigger;
    public GameObject bottomLeft_Trigger;
    public GameObject besideRight_Trigger;
    public GameObject besideLeft_Trigger;
    public GameObject bottomRight;
    public GameObject bottomLeft;
    public GameObject besideRight;
    public GameObject besideLeft;

    void Start()
    {
        temp_countDestroy = countDestroy;
        image = GetComponent<Image>();
        // The integer overload of Random.Range excludes the upper bound, so kindOfBall is 1 to 6.
        kindOfBall = Random.Range(1,7);
        switch(kindOfBall)
        {
            case 1:
                image.sprite = image1;
                this.gameObject.tag = "White";
                break;
            case 2:
                image.sprite = image2;
                this.gameObject.tag = "Red";
                break;
            case 3:
                image.sprite = image3;
                this.gameObject.tag = "Yellow";
                break;
            case 4:
                image.sprite = image4;
                this.gameObject.tag = "Pink";
                break;
            case 5:
                image.sprite = image5;
                this.gameObject.tag = "Green";
                break;
            case 6:
                image.sprite = image6;
                this.gameObject.tag = "Blue";
                break;
            default:
                image.sprite = image1;
                this.gameObject.tag = "White";
                break;
        }
        rectTransform = GetComponent<RectTransform>();
        width = C_GamePlayController.instance.widthEnemy;
        temp = C_GamePlayController.instance.score_int - 1;
        temp_CountShot = C_Player.instance.temp_CountShot - 5;
        // Triggers on the edge side are switched off near the field's borders. For example, at x =
        // -480 the beside-left trigger is off (≤ -460) but the bottom-left one stays on (> -495).
        if(rectTransform.localPosition.x <= -460)
        {
            besideLeft_Trigger.SetActive(false);
        }
        else
        {
            besideLeft_Trigger.SetActive(true);
        }
        if(rectTransform.localPosition.x >= 460)
        {
            besideRight_Trigger.SetActive(false);
        }
        else
        {
            besideRight_Trigger.SetActive(true);
        }
        if(rectTransform.localPosition.x <= -495)
        {
            bottomLeft_Trigger.SetActive(false);
        }
        else
        {
            bottomLeft_Trigger.SetActive(true);
        }
        if(rectTransform.localPosition.x >= 495)
        {
            bottomRight_Trigger.SetActive(false);
        }
        else
        {
            bottomRight_Trigger.SetActive(true);
        }
    }
    void Update()
    {
        // While DontDestroy is set, scanning stops and all four neighbour references are cleared,
        // so the setters must fill them again afterwards.
        if(C_Player.instance.DontDestroy)
        {
            scan_Trigger.SetActive(false);
            bottomRight = null;
            bottomLeft = null;
            besideRight = null;
            besideLeft = null;
        }
        else
        {
            scan_Trigger.SetActive(true);
        }
        countDestroyObjects();
        if(isDestroy)
        {
            destroy();
        }
    }
    void OnTriggerEnter2D(Collider2D target)
    {
        if(target.tag == "DeadLine")
        {
            C_GamePlayController.instance.Lose();
            Destroy(gameObject);
        }
    }
    public void setBottomLeft(GameObject left)
    {
        bottomLeft = left;
    }
    public void setBottomRight(GameObject right)
    {
        bottomRight = right;
    }
    public void setBesideLeft(GameObject left)
    {
        besideLeft = left;
    }
    public void setBesideRight(GameObject right)
    {
        besideRight = right;
    }
    private void countDestroyObjects()
    {
        // The timer only runs while both bottom slots are empty; any support or DontDestroy resets
        // it, so with 0.3 the ball pops about 0.3 s after losing both supports.
        if(bottomLeft == null && bottomRight == null && !C_Player.instance.DontDestroy)
        {
            countDestroy -= Time.deltaTime;
        }
        else
        {
            countDestroy = temp_countDestroy;
        }
        if (countDestroy <= 0){
            destroy();
        }
    }
    public void destroy()
    {
        // Clears isTouchBall on each remaining neighbour so those slots no longer count this ball
        // as touching them.
        if(bottomLeft != null)
        {
            bottomLeft.GetComponent<C_AvoidBottomLR>().isTouchBall = false;
        }
        if(bottomRight != null)
        {
            bottomRight.GetComponent<C_AvoidBottomLR>().isTouchBall = false;
        }
        if(besideLeft != null)
        {
            besideLeft.GetComponent<C_AvoidBesideLR>().isTouchBall = false;
        }
        if(besideRight != null)
        {
            besideRight.GetComponent<C_AvoidBesideLR>().isTouchBall = false;
        }
        GameObject explode = Instantiate(explosion, transform.position, Quaternion.identity);
        Destroy(explode,2f);
        C_GamePlayController.instance.score_int++;
        C_GamePlayController.instance.updateScoreToScreen();
        // PlayClipAtPoint plays the sound from its own temporary object, so it keeps playing after
        // this ball is destroyed on the next line.
        AudioSource.PlayClipAtPoint(destroySound, transform.position);
        Destroy(gameObject);
    }
    /// <summary>
    /// Parses RRGGBB or RRGGBBAA after stripping a "0x" or "#" prefix. For example, "#FF8000" gives
    /// r 255, g 128, b 0 and a 255. Fewer than six characters makes Substring throw, and non-hex
    /// digits make byte.Parse throw.
    /// </summary>
    public static Color hexToColor(string hex)
     {
         hex = hex.Replace ("0x", "");//in case the string is formatted 0xFFFFFF
         hex = hex.Replace ("#", "");//in case the string is formatted #FFFFFF
         byte a = 255;//assume fully visible unless specified in hex
         byte r = byte.Parse(hex.Substring(0,2), NumberStyles.HexNumber);
         byte g = byte.Parse(hex.Substring(2,2), NumberStyles.HexNumber);
         byte b = byte.Parse(hex.Substring(4,2), NumberStyles.HexNumber);
         //Only use alpha if the string has enough characters
         if(hex.Length == 8){
             a = byte.Parse(hex.Substring(6,2), System.Globalization.NumberStyles.HexNumber);
         }
         return new Color32(r,g,b,a);
     }
}
