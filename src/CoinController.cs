/*
 * Keeps the player's coin balance in PlayerPrefs under COIN, behind a scene-persistent singleton.
 * Every method reads and writes PlayerPrefs directly, and _coin is only a per-frame mirror for
 * display or inspection.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinController : MonoBehaviour
{
    public static CoinController instance;
    public const string COIN = "COIN";
    public int _coin;
    void Awake()
    {
        _coin = PlayerPrefs.GetInt(COIN);
        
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

    public int GetCoinFromDevice ()
    {
        return PlayerPrefs.GetInt (COIN);
    }

    public void SetCoinToDevice (int coin)
    {
        PlayerPrefs.SetInt (COIN, coin);
    }

    public void AddCoinToDevice (int addon)
    {
        PlayerPrefs.SetInt (COIN, PlayerPrefs.GetInt(COIN) + addon);
    }

    /// <summary>
    /// Charges 200 coins only when the character is still locked and the balance covers it. For
    /// example, 250 becomes 50 and returns true, 150 stays 150 and returns false, and an unlocked
    /// character returns false without charging.
    /// </summary>
    public bool BuyCR(bool IsUnLook)
    {
        if(IsUnLook == false)
        {
            if(PlayerPrefs.GetInt(COIN) >= 200)
            {
                PlayerPrefs.SetInt (COIN, PlayerPrefs.GetInt(COIN) - 200);
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }        
    }
    public void AddCoinWatchVideo ()
    {
        // Each call adds a fixed 40 coins to the stored balance.
        PlayerPrefs.SetInt (COIN, PlayerPrefs.GetInt(COIN) + 40);
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        _coin = PlayerPrefs.GetInt(COIN);
    }
}
