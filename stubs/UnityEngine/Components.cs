// Stand-in for the Unity engine: components that hold what they are told, the animator's
// parameters, sound as printed clip names, and the camera's straight-down ray.
using System;
using System.Collections.Generic;

namespace UnityEngine {

    public class Light : Behaviour {
        public Color color = Color.white;
        public float intensity = 1.0f;
    }

    public class Material : Object {
        internal Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string propertyName, float value) {
            floats[propertyName] = value;
        }
    }

    public class SkinnedMeshRenderer : Component {
        public bool enabled = true;
    }

    public class LineRenderer : Component {
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) {
            positions[index] = position;
        }
    }

    public class ParticleSystem : Component {
        public bool loop = true;
        public float duration = 5.0f;
        public float startLifetime = 5.0f;
    }

    public class AudioClip : Object {
    }

    /// <summary>
    /// The speakers: each clip played is printed by name.
    /// </summary>
    public class AudioSource : Component {
        public void PlayOneShot(AudioClip clip) {
            Console.WriteLine("Sound: " + clip.name);
        }
    }

    /// <summary>
    /// No controller asset exists: the current state is the one last given by Play, and parameters
    /// are only held.
    /// </summary>
    public class Animator : Behaviour {
        public string state = "";
        public SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();

        public static int StringToHash(string name) {
            uint hash = 2166136261;
            foreach (char c in name) {
                hash = (hash ^ c) * 16777619;
            }
            return (int)hash;
        }

        public void Play(string stateName) {
            state = stateName;
        }

        public void SetTrigger(string name) {
            parameters[name] = true;
        }

        public void SetBool(string name, bool value) {
            parameters[name] = value;
        }

        public void SetFloat(string name, float value) {
            parameters[name] = value;
        }

        public float GetFloat(string name) {
            return parameters.TryGetValue(name, out object value) ? (float)value : 0.0f;
        }

        public bool IsInTransition(int layerIndex) {
            return false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
            return new AnimatorStateInfo { fullPathHash = StringToHash("Base Layer." + state), state = state };
        }
    }

    public struct AnimatorStateInfo {
        internal string state;
        public int fullPathHash;

        public bool IsName(string name) {
            return name == state;
        }
    }

    /// <summary>
    /// Looks straight down: the screen's centre (400, 300) is under the camera, a hundred pixels to a
    /// unit, screen x along world x and screen y along world z.
    /// </summary>
    public class Camera : Behaviour {
        public static Camera main {
            get {
                GameObject go = Engine.objects.Find(o => o.activeInHierarchy && o.tag == "MainCamera" && o.GetComponent<Camera>() && o.GetComponent<Camera>().enabled);
                return go?.GetComponent<Camera>();
            }
        }

        public Ray ScreenPointToRay(Vector3 pos) {
            return new Ray(transform.position + new Vector3((pos.x - 400) / 100, 0, (pos.y - 300) / 100), -Vector3.up);
        }
    }
}

namespace UnityEngine.UI {

    public class Text : Component {
        public string text = "";
    }
}
