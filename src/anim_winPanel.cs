/*
 * Tints the panel image on enable and shows the LookAdvertising button. While win is set, the hue
 * cycles at 30 degrees per second, one full loop every 12 s, with alpha fixed at 0.75.
 */
using UnityEngine;
using UnityEngine.UI;

public class anim_winPanel : MonoBehaviour {
	public bool win;

	private float f;

	private Color c;

	private Image img;
	// Use this for initialization
	void OnEnable () {
		img = GetComponent<Image>();

		c = Color.HSVToRGB(f/360, 0.5f, 1f);
		c.a = 0.75f;
		img.color = c;

        LookAdvertising.Instance.OpenButton();
    }

	void LateUpdate()
	{
		if(win)
		{
			f += Time.deltaTime*30;
			if(f >= 360)
				f = 0;

			c = Color.HSVToRGB(f/360, 0.5f, 1f);
			c.a = 0.75f;
			img.color = c;
		}
	}
}
