/*
 * Shows a more-games button only when the SDK channel name is "1007", and wires its click to the
 * SDK's OpenMoreGame; on any other channel the button hides itself. Every enable requests banner
 * "1" outside the Map scene and hides the LookAdvertising button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class MoreGame : MonoBehaviour
{
    private static MoreGame instance;

    public static MoreGame Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (SdkSystem.Instance.GetChannelName() == "1007")
        {
            gameObject.SetActive(true);
            Button btn = gameObject.GetComponent<Button>();
            btn.onClick.AddListener(SdkSystem.Instance.OpenMoreGame);

        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        if (SceneManager.GetActiveScene().name != "Map")
        {
            SdkSystem.Instance.ShowBanner("1");
        }
        LookAdvertising.Instance.gameObject.SetActive(false);
    }
}
