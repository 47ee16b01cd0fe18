/*
 * Persists the best score under the HS key through a scene-persistent singleton. It seeds 0 on
 * first run and mirrors the stored value into _hs each frame.
 */
using UnityEngine;

public class HighScoreController : MonoBehaviour
{
    public static HighScoreController instance;
    public const string HS = "HS";
    public int _hs;
    void Awake()
    {
        // Runs before the duplicate check, but it writes only when the key is missing, so an extra
        // copy changes nothing.
        if(!PlayerPrefs.HasKey(HS))
        {
            SetHSToDevice(0);
            Debug.Log("SetHSToDevice (0)");
        }
        
        DontDestroyOnLoad (this);

        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy (gameObject);    
        }
        MakeInstance();
    }

    void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public int GetHSFromDevice ()
    {

        return PlayerPrefs.GetInt (HS);
    }

    public void SetHSToDevice (int score)
    {
        PlayerPrefs.SetInt (HS, score);
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        _hs = PlayerPrefs.GetInt(HS);
    }
}
