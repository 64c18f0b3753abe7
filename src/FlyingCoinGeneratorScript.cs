/*
 * Keeps a fixed pool of coin sprites made in Awake and reuses them in turn, so showing a coin
 * never instantiates at runtime.
 */
using UnityEngine;

public class FlyingCoinGeneratorScript : MonoBehaviour
{
    public GameObject coinPrefab;

    public string[] spriteNames;

    private int[] levelOfCoin;

    Vector3 defaultScale;

    public int coinsToSave;

    private int coinCounter;

    private UISprite[] coinsToUse;

    private int indexToSend;

    void Awake()
    {
        // coinsToSave fixes the pool size; each coin is parented here, kept at unit scale and left
        // inactive until used.
        coinsToUse = new UISprite[coinsToSave];
        levelOfCoin = new int[coinsToSave];

        for (int i = 0; i < coinsToSave; i++)
        {
            coinsToUse[i] = (Instantiate(coinPrefab, Vector3.zero, Quaternion.identity) as GameObject).GetComponent<UISprite>();
            coinsToUse[i].transform.parent = gameObject.transform;
            coinsToUse[i].transform.localScale = Vector3.one;
            coinsToUse[i].gameObject.SetActiveRecursively(false);

            // Level 0 is taken to be the prefab's sprite, so a level-0 coin keeps the prefab's
            // sprite name until another level is set.
            levelOfCoin[i] = 0;
        }
    }

    public void InstantiateCoin(int colorLevel)
    {
        // Device tilt picks the start side: x below -0.5 gives 1, above 0.5 gives 2, and anything
        // in between, borders included, gives 0.
        if (GameManager.Instance.PlayerController.deviceTilt.x < -0.5f)
        {
            indexToSend = 1;
        }
        else if (GameManager.Instance.PlayerController.deviceTilt.x > 0.5f)
        {
            indexToSend = 2;
        }
        else
        {
            indexToSend = 0;
        }

        defaultScale = coinPrefab.transform.localScale;
        coinsToUse[coinCounter].gameObject.SetActiveRecursively(true);

        // The coin is activated first so it can receive these messages; receivers are optional, so
        // a coin without SetFrom or ResetTweens still shows.
        coinsToUse[coinCounter].gameObject.SendMessage("SetFrom", indexToSend, SendMessageOptions.DontRequireReceiver);
        coinsToUse[coinCounter].gameObject.SendMessage("ResetTweens", SendMessageOptions.DontRequireReceiver);
        coinsToUse[coinCounter].gameObject.transform.parent = gameObject.transform;

        // The sprite name changes only when the level differs from the one stored for that pool
        // slot, and colorLevel must index spriteNames.
        if (levelOfCoin[coinCounter] != colorLevel)
        {
            coinsToUse[coinCounter].spriteName = spriteNames[colorLevel];
            levelOfCoin[coinCounter] = colorLevel;
        }
        // Round-robin: with coinsToSave 3 the slots used are 0, 1, 2, 0, so a new coin may reuse
        // one that is still flying.
        coinCounter += 1;
        if (coinCounter >= coinsToSave)
        {
            coinCounter = 0;
        }
    }
    public void ResetFlyCoinGenerator()
    {
        for (int i = 0; i < coinsToSave; i++)
        {
            coinsToUse[i].gameObject.SetActiveRecursively(false);
        }
    }
}
