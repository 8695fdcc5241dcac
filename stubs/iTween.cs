// Stands in for the iTween tweening plug-in: RotateTo turns the given Euler axes over time.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float time, done;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	// Replaces the tween running on target.
	public static void RotateTo(GameObject target, Hashtable args)
	{
		var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = tween.to = target.transform.eulerAngles;
		if (args["x"] is float x) tween.to.x = x;
		if (args["y"] is float y) tween.to.y = y;
		tween.time = (float)args["time"];
		tween.done = 0;
	}

	void Update()
	{
		done = System.MathF.Min(1, done + Time.deltaTime / time);
		transform.eulerAngles = Vector3.Lerp(from, to, done);
	}
}
