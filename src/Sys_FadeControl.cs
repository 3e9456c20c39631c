using UnityEngine;

/// <summary>
/// Draws a full-screen colour that goes from one colour to another over a time, then keeps the last.
/// </summary>
public class Sys_FadeControl : MonoBehaviour {

	private Color fromColor = new Color(0f, 0f, 0f, 0f);
	private Color toColor = new Color(0f, 0f, 0f, 0f);
	private float fadeTime = 1f;
	private float startTime;

	/// <summary>Starts a fade from fromColor to toColor over the given seconds.</summary>
	public void fade(float seconds, Color from, Color to)
	{
		fadeTime = seconds;
		fromColor = from;
		toColor = to;
		startTime = Time.time;
	}

	void OnGUI()
	{
		GUI.color = Color.Lerp(fromColor, toColor, (Time.time - startTime) / fadeTime);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
		GUI.color = Color.white;
	}
}
