using UnityEngine;
using System.Collections;

/// <summary>
/// Shows a sprite animation at a given position and hides the sprite once fDestroyTime seconds have
/// passed.
/// </summary>
public class LvEffect : MonoBehaviour {

    string strCRTBeginning= "crtBeginning"; // 코루틴명

    private tk2dSprite spriteEffect = null;

    private Transform trsThis = null;

    private tk2dSpriteAnimator ani = null;

    public float fDestroyTime = 0;
    public float fTotalTime = 0;

    // Use this for initialization
    void Start() {
        spriteEffect = GetComponent<tk2dSprite>();
        ani = GetComponent<tk2dSpriteAnimator>();

        trsThis = transform;
    }

    /// <summary>
    /// Start must have run before this, since it caches the sprite, animator and transform. Calling
    /// it earlier throws NullReferenceException.
    /// </summary>
    public void Beginning(string ani,Vector3 pos)    
    {
        spriteEffect.enabled = true;
        this.ani.Play(ani);

        trsThis.localPosition = pos;
        // Starting by name lets StopCoroutine(string) stop the coroutine. A second Beginning call
        // while one is running stops it and counts the shared fTotalTime from zero again.
        StopCoroutine(strCRTBeginning);
        fTotalTime = 0;
        StartCoroutine(strCRTBeginning);
    }

    // 숨김 코루틴
    private IEnumerator crtBeginning()
    {
        while (true)
        {
            fTotalTime += Time.deltaTime;
            // If fDestroyTime is 0, this is true on the first frame, so the sprite is hidden right
            // away.
            if (fTotalTime > fDestroyTime)
            {
                // The timer is reset so the next Beginning call counts from zero.
                fTotalTime = 0;
                spriteEffect.enabled = false;
                break;
            }
            yield return new WaitForFixedUpdate();
        }
    }
}
