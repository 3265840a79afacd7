using UnityEngine;

/// <summary>
/// One bridge tile as GetBridgePos reports it.
/// </summary>
public struct BrigeInfo
{
    public Vector3 vPos;
    public bool ative;
    public GameObject goWall;
    public GameObject goTargetSpr;
    public GameObject goEffect;
    public bool bGuage;
}
