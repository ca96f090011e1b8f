using UnityEngine;

public abstract class ADListener : MonoBehaviour {

    public abstract void RewardVideo(string code);
}
