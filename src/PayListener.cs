/*
 * Abstract component that subclasses implement to receive a payment result.
 */
using UnityEngine;

public abstract class PayListener:MonoBehaviour
{
    public abstract void PayResult(int code, string productId, string orderId);
}
