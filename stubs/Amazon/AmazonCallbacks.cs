// Stand-in for the SDKs' native callbacks: a hidden object, made on first use, that runs each queued answer in its Update on a later frame than the request's.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

internal class AmazonCallbacks : MonoBehaviour {
	private static AmazonCallbacks s_instance;
	private static List<(int frame, Action answer)> s_queue = new List<(int, Action)>();

	internal static void Later(Action answer) {
		if (s_instance == null) {
			s_instance = new GameObject("AmazonCallbacks").AddComponent<AmazonCallbacks>();
		}
		s_queue.Add((Time.frameCount, answer));
	}

	void Update() {
		var due = s_queue.Where(q => q.frame < Time.frameCount).ToArray();
		s_queue.RemoveAll(q => q.frame < Time.frameCount);
		foreach (var queued in due) {
			queued.answer();
		}
	}
}
