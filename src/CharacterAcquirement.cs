/*
 * Positions the object above bridge nPosIndex + nStartBridgeIndex, at x = 1.28 × that index +
 * 0.74.
 */
using UnityEngine;

// 캐릭터 배치

public class CharacterAcquirement : MonoBehaviour 
{
	public int nPosIndex;

	int nCountPos;
	float fBridgeSzieX = 1.28f;

	/// - 초기화
	void Start () 
	{
		nCountPos = nPosIndex;
		nCountPos += GameDefines.nStartBridgeIndex;
		transform.position = new Vector3 (fBridgeSzieX * nCountPos + 0.74f, 1.85f, 0.0f);
	}
}
