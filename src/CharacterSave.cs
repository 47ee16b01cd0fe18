/*
 * Stores which character is selected and which of twelve characters are unlocked, as PlayerPrefs
 * integers. Awake seeds missing keys on first run: the selection key gets 1, slot 1 is unlocked
 * and slots 2 to 12 are locked. Other code reads and writes through GetCR/SetCR and
 * GetCR_Lock/SetCR_Lock. Each frame, Update copies the saved values into ChooseID and IsUnlockCR,
 * so those fields trail a write by at most one frame.
 */
using UnityEngine;

public class CharacterSave : MonoBehaviour
{
    public static CharacterSave instance;
    /// <summary>
    /// CR holds the selected character id; CR1 to CR12 hold 1 when that character is unlocked and 0
    /// when locked.
    /// </summary>
    public const string CR = "CR";
    public const string CR1 = "CR1";
    public const string CR2 = "CR2";
    public const string CR3 = "CR3";
    public const string CR4 = "CR4";
    public const string CR5 = "CR5";
    public const string CR6 = "CR6";
    public const string CR7 = "CR7";
    public const string CR8 = "CR8";
    public const string CR9 = "CR9";
    public const string CR10 = "CR10";
    public const string CR11 = "CR11";
    public const string CR12 = "CR12";
    public int ChooseID;
    /// <summary>
    /// Index i describes character i+1, so IsUnlockCR[0] mirrors CR1 and IsUnlockCR[11] mirrors
    /// CR12.
    /// </summary>
    public bool[] IsUnlockCR = new bool[12];

    void Awake ()
    {
        DontDestroyOnLoad (this);
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy (gameObject);    
        }
        MakeInstance();
        // Each key is only written when absent, so later launches keep the player's saved
        // selection and unlocks.
        if(!PlayerPrefs.HasKey(CR))
        {
            SetCR(1);
            Debug.Log("SetCR (1)");
        }

        if(!PlayerPrefs.HasKey(CR1))
        {
            // Slot 1 starts unlocked, matching the default selection of 1 set just above.
            PlayerPrefs.SetInt(CR1,1);
            Debug.Log("CR1, 0");
        }
        if(!PlayerPrefs.HasKey(CR2))
        {
            PlayerPrefs.SetInt(CR2,0);
            Debug.Log("CR2, 0");
        }if(!PlayerPrefs.HasKey(CR3))
        {
            PlayerPrefs.SetInt(CR3,0);
            Debug.Log("CR3, 0");
        }if(!PlayerPrefs.HasKey(CR4))
        {
            PlayerPrefs.SetInt(CR4,0);
            Debug.Log("CR4, 0");
        }if(!PlayerPrefs.HasKey(CR5))
        {
            PlayerPrefs.SetInt(CR5,0);
            Debug.Log("CR5, 0");
        }if(!PlayerPrefs.HasKey(CR6))
        {
            PlayerPrefs.SetInt(CR6,0);
            Debug.Log("CR6, 0");
        }if(!PlayerPrefs.HasKey(CR7))
        {
            PlayerPrefs.SetInt(CR7,0);
            Debug.Log("CR7, 0");
        }if(!PlayerPrefs.HasKey(CR8))
        {
            PlayerPrefs.SetInt(CR8,0);
            Debug.Log("CR8, 0");
        }if(!PlayerPrefs.HasKey(CR9))
        {
            PlayerPrefs.SetInt(CR9,0);
            Debug.Log("CR9, 0");
        }if(!PlayerPrefs.HasKey(CR10))
        {
            PlayerPrefs.SetInt(CR10,0);
            Debug.Log("CR10, 0");
        }if(!PlayerPrefs.HasKey(CR11))
        {
            PlayerPrefs.SetInt(CR11,0);
            Debug.Log("CR11, 0");
        }if(!PlayerPrefs.HasKey(CR12))
        {
            PlayerPrefs.SetInt(CR12,0);
            Debug.Log("CR12, 0");
        }
    }

    void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    public int GetCR ()
    {
        return PlayerPrefs.GetInt (CR);
    }

    public void SetCR (int id)
    {
        PlayerPrefs.SetInt (CR, id);
    }
    /// <summary>
    /// Builds the key by concatenation, so id 3 reads "CR3"; an id outside 1 to 12 names a key
    /// never seeded, and PlayerPrefs.GetInt then returns 0.
    /// </summary>
    public int GetCR_Lock (int id)
    {
        return PlayerPrefs.GetInt (CR+ id);
    }

    /// <summary>
    /// Only sets a slot to 1, never back to 0; any id outside 1 to 12 falls to the default case and
    /// unlocks slot 1.
    /// </summary>
    public void SetCR_Lock (int id_unlock)
    {
        switch(id_unlock)
        {
            case 1:
                    PlayerPrefs.SetInt (CR1, 1);
                    break;
                case 2:
                    PlayerPrefs.SetInt (CR2, 1);
                    break;
                case 3:
                    PlayerPrefs.SetInt (CR3, 1);
                    break;
                case 4:
                    PlayerPrefs.SetInt (CR4, 1);
                    break;
                case 5:
                    PlayerPrefs.SetInt (CR5, 1);
                    break;
                case 6:
                    PlayerPrefs.SetInt (CR6, 1);
                    break;    
                case 7:
                    PlayerPrefs.SetInt (CR7, 1);
                    break;
                case 8:
                    PlayerPrefs.SetInt (CR8, 1);
                    break;
                case 9:
                    PlayerPrefs.SetInt (CR9, 1);
                    break;
                case 10:
                    PlayerPrefs.SetInt (CR10, 1);
                    break;
                case 11:
                    PlayerPrefs.SetInt (CR11, 1);
                    break;
                case 12: 
                    PlayerPrefs.SetInt (CR12, 1);
                    break;
                default :
                    PlayerPrefs.SetInt (CR1, 1);
                    break;
        }
    }
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        ChooseID = PlayerPrefs.GetInt(CR);

        // Example: if CR5 holds 1, then at i = 4 GetCR_Lock(5) is nonzero and IsUnlockCR[4]
        // becomes true.
        for(int i = 0; i < 12; i++)
        {
            if(GetCR_Lock(i+1) != 0)
            {
                IsUnlockCR[i] = true;
            }
            else
            {
                IsUnlockCR[i] = false;
            }
        }
    }
}
