/*
 * Each frame, reads the "Language" preference and gives the button its Russian image and pressed
 * sprite when the value is "Russian". Any other value, or none, gives the English pair.
 */
using UnityEngine;
using UnityEngine.UI;

public class Language : MonoBehaviour {
	public Sprite Russian;
	public Sprite English;

	public Sprite RussianLight;
	public Sprite EnglishLight;

	/// <summary>
	/// Only pressedSprite is set, so the other states in the copy assigned to the Button stay
	/// unset.
	/// </summary>
	private SpriteState st;

	private void Update () {
		if (PlayerPrefs.GetString ("Language") == "Russian") {
			GetComponent<Image> ().sprite = Russian;
			st.pressedSprite = RussianLight;

			GetComponent<Button> ().spriteState = st;
		} else {
			GetComponent<Image> ().sprite = English;
			st.pressedSprite = EnglishLight;

			GetComponent<Button> ().spriteState = st;
		}

	}
}
