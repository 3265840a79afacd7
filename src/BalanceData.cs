/*
 * Builds a 100-entry gauge speed table, one entry per 20-unit step j. The speed starts at 0.15 and
 * rises in increments that shrink as j grows, and it settles at 1.05. Init must run before
 * mGuageSpeed is read, since the entries start zeroed.
 */
using UnityEngine;

public class BalanceData : MonoBehaviour {
    
    // 기차 그래프
	public struct tagGuageSpeed
	{
		public float	fIncrement;		// 1. 그래프가 이동하는 양	
		public float	fGuageSpeed;	// 2.그래프가 가속하는 정도
	};

	/// <summary>
	/// Entry k covers j = 20 * k, so indices 0..99 cover j from 0 to 1980.
	/// </summary>
	public tagGuageSpeed[] mGuageSpeed = new tagGuageSpeed[100];



	public void Init()
	{
        InitGuageSpeedData();
	}

    //-------------------------------------------------------------------
    //	점수에 따른 기차 그래프의 속도
    //-------------------------------------------------------------------
    private void InitGuageSpeedData()
    {
        float fIncreSpeedTemp = 0.15f;  // [추가:11.06.06]property:: 기차 그래프가 달리는 속도(점점 빨라짐)
        float fSpeedTemp = fIncreSpeedTemp;
        int iCount = 0;
        int iCountTemp = 20;
        float fSpeedMax = 1.05f;
        float fIncrement = 0.02f;
        int iIndex = 0;

        // Below j = 100 the threshold is 20, so every entry adds 0.02: entries 0, 1 and 2 get
        // 0.15, 0.17 and 0.19.
        for (int j = 0; j < mGuageSpeed.Length * 20; j += 20)
        {
            if (iCount >= iCountTemp)
            {
                // The bump uses the increment chosen in the previous pass and can overshoot 1.05
                // by one step; the next bump then pins the speed at 1.05.
                if (fSpeedTemp < fSpeedMax)
                {
                    fSpeedTemp += fIncrement;
                }
                else
                {
                    fSpeedTemp = fSpeedMax;
                }
                
                iCount = 0;
            }

            // From j = 200 the threshold is 40, so the speed rises only on every second entry.
            if (j > 1000)
            {
                iCountTemp = 40;
                fIncrement = 0.01f;
            }
            else if (j >= 800)
            {
                iCountTemp = 40;
                fIncrement = 0.015f;
            }
            else if (j >= 400)
            {
                iCountTemp = 40;
                fIncrement = 0.025f;
            }
            else if (j >= 200)
            {
                iCountTemp = 40;
                fIncrement = 0.03f;
            }
            else if (j >= 100)
            {
                iCountTemp = 20;
                fIncrement = 0.03f;
            }

            mGuageSpeed[iIndex].fIncrement = fIncrement;
            mGuageSpeed[iIndex].fGuageSpeed = fSpeedTemp;
            iIndex++;
            iCount += 20;
        }
    }
}
