/*
 * Spawns coins in timed waves: ShowCoinAni starts the ShowAni coroutine, which makes totalWave
 * waves of singleCount prefab copies under this transform at random local points inside
 * createRect, waiting timeSnap seconds after each wave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinFlashAni :MonoBehaviour
{
    public int singleCount;
    public int totalWave;
    public float timeSnap;
    public Rect createRect;
    public GameObject coinPrefab;

    public void ShowCoinAni(){
        // The coroutine is started by its string name, so this text must match the ShowAni method
        // name.
        StartCoroutine("ShowAni");
    }

    IEnumerator ShowAni(){
        for(int i = 0; i < totalWave; i ++){
            for(int index = 0; index < singleCount; index ++){
                GameObject coin = Instantiate(coinPrefab);
                coin.SetActive(true);
                coin.transform.parent = transform;
                coin.transform.localScale = Vector3.one;
                coin.transform.localPosition = new Vector3(Random.Range(createRect.xMin,createRect.xMax),Random.Range(createRect.yMin,createRect.yMax),0);
                // Moves the tween's start value to the spawn point, so each coin's movement begins
                // where it appeared.
                coin.GetComponent<TweenPosition>().SetStartToCurrentValue();
            }
            yield return new WaitForSeconds(timeSnap);
        }

        yield return null;
    }


}
