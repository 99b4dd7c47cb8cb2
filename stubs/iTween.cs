// Small working replacement for the iTween package, written from blackFadeIntro's calls: Hash and
// ValueTo with from, to, time, onUpdate and easetype. The tween is a component on the target that,
// each Update of the loop, sends onUpdate with the eased value and ends exactly at "to".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	// easeOutQuad is the only ease the scripts ask for, so it is the one applied
	public enum EaseType { easeOutQuad }

	float from;
	float to;
	float time;
	float elapsed;
	string onUpdate;

	public static Hashtable Hash(params object[] args){
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args){
		iTween tween = target.AddComponent<iTween>();
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
		tween.time = Convert.ToSingle(args["time"]);
		tween.onUpdate = (string)args["onUpdate"];
	}

	void Update(){
		elapsed += Time.deltaTime;
		if (elapsed >= time){
			gameObject.SendMessage(onUpdate, to);
			Destroy(this);
			return;
		}
		float t = elapsed / time;
		gameObject.SendMessage(onUpdate, from + (to - from) * t * (2 - t));
	}
}
