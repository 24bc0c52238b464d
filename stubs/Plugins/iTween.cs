// Stand-in for the iTween plug-in: the camera fade (CameraFadeAdd, CameraFadeFrom, CameraFadeTo),
// FadeTo on a renderer's alpha, and Hash. Written from this project's calls.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static GameObject cameraFade;

	GUITexture fadeTexture;
	Renderer fadeRenderer;
	float fromAlpha, toAlpha, duration, elapsed;
	bool ignoreTimeScale;

	/// <summary>
	/// Makes the full-screen fade object "iTween Camera Fade", clear, or gives the one there is.
	/// </summary>
	public static GameObject CameraFadeAdd(Texture2D texture)
	{
		if (cameraFade != null)
		{
			return cameraFade;
		}
		cameraFade = new GameObject("iTween Camera Fade");
		GUITexture g = cameraFade.AddComponent<GUITexture>();
		g.texture = texture;
		g.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		g.color = new Color(0.5f, 0.5f, 0.5f, 0f);
		return cameraFade;
	}

	/// <summary>
	/// Starts the fade at that alpha and fades it out over time seconds.
	/// </summary>
	public static void CameraFadeFrom(float amount, float time)
	{
		if (cameraFade == null)
		{
			return;
		}
		GUITexture g = cameraFade.guiTexture;
		g.color = new Color(g.color.r, g.color.g, g.color.b, amount);
		Begin(cameraFade, g, null, amount, 0f, time, false);
	}

	/// <summary>
	/// Fades the screen to that alpha over time seconds.
	/// </summary>
	public static void CameraFadeTo(float amount, float time)
	{
		if (cameraFade == null)
		{
			return;
		}
		GUITexture g = cameraFade.guiTexture;
		Begin(cameraFade, g, null, g.color.a, amount, time, false);
	}

	/// <summary>
	/// Tweens the alpha of the object's renderer: "alpha", "time", "ignoretimescale".
	/// </summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		Renderer r = target.renderer;
		float alpha = System.Convert.ToSingle(args["alpha"]);
		float time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		bool ignore = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		Begin(target, null, r, r.material.color.a, alpha, time, ignore);
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	static void Begin(GameObject target, GUITexture g, Renderer r, float from, float to, float time, bool ignoreTimeScale)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.fadeTexture = g;
		tween.fadeRenderer = r;
		tween.fromAlpha = from;
		tween.toAlpha = to;
		tween.duration = time;
		tween.elapsed = 0f;
		tween.ignoreTimeScale = ignoreTimeScale;
		if (time <= 0f)
		{
			tween.Apply(to);
		}
	}

	void Apply(float alpha)
	{
		if (fadeTexture != null)
		{
			Color c = fadeTexture.color;
			fadeTexture.color = new Color(c.r, c.g, c.b, alpha);
		}
		if (fadeRenderer != null)
		{
			Color c = fadeRenderer.material.color;
			fadeRenderer.material.color = new Color(c.r, c.g, c.b, alpha);
		}
	}

	void Update()
	{
		if (duration <= 0f)
		{
			return;
		}
		elapsed += ignoreTimeScale ? EngineHost.FrameTime : Time.deltaTime;
		Apply(Mathf.Lerp(fromAlpha, toAlpha, elapsed / duration));
		if (elapsed >= duration)
		{
			duration = 0f;
		}
	}
}
