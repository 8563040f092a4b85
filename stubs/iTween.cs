// A plain stand-in for iTween, a tweening library that no registry here serves: only its camera fade,
// a full-screen overlay whose alpha is tweened in game time. Nothing is drawn.
using UnityEngine;

public class iTween : MonoBehaviour
{
	static iTween fade;
	float alpha, target, speed;

	public static void CameraFadeAdd()
	{
		if (!fade) fade = new GameObject("iTween Camera Fade").AddComponent<iTween>();
	}

	public static void CameraFadeTo(float amount, float time)
	{
		if (fade) fade.Tween(fade.alpha, amount, time);
	}

	public static void CameraFadeFrom(float amount, float time)
	{
		if (fade) fade.Tween(amount, 0, time);
	}

	void Tween(float from, float to, float time)
	{
		alpha = from;
		target = to;
		speed = System.Math.Abs(to - from) / time;
	}

	void Update()
	{
		float step = speed * Time.deltaTime;
		alpha = System.Math.Abs(target - alpha) <= step ? target : alpha + System.Math.Sign(target - alpha) * step;
	}
}
