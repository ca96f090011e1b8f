/*
 * Picks canvas scaling by camera aspect: an aspect floored to one decimal at or below 0.5 (for
 * example 0.5625) matches width, and wider screens match height.
 */
using UnityEngine;
using UnityEngine.UI;

public class scr_Canvas : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		CanvasScaler _scaler = gameObject.GetComponent<CanvasScaler>();
		if(Mathf.Floor(Camera.main.aspect*10)/10 <= Mathf.Floor(5.625f)/10) //768/1320 =~ 
			_scaler.matchWidthOrHeight = 0;
		else
			_scaler.matchWidthOrHeight = 1;
		
	}
}
