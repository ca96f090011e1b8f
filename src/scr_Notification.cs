/*
 * Holds a fixed notification title and text and, whenever the app pauses, reads
 * scr_Perm.pushnotstart.
 */
using UnityEngine;

public class scr_Notification : MonoBehaviour
{
    string title = "Clean the Beach!";
    string content = "Clean the Beach and get rewarded!";

    void Start ()
    {
		
	}

    private void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            bool t = scr_Perm.pushnotstart;
        }
    }
}
