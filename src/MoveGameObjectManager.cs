/*
 * Plays a queue of decorative animated objects that drift across the screen once the score reaches
 * each one's threshold. Start fills aniObjectList with entries holding a score threshold, a
 * sprite, an animation and a signed speed, then sorts them by threshold. Update cycles through two
 * states using a single index. While waiting, it compares GameData.Instance.nScore with the
 * current entry and, once the threshold is met, sets up and shows the middle or lower object.
 * While moving, it slides that object until its x drops below -17, then resets it, hides it and
 * advances to the next entry. Reset returns the cycle to the first entry and both objects to their
 * start positions.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class MoveGameObjectManager : MonoBehaviour {
    public GameObject AniMiddleObject;
    public GameObject AniLowerObject;
    public GameObject AniLeftObject;

    /// <summary>
    /// Entries in ascending CreateCount order; AniIndex points at the entry that is waiting or on
    /// screen.
    /// </summary>
    List<AniObject> aniObjectList;

    Transform trsAniMiddleObject;
    Transform trsAniLowerObject;

    /// <summary>
    /// True while waiting for the current entry's score threshold, while bAniObjectMove is true
    /// while that entry is moving. Update and Reset keep exactly one of the two true at any time.
    /// </summary>
    bool bOnceObject = true;

    bool bAniObjectMove = false;

    int AniIndex = 0;

    struct AniObject
    {
        public Vector2 vPos;
        public int CreateCount;
        public int Odrer;
        public string SpriteName;
        public string AnimationName;
        /// <summary>
        /// Signed speed along local x. The negative values passed in Start move objects leftward
        /// toward the -17 exit.
        /// </summary>
        public float fSpeed;
        public bool bMiddle;
    }

    void Start () {
        aniObjectList = new List<AniObject>();
        trsAniMiddleObject = AniMiddleObject.transform;
        trsAniLowerObject = AniLowerObject.transform;


        // Adds 56 entries in groups of four with thresholds from 100 to 5600. Every call passes
        // false for middle, so all of them use the lower object.
        AddObject("Obj_AniMove_titanic", "Obj_Move_titanic_1", 100, -2.6f, false);
        AddObject("Obj_AniMove_papillon", "Obj_Move_papillon_1", 200, -2.4f, false);
        AddObject("Obj_AniMove_wilson", "Obj_Move_wilson_1", 300, -2f, false);
        AddObject("Obj_AniMove_dolphin", "Obj_Move_dolphin_1", 400, -3f, false);

        AddObject("Obj_AniMove_titanic", "Obj_Move_titanic_1", 500, -2.6f, false);
        AddObject("Obj_AniMove_papillon", "Obj_Move_papillon_1", 600, -2.4f, false);
        AddObject("Obj_AniMove_wilson", "Obj_Move_wilson_1", 700, -2f, false);
        AddObject("Obj_AniMove_dolphin", "Obj_Move_dolphin_1", 800, -3f, false);

        AddObject("Obj_AniMove_titanic", "Obj_Move_titanic_1", 900, -2.6f, false);
        AddObject("Obj_AniMove_papillon", "Obj_Move_papillon_1", 1000, -2.4f, false);
        AddObject("Obj_AniMove_wilson", "Obj_Move_wilson_1", 1100, -2f, false);
        AddObject("Obj_AniMove_dolphin", "Obj_Move_dolphin_1", 1200, -3f, false);

        AddObject("Obj_AniMove_titanic", "Obj_Move_titanic_1", 1300, -2.6f, false);
        AddObject("Obj_AniMove_papillon", "Obj_Move_papillon_1", 1400, -2.4f, false);
        AddObject("Obj_AniMove_wilson", "Obj_Move_wilson_1", 1500, -2f, false);
        AddObject("Obj_AniMove_dolphin", "Obj_Move_dolphin_1", 1600, -3f, false);

        AddObject("Obj_AniMove_titanic", "Obj_Move_titanic_1", 1700, -2.6f, false);
        AddObject("Obj_AniMove_papillon", "Obj_Move_papillon_1", 1800, -2.4f, false);
        AddObject("Obj_AniMove_wilson", "Obj_Move_wilson_1", 1900, -2f, false);
        AddObject("Obj_AniMove_dolphin", "Obj_Move_dolphin_1", 2000, -3f, false);

        AddObject("Obj_AniMove_titanic", "Obj_Move_titanic_1", 2100, -2.6f, false);
        AddObject("Obj_AniMove_papillon", "Obj_Move_papillon_1", 2200, -2.4f, false);
        AddObject("Obj_AniMove_wilson", "Obj_Move_wilson_1", 2300, -2f, false);
        AddObject("Obj_AniMove_dolphin", "Obj_Move_dolphin_1", 2400, -3f, false);

        AddObject("Obj_AniMove_titanic", "Obj_Move_titanic_1", 2500, -2.6f, false);
        AddObject("Obj_AniMove_papillon", "Obj_Move_papillon_1", 2600, -2.4f, false);
        AddObject("Obj_AniMove_wilson", "Obj_Move_wilson_1", 2700, -2f, false);
        AddObject("Obj_AniMove_dolphin", "Obj_Move_dolphin_1", 2800, -3f, false);

        AddObject("Obj_AniMove_titanic", "Obj_Move_titanic_1", 2900, -2.6f, false);
        AddObject("Obj_AniMove_papillon", "Obj_Move_papillon_1", 3000, -2.4f, false);
        AddObject("Obj_AniMove_wilson", "Obj_Move_wilson_1", 3100, -2f, false);
        AddObject("Obj_AniMove_dolphin", "Obj_Move_dolphin_1", 3200, -3f, false);

        AddObject("Obj_AniMove_titanic", "Obj_Move_titanic_1", 3300, -2.6f, false);
        AddObject("Obj_AniMove_papillon", "Obj_Move_papillon_1", 3400, -2.4f, false);
        AddObject("Obj_AniMove_wilson", "Obj_Move_wilson_1", 3500, -2f, false);
        AddObject("Obj_AniMove_dolphin", "Obj_Move_dolphin_1", 3600, -3f, false);

        AddObject("Obj_AniMove_titanic", "Obj_Move_titanic_1", 3720, -2.6f, false);
        AddObject("Obj_AniMove_papillon", "Obj_Move_papillon_1", 3800, -2.4f, false);
        AddObject("Obj_AniMove_wilson", "Obj_Move_wilson_1", 3900, -2f, false);
        AddObject("Obj_AniMove_dolphin", "Obj_Move_dolphin_1", 4000, -3f, false);

        AddObject("Obj_AniMove_titanic", "Obj_Move_titanic_1", 4100, -2.6f, false);
        AddObject("Obj_AniMove_papillon", "Obj_Move_papillon_1", 4200, -2.4f, false);
        AddObject("Obj_AniMove_wilson", "Obj_Move_wilson_1", 4300, -2f, false);
        AddObject("Obj_AniMove_dolphin", "Obj_Move_dolphin_1", 4400, -3f, false);

        AddObject("Obj_AniMove_titanic", "Obj_Move_titanic_1", 4500, -2.6f, false);
        AddObject("Obj_AniMove_papillon", "Obj_Move_papillon_1", 4600, -2.4f, false);
        AddObject("Obj_AniMove_wilson", "Obj_Move_wilson_1", 4700, -2f, false);
        AddObject("Obj_AniMove_dolphin", "Obj_Move_dolphin_1", 4800, -3f, false);

        AddObject("Obj_AniMove_titanic", "Obj_Move_titanic_1", 4900, -2.6f, false);
        AddObject("Obj_AniMove_papillon", "Obj_Move_papillon_1", 5000, -2.4f, false);
        AddObject("Obj_AniMove_wilson", "Obj_Move_wilson_1", 5100, -2f, false);
        AddObject("Obj_AniMove_dolphin", "Obj_Move_dolphin_1", 5200, -3f, false);

        AddObject("Obj_AniMove_titanic", "Obj_Move_titanic_1", 5300, -2.6f, false);
        AddObject("Obj_AniMove_papillon", "Obj_Move_papillon_1", 5400, -2.4f, false);
        AddObject("Obj_AniMove_wilson", "Obj_Move_wilson_1", 5500, -2f, false);
        AddObject("Obj_AniMove_dolphin", "Obj_Move_dolphin_1", 5600, -3f, false);

        // OrderBy is a stable sort, so entries with equal thresholds keep their insertion order.
        // Update needs ascending order because it only checks the entry at AniIndex.
        aniObjectList = aniObjectList.OrderBy(w => w.CreateCount).ToList();
    }
    /// <summary>
    /// Relies on Start having cached both transforms. The positions written here are the same ones
    /// Update restores when an object exits.
    /// </summary>
    public void Reset()
    {
        AniIndex = 0;
        bAniObjectMove = false;
        bOnceObject = true;   
        trsAniMiddleObject.localPosition = new Vector3(-6.19f, -1.32f, 0.12f);
        trsAniLowerObject.localPosition = new Vector3(-1.82f, 0.57f, 0.00f);
    }

    void AddObject(string aniname,string name, int count, float speed, bool middle)
    {
        AniObject aniObject = new AniObject();
        aniObject.CreateCount = count;
        aniObject.SpriteName = name;
        aniObject.fSpeed = speed;
        aniObject.bMiddle = middle;
        aniObject.AnimationName = aniname;
        aniObjectList.Add(aniObject);

    }
    /// <summary>
    /// Moves trs along its local x by the current entry's fSpeed times frame time times the fSpeed
    /// parameter, which acts as a multiplier. For example, -2.6 × 2.5 gives -6.5 units per second.
    /// </summary>
    void AniObjectMove(Transform trs,float fSpeed)
    {
        trs.Translate(new Vector3(aniObjectList[AniIndex].fSpeed * Time.deltaTime * fSpeed, 0, 0));
    }

    void TouchAddMove()
    {

    }

	// Update is called once per frame
	void Update () {
        if (bOnceObject)
        {
            // Once every entry has played, AniIndex equals the count and Update returns here every
            // frame until Reset.
            if (aniObjectList.Count <= AniIndex)
            {
                return;
            }
            // Only the entry at AniIndex is tested. If the score jumps past several thresholds at
            // once, those entries still play one at a time, each waiting for the previous object
            // to exit.
            if (aniObjectList[AniIndex].CreateCount <= GameData.Instance.nScore)
            {
                bAniObjectMove = true;
                bOnceObject = false;


                // The sprite is set before the animation starts, then the object is shown; the
                // object stays active until its exit below.
                if (aniObjectList[AniIndex].bMiddle)
                {
                    AniMiddleObject.GetComponent<tk2dSprite>().SetSprite(aniObjectList[AniIndex].SpriteName);
                    AniMiddleObject.GetComponent<tk2dSpriteAnimator>().Play(aniObjectList[AniIndex].AnimationName);
                    AniMiddleObject.SetActive(true);
                }
                else {
                    AniLowerObject.GetComponent<tk2dSprite>().SetSprite(aniObjectList[AniIndex].SpriteName);
                    AniLowerObject.GetComponent<tk2dSpriteAnimator>().Play(aniObjectList[AniIndex].AnimationName);
                    AniLowerObject.SetActive(true);
                }
            }
        }
        if (bAniObjectMove)
        {

            if (aniObjectList[AniIndex].bMiddle)
            {
				// The multiplier is 2.5 while GameData.Instance.bGameFiled is true and 1
				// otherwise, so the same entry crosses two and a half times faster in that state.
				if (GameData.Instance.bGameFiled) { 
					AniObjectMove (trsAniMiddleObject,2.5f);
				}
				else
				{
					AniObjectMove(trsAniMiddleObject,1f);
				}
                
                // Starting from x = -6.19, the middle object must travel 10.81 units leftward to
                // cross -17. Crossing ends the pass: the position resets, the state flips back to
                // waiting and the index moves on.
                if (trsAniMiddleObject.localPosition.x < -17)
                {
                    trsAniMiddleObject.localPosition = new Vector3(-6.19f, -1.32f, 0.12f);
                    bAniObjectMove = false;
                    bOnceObject = true;
                    AniIndex++;
                    AniMiddleObject.SetActive(false);
                }
            }
            else {

                if (GameData.Instance.bGameFiled)
                {
                    AniObjectMove(trsAniLowerObject,2.5f);
                }
                else
                {
                    AniObjectMove(trsAniLowerObject,1f);
                }

                // From the lower start x of -1.82 the object covers 15.18 units. At -2.6 × 2.5 =
                // -6.5 units per second that takes about 2.3 seconds, or about 5.8 seconds at
                // multiplier 1, if translation maps one to one onto localPosition.
                if (AniLowerObject.transform.localPosition.x < -17)
                {
                    AniLowerObject.transform.localPosition = new Vector3(-1.82f, 0.57f, 0.00f);
                    bAniObjectMove = false;
                    bOnceObject = true;
                    AniIndex++;
                    AniLowerObject.SetActive(false);
                }
            }
        }

        
    }
}
