/*
 * Plain holder for one coin's rect, start position and two durations.
 */
using UnityEngine;

public class CurrentCoin {
    public RectTransform CoinRect;
    public Vector3 StartPosition;
    public float MoveDuration;
    public float DisplayDuration;

}
