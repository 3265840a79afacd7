/*
 * Puts the particle renderer on a fixed sorting layer and order at start, and on request switches
 * the emitter on for 0.4 seconds.
 */
using UnityEngine;
using System.Collections;

public class EffectCtr : MonoBehaviour
{

    public ParticleRenderer pr;
    public ParticleEmitter pe;
	
    void Start ()
    {
        if (pr != null)
        {
            pr.sortingLayerName = "tk2dLayer";
            pr.sortingOrder = 650;
        }
    }
	
    public void OffEffectCoroutine()
    {
        StartCoroutine(OffEmiiter());
    }

    IEnumerator OffEmiiter()
    {
        pe.emit = true;
        // WaitForSeconds counts scaled time, so a zero timeScale keeps emission on.
        yield return new WaitForSeconds(0.4f);
        pe.emit = false;
    }
  
}
