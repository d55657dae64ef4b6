// Small working replacement for the iTween tween library and its iTweenPath component, written from their callers.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using N = System.Numerics;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInSine,
		easeOutSine,
		easeInOutSine,
		easeOutBounce
	}

	Hashtable args;
	PropertyInfo property;
	N.Vector3[] points;
	float elapsed;

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Add(target, args, "position", "localPosition");
	}
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Add(target, args, "eulerAngles", "localEulerAngles");
	}
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Add(target, args, "localScale", "localScale");
	}
	public static void Stop(GameObject target)
	{
		while (target.GetComponent(typeof(iTween)) is iTween tween)
		{
			Destroy(tween);
		}
	}
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}
	static void Add(GameObject target, Hashtable args, string world, string local)
	{
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		tween.property = typeof(Transform).GetProperty(tween.args["islocal"] is true ? local : world);
	}
	float Get(string key) => args[key] == null ? 0 : Convert.ToSingle(args[key]);

	public void Update()
	{
		elapsed += Time.deltaTime;
		float run = elapsed - Get("delay");
		if (run < -0.001f)
		{
			return;
		}
		if (points == null)
		{
			N.Vector3 from = (Vector3)property.GetValue(transform);
			if (property.Name.EndsWith("Angles"))
			{
				from = new N.Vector3(Wrap(from.X), Wrap(from.Y), Wrap(from.Z));
			}
			N.Vector3 to = new N.Vector3(args["x"] == null ? from.X : Get("x"), args["y"] == null ? from.Y : Get("y"), args["z"] == null ? from.Z : Get("z"));
			points = args["path"] is Vector3[] path ? path.Select(p => (N.Vector3)p).Prepend(from).ToArray() : new[] { from, to };
		}
		bool done = run >= Get("time") - 0.001f;
		// A missing "easetype" throws here, where iTween falls back to a default ease.
		float along = Ease(Enum.Parse<EaseType>(args["easetype"].ToString()), done ? 1 : Math.Max(run, 0) / Get("time"));
		property.SetValue(transform, (Vector3)At(along));
		if (done)
		{
			Destroy(this);
			if (args["onComplete"] != null)
			{
				gameObject.SendMessage((string)args["onComplete"]);
			}
		}
	}
	N.Vector3 At(float along)
	{
		// A path is followed along straight segments at constant speed by distance, whereas iTween
		// moves along a curved spline through the nodes.
		float left = along * Enumerable.Range(1, points.Length - 1).Sum(i => N.Vector3.Distance(points[i - 1], points[i]));
		for (int i = 1; i < points.Length; i++)
		{
			float length = N.Vector3.Distance(points[i - 1], points[i]);
			if (left <= length || i == points.Length - 1)
			{
				return N.Vector3.Lerp(points[i - 1], points[i], length > 0 ? left / length : 1);
			}
			left -= length;
		}
		return points[0];
	}
	static float Wrap(float angle) => angle > 180 ? angle - 360 : angle;
	static float Ease(EaseType ease, float p)
	{
		switch (ease)
		{
			case EaseType.easeInSine:
				return 1 - MathF.Cos(p * MathF.PI / 2);
			case EaseType.easeOutSine:
				return MathF.Sin(p * MathF.PI / 2);
			case EaseType.easeInOutSine:
				return (1 - MathF.Cos(p * MathF.PI)) / 2;
			case EaseType.easeOutBounce:
				float[] starts = { 0, 1.5f, 2.25f, 2.625f };
				float[] lifts = { 0, 0.75f, 0.9375f, 0.984375f };
				int i = p < 1 / 2.75f ? 0 : p < 2 / 2.75f ? 1 : p < 2.5f / 2.75f ? 2 : 3;
				float q = p - starts[i] / 2.75f;
				return 7.5625f * q * q + lifts[i];
		}
		return p;
	}
}

public class iTweenPath : MonoBehaviour
{
	public string pathName;
	public Vector3[] nodes;

	public static Vector3[] GetPath(string requestedName)
	{
		return GameObject.all.Select(g => g.GetComponent(typeof(iTweenPath)) as iTweenPath).First(p => p != null && p.pathName == requestedName).nodes;
	}
}
