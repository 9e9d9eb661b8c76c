/*
 * Each time the object is enabled, waits waitTime seconds, shows cardParticle, then hides it again
 * after another waitTime seconds.
 */
using UnityEngine;
using System.Collections;

public class PushItemUI : MonoBehaviour
{
    public float waitTime = 2;
    public GameObject cardParticle;

    void OnEnable()
    {
        StartCoroutine("ShowParticle");
    }

    IEnumerator ShowParticle()
    {
        yield return new WaitForSeconds(waitTime);
        cardParticle.SetActive(true);
        yield return new WaitForSeconds(waitTime);
        cardParticle.SetActive(false);
    }
}
