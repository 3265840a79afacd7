/*
 * Each MoveCloud call shifts both cloud panels left by 0.15 × fSpeed along their own x axis. When
 * one panel passes −12.8, the two are swapped so they tile without a gap.
 */
using UnityEngine;

// 구름 배경

public class CloudMove : MonoBehaviour {

	public GameObject[] CloudBGArray;
	Vector3 CloudeScrollSpeed = Vector3.zero;

	/// - 초기화
	void Start () 
	{
		CloudeScrollSpeed = new Vector3 (-0.15f, 0.0f, 0.0f);
	}

    /// - 구름 위치 갱신
	public void MoveCloud(float fSpeed)
	{
		for (int i = 0; i < CloudBGArray.Length; i++) 
		{
			CloudBGArray[i].transform.Translate(CloudeScrollSpeed * fSpeed,Space.Self);
		}


		// Expects exactly two panels. The one that passed −12.8 jumps to 12.8 and the other snaps
		// to 0, so any overshoot is dropped.
		if (CloudBGArray[0].transform.localPosition.x <= -12.8) 
		{
			CloudBGArray[0].transform.localPosition = new Vector3(12.8f, CloudBGArray[0].transform.localPosition.y, CloudBGArray[0].transform.localPosition.z);
			CloudBGArray[1].transform.localPosition = new Vector3(0.0f, CloudBGArray[1].transform.localPosition.y, CloudBGArray[1].transform.localPosition.z);
		}
		else if (CloudBGArray[1].transform.localPosition.x <= -12.8) 
		{
			CloudBGArray[0].transform.localPosition = new Vector3(0.0f, CloudBGArray[0].transform.localPosition.y, CloudBGArray[0].transform.localPosition.z);
			CloudBGArray[1].transform.localPosition = new Vector3(12.8f, CloudBGArray[1].transform.localPosition.y, CloudBGArray[1].transform.localPosition.z);
		}
	}
}
