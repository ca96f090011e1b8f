/*
 * Abstract component base declaring handlers for SDK initialization and login success or failure.
 */
using UnityEngine;

public abstract class LoginListener : MonoBehaviour {

    public abstract void InitSDKSuccessful();
    public abstract void InitSDKFail();
    public abstract void LoginSuccess();
    public abstract void LoginFail();
}
