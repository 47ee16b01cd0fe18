/*
 * Rolls the colour kind of the upcoming ball and shows its sprite as a preview. C_Player.NewTurn
 * copies kindOfBall for the shot it is about to load and then calls newTurn to roll the next
 * preview, so the preview stays one shot ahead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class C_NextBall : MonoBehaviour {
    public static C_NextBall instance;

    public Image image;
    public Sprite image1;
    public Sprite image2;
    public Sprite image3;
    public Sprite image4;
    public Sprite image5;
    public Sprite image6;
    public int kindOfBall;

    void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    // Use this for initialization
    void Start () {
        MakeInstance();
        image = GetComponent<Image>();
        newTurn();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void newTurn()
    {
        // The int overload excludes its upper bound, giving 1 to 6; default only guards values
        // outside that range.
        kindOfBall = UnityEngine.Random.Range(1, 7);

        switch (kindOfBall)
        {
            case 1:
                image.sprite = image1;
                break;
            case 2:
                image.sprite = image2;
                break;
            case 3:
                image.sprite = image3;
                break;
            case 4:
                image.sprite = image4;
                break;
            case 5:
                image.sprite = image5;
                break;
            case 6:
                image.sprite = image6;
                break;
            default:
                image.sprite = image1;
                break;
        }
    }
    /// <summary>
    /// Reads two hex digits each for red, green and blue, plus alpha when exactly eight digits
    /// remain, e.g. "#FF8000" gives (255, 128, 0, 255). Fewer than six digits throw from Substring
    /// and non-hex digits throw from Byte.Parse.
    /// </summary>
    public static Color hexToColor(string hex)
    {
        hex = hex.Replace("0x", "");//in case the string is formatted 0xFFFFFF
        hex = hex.Replace("#", "");//in case the string is formatted #FFFFFF
        byte a = 255;//assume fully visible unless specified in hex
        byte r = System.Byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = System.Byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = System.Byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        //Only use alpha if the string has enough characters
        if (hex.Length == 8)
        {
            a = System.Byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        }
        return new Color32(r, g, b, a);
    }
}
