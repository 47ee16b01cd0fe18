using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class myAdController : MonoBehaviour
{
    public static myAdController _AdController;

    void Awake()
    {
        if (_AdController)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
        _AdController = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exit();
        }
    }

    public void ShowAD()
    {
        print("ShowAD");
#if UNITY_ANDROID
        using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject javaObject = pluginClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                javaObject.Call("ShowAD");
            }
        }
#endif
    }

    public void exit()
    {
        print("exit");
#if UNITY_ANDROID
        using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject javaObject = pluginClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                javaObject.Call("exit");
            }
        }
#endif
    }
}
