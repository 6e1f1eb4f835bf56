// Stand-in for the Unity engine's components (UnityEngine, UnityEngine.AI, UnityEngine.UI):
// animator parameters and IK goals, a navigation agent that walks to its destination, sound,
// particles, lights, renderers and materials, and the UI's text, buttons, images and sliders.
// Nothing is drawn or played; each keeps the state the scripts set.
using System.Collections.Generic;

namespace UnityEngine {

	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public class Animator : Behaviour {

		Dictionary<string, object> parameters = new Dictionary<string, object>();
		Vector3[] ikPositions = new Vector3[4];
		Quaternion[] ikRotations = new Quaternion[4];
		float[] ikWeights = new float[4];

		public float speed = 1;

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && (bool)v; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out var v) ? (int)v : 0; }

		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikWeights[(int)goal] = value; }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPositions[(int)goal] = goalPosition; }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ikRotations[(int)goal] = goalRotation; }
		public Vector3 GetIKPosition(AvatarIKGoal goal) { return ikPositions[(int)goal]; }
	}

	public class AudioSource : Behaviour {
		public void Play() { }
	}

	public class AudioListener : Behaviour {
	}

	public class Light : Behaviour {
	}

	public class ParticleSystem : Component {

		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object {
	}

	public class Sprite : Object {
	}

	public class Renderer : Component {

		public bool enabled = true;
		public Material[] materials = new Material[1];

		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class MeshRenderer : Renderer {
	}

	public class SkinnedMeshRenderer : Renderer {
	}

	public class LineRenderer : Renderer {
		public void SetPosition(int index, Vector3 position) { }
	}
}

namespace UnityEngine.AI {

	/// <summary>
	/// Walks its object straight toward the destination at its speed while enabled, and stops at
	/// stoppingDistance from it.
	/// </summary>
	public class NavMeshAgent : Behaviour {

		public float speed = 3.5f;
		public float stoppingDistance;
		public Vector3 destination;
		bool hasPath;

		public bool SetDestination(Vector3 target) {
			destination = target;
			hasPath = true;
			return true;
		}

		void Update() {
			Vector3 left = destination - transform.position;
			float step = System.Math.Min(speed * Time.deltaTime, left.magnitude - stoppingDistance);
			if (hasPath && step > 0) {
				transform.position += left.normalized * step;
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}

	public class Button : Component {
		public bool interactable = true;
	}

	public class Image : Component {
		public Sprite sprite;
	}

	/// <summary>Keeps its value between minValue and maxValue, as Unity does.</summary>
	public class Slider : Component {

		float current;

		public float minValue = 0;
		public float maxValue = 1;

		public float value { get { return current; } set { current = System.Math.Clamp(value, minValue, maxValue); } }
	}
}
