using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The coin burst: coins appear at this object, wait, then fly to the gem counter.
/// </summary>
public class CoinsAnima : MonoBehaviour {
    private static CoinsAnima instance;

    public RectTransform pref_coin;
    public Transform tr_target;
    public int i_coins = 10;
    public float fl_displayDuration = 0.5f, fl_moveDuration = 0.5f;

    private List<CurrentCoin> coins = new List<CurrentCoin>();

    void Awake()
    {
        instance = this;
    }

    public static void LaunchCoinAnimation()
    {
        instance.Launch();
    }

    void Launch()
    {
        for (int i = 0; i < i_coins; i++)
        {
            CurrentCoin coin = new CurrentCoin();
            coin.CoinRect = Instantiate(pref_coin);
            coin.CoinRect.SetParent(transform, false);
            coin.CoinRect.position = transform.position;
            coin.StartPosition = transform.position;
            coin.DisplayDuration = fl_displayDuration;
            coin.MoveDuration = fl_moveDuration;
            coins.Add(coin);
        }
    }

    void Update()
    {
        for (int i = coins.Count - 1; i >= 0; i--)
        {
            CurrentCoin coin = coins[i];
            if (coin.DisplayDuration > 0)
            {
                coin.DisplayDuration -= Time.deltaTime;
                continue;
            }
            // Covers the whole way from the start in MoveDuration.
            float speed = Vector3.Distance(coin.StartPosition, tr_target.position) / coin.MoveDuration;
            coin.CoinRect.position = Vector3.MoveTowards(coin.CoinRect.position, tr_target.position, speed * Time.deltaTime);
            if (coin.CoinRect.position == tr_target.position)
            {
                Destroy(coin.CoinRect.gameObject);
                coins.RemoveAt(i);
            }
        }
    }
}
