/*
 * Keeps one background-music object alive across scene loads and exposes it through the static
 * instance, with BG taken from the same object's AudioSource.
 */
using UnityEngine;

public class BGSound : MonoBehaviour
{
    public static BGSound instance;
    public AudioSource BG;
    void Start()
    {
        BG = GetComponent<AudioSource>();
    }
    void Awake ()
    {
        DontDestroyOnLoad (this);

        // Destroy takes effect at the end of the frame, so MakeInstance still runs on a duplicate,
        // but it only assigns instance while it is null, so the first copy keeps it.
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
    void Update()
    {
    }
}
