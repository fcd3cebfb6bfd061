// Stand-in for iTween (outside code): MoveTo at a speed, Stop, Hash, EaseType. Easing is linear here.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { easeOutQuad }

	Vector3 target;
	float speed;
	string oncomplete;
	object oncompleteparams;
	bool moving;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	// Moves target toward "position" at "speed" units a second; on arrival sends "oncomplete" with "oncompleteparams".
	public static void MoveTo(GameObject target, Hashtable args) {
		iTween tween = target.GetComponent<iTween>();
		if (tween == null)
			tween = target.AddComponent<iTween>();
		tween.target = (Vector3)args["position"];
		tween.speed = Convert.ToSingle(args["speed"]);
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompleteparams = args["oncompleteparams"];
		tween.moving = true;
	}

	public static void Stop(GameObject target) {
		iTween tween = target.GetComponent<iTween>();
		if (tween != null)
			tween.moving = false;
	}

	void Update() {
		if (!moving)
			return;
		float step = speed * Time.deltaTime;
		float distance = Vector3.Distance(transform.position, target);
		if (distance > step) {
			transform.position += (target - transform.position) * (step / distance);
			return;
		}
		transform.position = target;
		moving = false;
		if (oncomplete != null)
			gameObject.SendMessage(oncomplete, oncompleteparams);
	}
}
