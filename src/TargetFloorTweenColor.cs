/*
 * Makes a tk2d sprite's colour swing back and forth between its starting colour and targetColor,
 * without end. Start gives iTween a ping-pong value tween that lasts tweenDuration seconds, and
 * OnColorUpdated writes each interpolated colour back to the sprite.
 */
using UnityEngine;

public class TargetFloorTweenColor : MonoBehaviour 
{
	public tk2dSprite targetSpriteRenderer;
	public Color targetColor = Color.cyan; 
	public float tweenDuration = 1; //In seconds

	// Use this for initialization
	void Start () 
	{
	    iTween.ValueTo (targetSpriteRenderer.gameObject, iTween.Hash("from", targetSpriteRenderer.color,
	                                                             "to", targetColor,
	                                                             "time", tweenDuration,
		                                                             "onupdate", "OnColorUpdated", 
		                                                             "looptype", "pingPong")
	                );
	}

	private void OnColorUpdated(Color color)
	{
		targetSpriteRenderer.color = color;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
