// Stand-in for the iTween plug-in: move, rotate and fade tweens run by a component on the tweened
// object each frame, plus camera fades (an overlay object holding a texture and an alpha).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only two ease types here; the real iTween has many more, and any other name makes Launch's
	/// Enum.Parse throw.
	/// </summary>
	public enum EaseType { linear, easeInOutSine }

	enum Kind { Move, Rotate, Fade }

	const string FadeName = "iTween Camera Fade";
	static readonly List<iTween> running = new List<iTween>();

	/// <summary>Every running tween (camera fades included).</summary>
	public static List<iTween> tweens
	{
		get
		{
			running.RemoveAll(t => t == null || t.target == null);
			return running;
		}
	}

	Kind kind;
	GameObject target;
	Hashtable args;
	float time, delay, elapsed;
	EaseType ease;
	bool started, done;
	Vector3[] points;
	float length;
	bool local;
	Vector3 euler0;
	float y0, y1, yEnd;
	Renderer[] rends;
	float[] alpha0;
	float alpha1;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		// An odd trailing argument is dropped here, whereas the real iTween.Hash logs an error and
		// returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			h[args[i]] = args[i + 1];
		}
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }

	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade); }

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		Launch(target, Hash("alpha", alpha, "time", time), Kind.Fade);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in tweens.ToArray())
		{
			if (t.target == target) t.Kill();
		}
	}

	public static int Count(GameObject target)
	{
		int n = 0;
		foreach (iTween t in tweens)
		{
			if (t.target == target) n++;
		}
		return n;
	}

	public static Texture2D CameraTexture(Color color)
	{
		Texture2D tex = new Texture2D(4, 4);
		for (int x = 0; x < 4; x++)
		{
			for (int y = 0; y < 4; y++) tex.SetPixel(x, y, color);
		}
		tex.Apply();
		return tex;
	}

	public static void CameraFadeAdd() { CameraFadeAdd(null); }

	/// <summary>Makes the overlay (alpha 0) if there is none; an existing one takes the given texture.</summary>
	public static void CameraFadeAdd(Texture2D texture)
	{
		GameObject go = GameObject.Find(FadeName);
		if (go == null)
		{
			go = new GameObject(FadeName);
			Renderer r = go.AddComponent<Renderer>();
			r.material.mainTexture = texture != null ? texture : CameraTexture(Color.black);
			SetAlpha(r, 0f);
		}
		else if (texture != null)
		{
			go.renderer.material.mainTexture = texture;
		}
	}

	public static void CameraFadeTo(float amount, float time) { CameraFadeTo(Hash("amount", amount, "time", time)); }

	public static void CameraFadeTo(Hashtable args)
	{
		GameObject go = GameObject.Find(FadeName);
		if (go != null) Launch(go, args, Kind.Fade);
	}

	public static void CameraFadeFrom(float amount, float time) { CameraFadeFrom(Hash("amount", amount, "time", time)); }

	/// <summary>Sets the overlay alpha to amount at once and fades back to the alpha it had.</summary>
	public static void CameraFadeFrom(Hashtable args)
	{
		GameObject go = GameObject.Find(FadeName);
		if (go == null) return;
		Hashtable h = Clean(args);
		float old = go.renderer.material.color.a;
		SetAlpha(go.renderer, Num(h, "amount", Num(h, "alpha", old)));
		h["alpha"] = old;
		h.Remove("amount");
		Launch(go, h, Kind.Fade);
	}

	static Hashtable Clean(Hashtable args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		if (args != null)
		{
			foreach (DictionaryEntry e in args) h[e.Key.ToString()] = e.Value;
		}
		return h;
	}

	static float Num(Hashtable h, string key, float fallback)
	{
		return h[key] != null ? Convert.ToSingle(h[key], CultureInfo.InvariantCulture) : fallback;
	}

	static void SetAlpha(Renderer r, float a)
	{
		Color c = r.material.color;
		c.a = a;
		r.material.color = c;
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (target == null) return;
		foreach (iTween t in tweens.ToArray())
		{
			if (t.target == target && t.kind == kind) t.Kill();
		}
		Hashtable h = Clean(args);
		iTween tw = target.AddComponent<iTween>();
		tw.target = target;
		tw.kind = kind;
		tw.args = h;
		tw.time = Num(h, "time", 1f);
		tw.delay = Num(h, "delay", 0f);
		object e = h["easetype"];
		tw.ease = e is EaseType ? (EaseType)e : e is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)e, true) : EaseType.linear;
		running.Add(tw);
	}

	void Update()
	{
		if (done) return;
		if (target == null)
		{
			Kill();
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started)
		{
			started = true;
			Begin();
		}
		float t = time <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / time);
		Apply(ease == EaseType.easeInOutSine ? -0.5f * (MathF.Cos(MathF.PI * t) - 1f) : t, t >= 1f);
		if (t >= 1f) Complete();
	}

	// Start values are read when the delay is over.
	void Begin()
	{
		Transform tr = target.transform;
		bool bySpeed = args["speed"] != null;
		float speed = Num(args, "speed", 0f);
		if (kind == Kind.Move)
		{
			Vector3[] path = args["path"] as Vector3[];
			if (path == null) path = new Vector3[] { args["position"] != null ? (Vector3)args["position"] : tr.position };
			points = new Vector3[path.Length + 1];
			points[0] = tr.position;
			Array.Copy(path, 0, points, 1, path.Length);
			length = 0f;
			for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1], points[i]);
			if (bySpeed) time = speed > 0f ? length / speed : 0f;
		}
		else if (kind == Kind.Rotate)
		{
			local = args["islocal"] is bool && (bool)args["islocal"];
			euler0 = local ? tr.localEulerAngles : tr.eulerAngles;
			y0 = euler0.y;
			// Only y is rotated toward here; the real RotateTo also takes x, z and a rotation
			// argument.
			y1 = Num(args, "y", y0);
			yEnd = y0 + Mathf.DeltaAngle(y0, y1);
			if (bySpeed) time = speed > 0f ? Math.Abs(yEnd - y0) / speed : 0f;
		}
		else
		{
			rends = target.GetComponentsInChildren<Renderer>();
			alpha0 = new float[rends.Length];
			for (int i = 0; i < rends.Length; i++) alpha0[i] = rends[i].material.color.a;
			alpha1 = Num(args, "alpha", Num(args, "amount", 0f));
		}
	}

	void Apply(float f, bool end)
	{
		Transform tr = target.transform;
		if (kind == Kind.Move)
		{
			tr.position = end ? points[points.Length - 1] : PointAt(f * length);
		}
		else if (kind == Kind.Rotate)
		{
			Vector3 e = new Vector3(euler0.x, end ? y1 : y0 + (yEnd - y0) * f, euler0.z);
			if (local) tr.localEulerAngles = e;
			else tr.eulerAngles = e;
		}
		else
		{
			for (int i = 0; i < rends.Length; i++)
			{
				if (rends[i] != null) SetAlpha(rends[i], end ? alpha1 : alpha0[i] + (alpha1 - alpha0[i]) * f);
			}
		}
	}

	/// <summary>
	/// Paths are followed in straight segments here, while the real iTween moves along a curve
	/// through the path points.
	/// </summary>
	Vector3 PointAt(float d)
	{
		for (int i = 1; i < points.Length; i++)
		{
			float seg = Vector3.Distance(points[i - 1], points[i]);
			if (d <= seg && seg > 0f) return Vector3.Lerp(points[i - 1], points[i], d / seg);
			d -= seg;
		}
		return points[points.Length - 1];
	}

	void Complete()
	{
		Kill();
		string method = args["oncomplete"] as string;
		if (method == null) return;
		GameObject to = args["oncompletetarget"] != null ? args["oncompletetarget"] as GameObject : target;
		if (to == null) return;
		if (args.ContainsKey("oncompleteparams")) to.SendMessage(method, args["oncompleteparams"]);
		else to.SendMessage(method);
	}

	void Kill()
	{
		done = true;
		running.Remove(this);
		if (this != null) Destroy(this);
	}
}
