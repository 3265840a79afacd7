/*
 * Scrolls three parallax background layers, each made of four tiled sprite strips that are reused
 * leapfrog-style: once a layer has moved far enough, the strip furthest behind jumps to the front.
 * Start clones the scene strips and must run before Reset, MapScrollingUpdate or the SetXBG
 * methods, because it allocates the arrays and name lists they index. For the upper and middle
 * layers, each MapScrollingUpdate moves hidden temp transforms and the visible parents tween after
 * them; the lower layer is advanced from the player's x instead. SetUpperBG, SetMiddleBG and
 * SetLowerBG swap a layer's art and cross-fade the old art out through temporary copies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BackgroundScroll : MonoBehaviour
{
    /// <summary>
    /// Sprite names chosen by index in the SetXBG methods; an index outside 0..2 is out of range
    /// for these arrays.
    /// </summary>
    private string[] strUpperBG = { "bg_upper_1", "bg_upper_2", "bg_upper_3" };
    private string[] strMiddleBG = { "bg_middle_1", "bg_middle_2", "bg_middle_3" };
    private string[] strLowerBG = { "bg_lower_1", "bg_lower_2", "bg_lower_3" };

    /// <summary>
    /// Only element 0 is copied into UpperBgName and MiddleBgName, once per element, so these
    /// arrays set the list length (four) but not its contents.
    /// </summary>
    private string[] upperName = { "bg_upper_1", "bg_upper_1", "bg_upper_1", "bg_upper_1" };
    private string[] middleName = { "bg_middle_1","bg_middle_1","bg_middle_1","bg_middle_1" };
    
    CloudMove mCloudMove;
	public GameObject UpperParent;
	public GameObject MiddleParent;
	public GameObject LowerParent;
     
    /// <summary>
    /// Spacing of upper strips on x; middle and lower strips use 12.8 written inline, so changing a
    /// strip width means editing those literals too.
    /// </summary>
    float fUpperInterval = 12.7f;
    Vector3 MiddleScrollSpeed = Vector3.zero;
    Vector3 UpperScrollSpeed = Vector3.zero;

    /// <summary>
    /// Next free slot on the upper layer; slot n sits at x = fUpperInterval * n, and the recycle
    /// threshold in MapScrollingUpdate is derived from it.
    /// </summary>
    int UpperCountPos = 1;
    /// <summary>
    /// Which of the four upper strips is reused next; written through _UpperObjectIndex so it wraps
    /// from 3 to 0.
    /// </summary>
    int UpperObjectIndex = 1;
    int UpperMapCount=1;

    public GameObject UpperBG; 
    public GameObject MiddleBG; 
    public GameObject LowerBG; 

    public GameObject UpperTemp;
    public GameObject MiddleTemp;
    GameObject[] UpperBGArray;
    GameObject[] MiddleBGArray;
    GameObject[] LowerBGArray;


    Transform[] trsUpperBGArray;
    Transform[] trsMiddleBGArray;
    Transform[] trsLowerBGArray;

    List<string> UpperBgName;
    List<string> MiddleBgName;


    Transform trsUpperTemp;
    Transform trsMiddleTemp;

    StaticGameObjectManager StaticObjetScript;
    /// <summary>
    /// Set by every SetXBG call, whichever layer it is for; recycled upper and middle strips use it
    /// as an index into their name lists, whose entries all hold one name after a SetXBG call.
    /// </summary>
    int BackGourndIndex;
    public float TestSpeed;

    int MiddleCountPos = 1;
    int MiddleObjectIndex=1;
    int MiddleMapCount = 1;

    int LowerObjectIndex = 1;
    int LowerCountPos = 1;

    /// <summary>
    /// Keys passed to iTween.Hash; the string values must match iTween's key names, not the field
    /// names.
    /// </summary>
    string strPostion = "position";
    string strTime = "time";
    string strIsLocal = "islocal";

	/// <summary>
	/// The setter wraps 4 back to 0 so the index cycles through the four strips; the code only ever
	/// steps it by one or sets it to 1.
	/// </summary>
	public int _UpperObjectIndex
	{
		get{
			return UpperObjectIndex;
		}
		set{
			UpperObjectIndex = value;
			if(UpperObjectIndex >= 4)
			{
				UpperObjectIndex = 0;
			}
		}
	}

	public int _MiddleObjectIndex
	{
		get{
			return MiddleObjectIndex;
		}
		set{
			MiddleObjectIndex = value;
			if(MiddleObjectIndex >= 4)
			{
				MiddleObjectIndex = 0;
			}
		}
	}

	public int _LowerObjectIndex
	{
		get{
			return LowerObjectIndex;
		}
		set{
			LowerObjectIndex = value;
			if(LowerObjectIndex >= 4)
			{
				LowerObjectIndex = 0;
			}
		}
	}


	/// <summary>
	/// Cached here so Reset and MapScrollingUpdate can call it; it is looked up on this same
	/// GameObject.
	/// </summary>
	void Awake()
	{
		StaticObjetScript = GetComponent<StaticGameObjectManager>();
	}

    /// <summary>
    /// Restores the layout Start built without instantiating again, so Start must already have run.
    /// After the loop each ObjectIndex is 0 and each CountPos is 4, as after Start, so the next
    /// strip reused is strip 0 going to slot 4.
    /// </summary>
    public void Reset()
    {
		BackGourndIndex = 0;
        StaticObjetScript.Reset();
        UpperCountPos = 1;
		_UpperObjectIndex = 1;
        UpperMapCount = 1;

        MiddleCountPos = 1;
		_MiddleObjectIndex = 1;
        MiddleMapCount = 1;

		_LowerObjectIndex = 1;
        LowerCountPos = 1;

        // Parent and temp start at the same local position, so the first tween in
        // MapScrollingUpdate begins without a jump.
        UpperParent.transform.localPosition = new Vector3(0f, 3.76f, 0f);
        UpperTemp.transform.localPosition = new Vector3(0f, 3.76f, 0f);
        
        MiddleParent.transform.localPosition = new Vector3(0f, 1.8f, 0f);
        MiddleTemp.transform.localPosition = new Vector3(0f, 1.8f, 0f);
        
        LowerParent.transform.localPosition = new Vector3(-4f, 0f, 0f);
        

        UpperBGArray[0] = UpperBG;
        MiddleBGArray[0] = MiddleBG;
        LowerBGArray[0] = LowerBG;

        trsUpperBGArray[0] = UpperBGArray[0].transform;
        trsMiddleBGArray[0] = MiddleBGArray[0].transform;
        trsLowerBGArray[0] = LowerBGArray[0].transform;

        trsUpperBGArray[0].localPosition = new Vector3(0f, 0f, 0f);
        trsMiddleBGArray[0].localPosition = new Vector3(0f, 0f, 0f);
        trsLowerBGArray[0].localPosition = new Vector3(0f, 0f, 0f);

		// Puts every name-list entry back to the first name, undoing SetUpperBG and SetMiddleBG.
		for(int i=0;i<upperName.Length;i++)
		{
			UpperBgName[i] = upperName[0];
		}
		
		for(int i=0;i<middleName.Length;i++)
		{
			MiddleBgName[i] = middleName[0];
		}
        
        UpperBGArray[0].GetComponent<tk2dSprite>().SetSprite(UpperBgName[0]);
        MiddleBGArray[0].GetComponent<tk2dSprite>().SetSprite(MiddleBgName[0]);
        
        // Reparents and re-spaces strips 1..3 and repeats Start's counter steps: indices go
        // 1→2→3→0 and CountPos goes 1→4.
        for (int i = 1; i < LowerBGArray.Length; i++)
        {
            trsUpperBGArray[i].parent = UpperParent.transform;
            trsUpperBGArray[i].localPosition = new Vector3(fUpperInterval * i, 0f, 0f);
            
            trsMiddleBGArray[i].parent = MiddleParent.transform;
            trsMiddleBGArray[i].localPosition = new Vector3(12.8f * i, 0f, 0f);
            
            trsLowerBGArray[i].parent = LowerParent.transform;
            trsLowerBGArray[i].localPosition = new Vector3(12.8f * i, 0f, 0f);

            UpperBGArray[i].GetComponent<tk2dSprite>().SetSprite(UpperBgName[i]);
            MiddleBGArray[i].GetComponent<tk2dSprite>().SetSprite(MiddleBgName[i]);

            _LowerObjectIndex++;
            LowerCountPos++;

			_UpperObjectIndex++;
			UpperCountPos++;
			UpperMapCount++;

			_MiddleObjectIndex++;
			MiddleCountPos++;
			MiddleMapCount++;
        }

        // These loops give every strip, including the scene strips, the first sprite of each art
        // set, replacing the names set in the loop above.
        UpperBG.GetComponent<tk2dSprite>().SetSprite(strUpperBG[0]);
        for (int i = 0; i < UpperBGArray.Length; i++)
        {
            UpperBGArray[i].GetComponent<tk2dSprite>().SetSprite(strUpperBG[0]);
        }

        MiddleBG.GetComponent<tk2dSprite>().SetSprite(strMiddleBG[0]);
        for (int i = 0; i < MiddleBGArray.Length; i++)
        {
            MiddleBGArray[i].GetComponent<tk2dSprite>().SetSprite(strMiddleBG[0]);
        }
        
        LowerBG.GetComponent<tk2dSprite>().SetSprite(strLowerBG[0]);
        for (int i = 0; i < LowerBGArray.Length; i++)
        {
            LowerBGArray[i].GetComponent<tk2dSprite>().SetSprite(strLowerBG[0]);
        }
    }

	// Use this for initialization
	void Start () 
    {
        // CloudMove is also taken from this GameObject; MapScrollingUpdate drives it on every
        // call.
        mCloudMove = GetComponent<CloudMove>();
        UpperScrollSpeed = new Vector3(-0.15f, 0f, 0f);
        MiddleScrollSpeed = new Vector3(-0.2f, 0f, 0f);
         
        // Each list gets one entry per upperName or middleName element, all the first name, so the
        // index i in the loop below always exists.
        UpperBgName = new List<string>();
		MiddleBgName = new List<string>();
        for (int i = 0; i < upperName.Length; i++)
        {
            UpperBgName.Add(upperName[0]);
        }

        for (int i = 0; i < middleName.Length; i++)
        {
            MiddleBgName.Add(middleName[0]);
        }

        trsUpperTemp = UpperTemp.transform;

        trsMiddleTemp = MiddleTemp.transform;


		// Four strips per layer; the index properties wrap at 4 to match this size.
		UpperBGArray = new GameObject[4];
		MiddleBGArray = new GameObject[4];
		LowerBGArray = new GameObject[4];
		
		
		trsUpperBGArray = new Transform[4];
		trsMiddleBGArray = new Transform[4];
		trsLowerBGArray = new Transform[4];

        UpperBGArray[0] = UpperBG;
        MiddleBGArray[0] = MiddleBG;
        LowerBGArray[0] = LowerBG;

		trsUpperBGArray[0] = UpperBGArray[0].transform;
		trsMiddleBGArray[0] = MiddleBGArray[0].transform;
		trsLowerBGArray[0] = LowerBGArray[0].transform;

		// Slot 0 is the scene strip; slots 1..3 are clones parented to their layer, one strip
		// width apart: upper at 12.7, 25.4 and 38.1, middle and lower at 12.8, 25.6 and 38.4.
		for(int i=1;i<LowerBGArray.Length;i++)
		{
			UpperBGArray[i] = Instantiate(UpperBG) as GameObject;
			trsUpperBGArray[i] = UpperBGArray[i].transform;
            trsUpperBGArray[i].parent = UpperParent.transform;
			trsUpperBGArray[i].localPosition = new Vector3(fUpperInterval * i,0f,0f);
			
			MiddleBGArray[i] = Instantiate(MiddleBG) as GameObject;
			trsMiddleBGArray[i] = MiddleBGArray[i].transform;
			trsMiddleBGArray[i].parent = MiddleParent.transform;
            trsMiddleBGArray[i].localPosition = new Vector3(12.8f * i, 0f, 0f);
			
			LowerBGArray[i] = Instantiate(LowerBG) as GameObject;
			trsLowerBGArray[i] = LowerBGArray[i].transform;
            trsLowerBGArray[i].parent = LowerParent.transform;
            trsLowerBGArray[i].localPosition = new Vector3(12.8f * i, 0f, 0f);


			UpperBGArray[i].GetComponent<tk2dSprite>().SetSprite(UpperBgName[i]);
			MiddleBGArray[i].GetComponent<tk2dSprite>().SetSprite(MiddleBgName[i]);

			_LowerObjectIndex++;
			LowerCountPos++;

			_UpperObjectIndex++;
			UpperCountPos++;
			UpperMapCount++;

			_MiddleObjectIndex++;
			MiddleCountPos++;
			MiddleMapCount++;
		}
	}

    /// <summary>
    /// Snaps the visible parents to the temp transforms without a tween; while the booster flag is
    /// set, MapScrollingUpdate leaves the parents where they are.
    /// </summary>
    public void SetMapPos()
    {
        UpperParent.transform.localPosition = trsUpperTemp.localPosition;
        MiddleParent.transform.localPosition = trsMiddleTemp.localPosition;
    }

    public void MapScrollingUpdate(Vector2 playerPos,float fSpeed)
    {
        // Strips are 12.8 wide; once player x reaches two strips behind the next free slot, the
        // oldest strip jumps ahead. With LowerCountPos 4 the threshold is 25.6, and strip 0 moves
        // to 51.2.
        if (playerPos.x >= 12.8f * (LowerCountPos - 2))
        {
            // Runs once per trigger, so at most one lower strip moves per call.
            for (int i = 0; i < 1; i++)
            {
                trsLowerBGArray[_LowerObjectIndex].localPosition = new Vector3(12.8f * LowerCountPos, 0f, 0f);
                LowerCountPos++;
                _LowerObjectIndex++;
            }
        }

		// The temps hold the true scroll offset; with fSpeed 2 the upper temp moves -0.3 per call
		// and the middle temp -0.4, so the middle layer scrolls faster.
		trsUpperTemp.Translate(UpperScrollSpeed * fSpeed,Space.Self);
        trsMiddleTemp.Translate(MiddleScrollSpeed * fSpeed, Space.Self);
        mCloudMove.MoveCloud(fSpeed);

        // A new 0.4 s local MoveTo toward the temp is issued on every call, so the parent trails
        // the temp; while the booster flag is set no tween is issued at all.
        if (!Singleton<SkillManager>.Instance.bBooster)
        {

			iTween.MoveTo(UpperParent,iTween.Hash(strPostion,trsUpperTemp.localPosition
			                                     ,strTime,0.4f
                                                 ,strIsLocal,true));
			
			iTween.MoveTo(MiddleParent,iTween.Hash(strPostion,trsMiddleTemp.localPosition
                                                 , strTime, 0.4f
                                                 , strIsLocal, true));
        }
     
        // Recycles once the temp has moved left past two strips before the next slot: with
        // UpperCountPos 4 the test is x < -25.4, after which strip 0 moves to 50.8 and takes the
        // current art name. One strip per call, so a large jump needs several calls to catch up.
        if (trsUpperTemp.localPosition.x < -fUpperInterval * (UpperCountPos - 2))
        {
            if (UpperMapCount >= UpperBgName.Count)
            {
                UpperMapCount = UpperBgName.Count - 1;
            }

			trsUpperBGArray[_UpperObjectIndex].localPosition = new Vector3(fUpperInterval * UpperCountPos,0f,0f);
			UpperBGArray[_UpperObjectIndex].GetComponent<tk2dSprite>().SetSprite(UpperBgName[BackGourndIndex]);
            
			_UpperObjectIndex++;	
			UpperCountPos++;
			UpperMapCount++;


            // Called once for each upper strip that is reused.
            StaticObjetScript.StaticUpperObjectUpdate();
        }

        // Same recycling with 12.8 spacing: with MiddleCountPos 4 the test is x < -25.6, and the
        // strip goes to 51.2.
        if (trsMiddleTemp.localPosition.x < -12.8f * (MiddleCountPos - 2))
        {
            if (MiddleMapCount >= MiddleBgName.Count)
            {
                MiddleMapCount = MiddleBgName.Count - 1;
            }

			trsMiddleBGArray[_MiddleObjectIndex].localPosition = new Vector3(12.8f * MiddleCountPos,0f,0f);
			MiddleBGArray[_MiddleObjectIndex].GetComponent<tk2dSprite>().SetSprite(MiddleBgName[BackGourndIndex]);
            
			_MiddleObjectIndex++;
			MiddleCountPos++;
			MiddleMapCount++;

            StaticObjetScript.StaticMiddleObjectUpdate();
        }
    }


	/// <summary>
	/// bg1~3 with 가능
	/// </summary>
	/// <param name="index">Index.</param>
	public void SetUpperBG(int index)
	{
		// Each clone is made before the sprite swap, so it keeps the old sprite. It sits on its
		// strip at zero offset with SortingOrder 1, and IE_HideBG fades it out over 3 seconds and
		// destroys it.
		GameObject[] TempUpperBG = new GameObject[UpperBGArray.Length];
		
		for(int i=0;i<UpperBGArray.Length;i++)
		{
			TempUpperBG[i] = Instantiate(UpperBGArray[i]) as GameObject;
			TempUpperBG[i].transform.parent = UpperBGArray[i].transform;
			TempUpperBG[i].transform.localPosition = Vector3.zero;
            TempUpperBG[i].name = "TempUpperBG_"+i;
            TempUpperBG[i].GetComponent<tk2dSprite>().SortingOrder = 1;
		}
		
		for(int i=0;i<UpperBGArray.Length;i++)
		{
            UpperBGArray[i].GetComponent<tk2dSprite>().SetSprite(strUpperBG[index]);
		}
		
		// Updates the name list so strips reused later in MapScrollingUpdate also show the new
		// art.
		for(int i=0;i<UpperBgName.Count;i++)
		{
			UpperBgName[i] = strUpperBG[index];
		}
		
        // BackGourndIndex is shared, so this also changes which entry reused middle strips read.
        BackGourndIndex = index;
		StartCoroutine(IE_HideBG(TempUpperBG, 3f));
	}

	/// <summary>
	/// bg1~3 with 가능
	/// </summary>
	/// <param name="index">Index.</param>
	public void SetMiddleBG(int index)
	{
		// Same cross-fade as SetUpperBG, for the middle strips.
		GameObject[] TempMiddleBG = new GameObject[MiddleBGArray.Length];
		
		for(int i=0;i<MiddleBGArray.Length;i++)
		{
			TempMiddleBG[i] = Instantiate(MiddleBGArray[i]) as GameObject;
			TempMiddleBG[i].transform.parent = MiddleBGArray[i].transform;
			TempMiddleBG[i].transform.localPosition = Vector3.zero;
            TempMiddleBG[i].name = "TempMiddleBG_" + i;
            TempMiddleBG[i].GetComponent<tk2dSprite>().SortingOrder = 1;
		}
		
        for (int i = 0; i < MiddleBGArray.Length; i++)
        {
            MiddleBGArray[i].GetComponent<tk2dSprite>().SetSprite(strMiddleBG[index]);
        }
		
        BackGourndIndex = index;

        for (int i = 0; i < MiddleBgName.Count; i++)
        {
            MiddleBgName[i] = strMiddleBG[index];
        }
		
		StartCoroutine(IE_HideBG(TempMiddleBG, 3f));
	}

	/// <summary>
	/// bg1~3 with 가능
	/// </summary>
	/// <param name="index">Index.</param>
	public void SetLowerBG(int index)
	{
		// The lower copies use SortingOrder 4. The lower layer has no name list, because reused
		// lower strips only move and keep their sprite.
		GameObject[] TempLowerBG = new GameObject[LowerBGArray.Length];
		
		for(int i=0;i<LowerBGArray.Length;i++)
		{
			TempLowerBG[i] = Instantiate(LowerBGArray[i]) as GameObject;
			TempLowerBG[i].transform.parent = LowerBGArray[i].transform;
			TempLowerBG[i].transform.localPosition = Vector3.zero;
			TempLowerBG[i].name = "TempLowerBG_"+i;
			TempLowerBG[i].GetComponent<tk2dSprite>().SortingOrder = 4;
		}
		
		for(int i=0;i<LowerBGArray.Length;i++)
		{
            LowerBGArray[i].GetComponent<tk2dSprite>().SetSprite(strLowerBG[index]);
		}
		
		BackGourndIndex = index;
		StartCoroutine(IE_HideBG(TempLowerBG, 3f));
	}


    /// <summary>
    /// Lowers alpha from 1 at 1/delay per second of delta time and destroys the objects once it
    /// reaches 0 or below. With delay 3 and a 0.02 s step, alpha drops about 0.0067 per step,
    /// roughly 150 steps. The colour is forced to white while fading.
    /// </summary>
    IEnumerator IE_HideBG(GameObject[] arrObj, float delay)
    {
        tk2dSprite[] arrSprite = new tk2dSprite[arrObj.Length];
        for (int i = 0; i < arrObj.Length; i++)
        {
            arrSprite[i] = arrObj[i].GetComponent<tk2dSprite>();
        }

        float alpha = 1f;

        float time = 1f / delay;
        while (alpha > 0f)
        {
            alpha -= Time.deltaTime * time;
            for (int i = 0; i < arrObj.Length; i++)
            {
                arrSprite[i].color = new Color(1, 1, 1, alpha);
            }

            yield return new WaitForFixedUpdate();
        }

        for (int i = 0; i < arrObj.Length; i++)
        {
            Destroy(arrObj[i]);
        }
    }
}
