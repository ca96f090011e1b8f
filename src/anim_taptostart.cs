/*
 * Endless pulse between scale 1 and 1.05 at 0.5 per second, taking 0.1 s each way; up starts
 * false, so the first move is toward 1.
 */
using UnityEngine;

public class anim_taptostart : MonoBehaviour {
	private Transform tr;
	private bool up;

	// Use this for initialization
	void Start () {
		tr = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(up)
		{
			tr.localScale = Vector3.MoveTowards(tr.localScale,Vector3.one*1.05f,Time.deltaTime*0.5f);
			if(tr.localScale == Vector3.one*1.05f)
				up = false;
		}
		else
		{
			tr.localScale = Vector3.MoveTowards(tr.localScale,Vector3.one,Time.deltaTime*0.5f);
			if(tr.localScale == Vector3.one)
				up = true;
		}
	}
}
