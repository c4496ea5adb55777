using UnityEngine;

public class CoinFactory : MonoBehaviour
{
    /// <summary>
    /// Coin factory singleton
    /// </summary>
    private static CoinFactory refrence;
    public GameObject pref_coin;

    // Use this for initialization
    public void Awake()
    {
        // CreateCoin reads this instance, so spawning relies on Awake having run.
        refrence = this;
    }

    /// <summary>
    /// Spwans a stack of coins of randomized size
    /// </summary>
    /// <param name="_origin">origin of the coin stack</param>
    /// <param name="_allVal">values for all coins together</param>
    public static void SpawnCoins(Vector2 _origin, int _allVal)
    {
        bool run = true;
        //size of each stack: smallest = 2, biggest = 4
        int stackSize = Random.Range(2, 5);
        //values of single coins: Add up to _allVal
        int oneCoinVal = _allVal / stackSize == 0 ? 1 : _allVal / stackSize;

        int toVal = 0;
        while (run)
        {
            //if the next coin is going to overshoot the total, make it only fit right
            int testCoinVal = toVal + oneCoinVal < _allVal ? oneCoinVal : _allVal - toVal;
            toVal += testCoinVal;
            //spawn the coin
            CreateCoin(_origin, testCoinVal);
            if(toVal >= _allVal)
                run = false;
        }
    }

    private static void CreateCoin(Vector2 _originPos, int _coinVal)
    {
        GameObject spawn_Coin = (GameObject)Instantiate(refrence.pref_coin, _originPos, Quaternion.identity);
        // Each coin lands within ±3.7 of the origin on x and y, keeping its z.
        spawn_Coin.transform.position = new Vector3(spawn_Coin.transform.position.x + Random.Range(-3.7f, 3.7f),
                                                    spawn_Coin.transform.position.y + Random.Range(-3.7f, 3.7f),
                                                    spawn_Coin.transform.position.z);
        spawn_Coin.GetComponent<Coin>().value = _coinVal;
    }
}
