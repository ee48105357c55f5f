// A plain stand-in for the Unity engine: camera, sound, animator and UI image. It draws nothing and
// has no sound device: each clip started is written as a line to standard output, and the animator
// only keeps the values it is told.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Camera : Component {

		/// <summary>
		/// The Camera of the active object tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);
	}

	public class AudioClip : Object {

		public readonly float length;

		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Component {

		public AudioClip clip;
		public bool loop;
		float playedAt = float.NegativeInfinity;

		/// <summary>
		/// True while looping, or until the clip's length has passed since Play.
		/// </summary>
		public bool isPlaying => clip != null && playedAt > float.NegativeInfinity && (loop || Time.time < playedAt + clip.length);

		public void Play() {
			playedAt = Time.time;
			Report(loop ? "song" : "play", clip);
		}

		public void PlayOneShot(AudioClip oneShot, float volumeScale) => Report("one-shot at volume " + volumeScale, oneShot);

		void Report(string how, AudioClip played) => Console.WriteLine("sound " + gameObject.name + ": " + how + " " + played?.name);
	}

	public class Animator : Component {

		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetBool(string name, bool value) => bools[name] = value;

		public void SetTrigger(string name) => bools[name] = true;

		public void SetFloat(string name, float value) => floats[name] = value;

		public bool GetBool(string name) => bools.GetValueOrDefault(name);

		public float GetFloat(string name) => floats.GetValueOrDefault(name);
	}
}

namespace UnityEngine.UI {

	public class Image : Component {

		public Color color = new Color(1, 1, 1, 1);
	}
}
