/*
 * Abstract component base declaring one handler that receives a resource result string.
 */
using UnityEngine;

public abstract class QueryGameDataListener : MonoBehaviour {
    public abstract void onResourceResult(string msg);
}
