// Stand-in for the engine's AudioSource: playing prints the clip's name.
using System;

namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play() {
			Console.WriteLine("[audio] " + clip.name);
		}
	}
}
