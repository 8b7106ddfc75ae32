/*
 * Converts a 768x1024 pixel screen and a 63-pixel sprite into world units at 100 pixels per unit,
 * and logs the sprite's own pixels-per-unit.
 */
using UnityEngine;

public class Lv : MonoBehaviour
{
	public SpriteRenderer spr;
	public Sprite sr;
	
	private float PixelsPerUnit = 100.0f;
	private float ScreenResolutionX = 768.0f;
	private float ScreenResolutionY = 1024.0f;
	private int SpriteResolution = 63;
	private float ScreenResolutionInUnits_X;
	private float ScreenResolutionInUnits_Y;
	private float SpriteResolutionInUnits;
	private float SpritesFitting_X;
	private float SpritesFitting_Y;
	private float rect;

	void Start ()
	{
		ScreenResolutionInUnits_X =  ScreenResolutionX / PixelsPerUnit;
		ScreenResolutionInUnits_Y =  ScreenResolutionY / PixelsPerUnit;
		SpriteResolutionInUnits =    SpriteResolution / PixelsPerUnit;
		// 7.68 / 0.63 gives about 12.19 sprites across; 10.24 / 0.63 gives about 16.25 down.
		SpritesFitting_X = ScreenResolutionInUnits_X / SpriteResolutionInUnits;
		SpritesFitting_Y = ScreenResolutionInUnits_Y / SpriteResolutionInUnits;

		rect = sr.pixelsPerUnit;
		Debug.Log("Rect: " + rect);
	}

	void Update ()
	{
	
	}
}
