/*
 * Gathers tuning constants for play time, gauges, fever mode, ads, rewards and per-level speed in
 * one static class, plus two static values set when the class initializes.
 */
using UnityEngine;


static class GameDefines  {
	// constants
    public const float fBasicPlayTime = 15f;
    public const float fGuageTime = 0.06666667f;
    public const float nAddGuage = 0.33333334f;

    public const int MaxTouchPerSecond = 25;

    public const float fAddMoveGuage = 0.13F;
    public const int nMaxFeverConut = 200;
    public const int nTimeStopCount = 100;
    public const float fMaxFeverTime = 3F;

    public const int nDistanceCoin = 20;

    // 5회마다 전면
    public const int nInterstitialCount = 5;

    public const float fFeverGuageAdd = 0.005F;
    public const int nStartBridgeIndex = 15;


    public const int GAMETEST = 1;

    public const int nHeroMoiveCount = 40;

    public const int nAdsMovieScore = 500;
    public const int nAdsMovieCoin = 200;
    public const float fAdsMoveBonus = 0.5F;

    public const int nPostWallExp = 30;
    public const int nFeedPostExp = 200;
    public const int nFeedPostCoin = 200;
    public const int nMaxMovieCont = 2;

    public const int nBuyAddExp = 200;
    public const int nBuyExpPrice = 180;


    public const int nState_Move = 1;
    public const int nState_Attack = 2;

    /// <summary>
    /// Speed factors fall as level rises, from 1.02 at level 1 to 0.95 at level 4.
    /// </summary>
    public const float fLVSpeed_1 = 1.02f;
    public const float fLVSpeed_2 = 1f;
    public const float fLVSpeed_3 = 0.97f;
    public const float fLVSpeed_4 = 0.95f;
    // variables
    public static float fMaxPlayTime = fBasicPlayTime;
    /// <summary>
    /// Computed once when the class initializes, as 1 / 15 ≈ 0.0667, so assigning fMaxPlayTime
    /// later does not update this value.
    /// </summary>
    public static float fGuageBarTime = 1f / GameDefines.fMaxPlayTime;


}
