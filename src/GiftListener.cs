/*
 * Abstract component base whose subclasses receive a redeem result with a number, a type and a
 * message.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public abstract class GiftListener : MonoBehaviour
{
    public abstract void onRedeemResult(int propNumber, string propType, string msg);
    
}
