/*
 * Pop-in animation that runs on every enable: the scale drops to zero, grows to 1.2 at 7.5 per
 * second (0.16 s), then settles to 1 at 3.75 per second (about 0.05 s).
 */
using UnityEngine;

public class anim_Popup : MonoBehaviour {
	private Transform tr;
	bool up;
	bool down;

	private void Awake() 
	{
		tr = transform;
	}
	void OnEnable () {
		transform.localScale = Vector3.zero;
		up = true;
	}
	
	void Update () 
	{
		if(up)
		{
			transform.localScale = Vector3.MoveTowards(tr.localScale,Vector3.one*1.2f,Time.deltaTime*7.5f);
			if(transform.localScale == new Vector3(1.2f,1.2f,1.2f))
			{
				up = false;
				down = true;
			}
		}
		if(down)
		{
			transform.localScale = Vector3.MoveTowards(tr.localScale,Vector3.one*1f,Time.deltaTime*3.75f);
			if(transform.localScale == Vector3.one)
			{
				down = false;
			}
		}
	}
}
