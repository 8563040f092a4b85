using UnityEngine;
using System.Collections;

/// <summary>
/// Red pain overlay, instantiated from a prefab. FadeIn shows the texture over the whole screen in
/// that colour, fades it out over the time, then destroys its object.
/// </summary>
public class PainFade : MonoBehaviour {

	Color color;
	Texture2D texture;

	public void FadeIn(Color fadeColor, Texture2D fadeTexture, float time)
	{
		color = fadeColor;
		texture = fadeTexture;
		StartCoroutine (Fade (time));
	}

	IEnumerator Fade(float time)
	{
		float alpha = color.a;
		for (float t = 0; t < time; t += Time.deltaTime) {
			color.a = alpha * (1 - t / time);
			yield return null;
		}
		Destroy (gameObject);
	}

	void OnGUI()
	{
		if (texture != null) {
			GUI.color = color;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), texture);
		}
	}
}
