// A small replacement for iTween: MoveTo and RotateTo move or turn an object over "time" seconds of
// frames, eased in and out along a sine, then send it the "oncomplete" message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { easeInOutSine }

	Vector3 from, to;
	bool turn;
	float time, elapsed;
	string oncomplete;

	public static void MoveTo(GameObject target, Hashtable args) => Add(target, args, target.transform.position, "position");
	public static void RotateTo(GameObject target, Hashtable args) => Add(target, args, target.transform.rotation.eulerAngles, "rotation");

	static void Add(GameObject target, Hashtable args, Vector3 from, string key) {
		var tween = target.AddComponent<iTween>();
		(tween.from, tween.to, tween.turn) = (from, (Vector3)args[key], key == "rotation");
		(tween.time, tween.oncomplete) = ((float)args["time"], (string)args["oncomplete"]);
	}

	void Update() {
		elapsed += Time.deltaTime;
		float done = Math.Min(elapsed / time, 1);
		var now = from + (to - from) * (float)((1 - Math.Cos(Math.PI * done)) / 2);
		if (turn) transform.rotation = Quaternion.Euler(now.x, now.y, now.z);
		else transform.position = now;
		if (done < 1) return;
		Destroy(this);
		gameObject.SendMessage(oncomplete);
	}
}
