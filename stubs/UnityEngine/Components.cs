// A stand-in for the Unity engine: the components and assets that the scripts use. Nothing is
// drawn or played; a played clip and a vibration write one line to the console.
using System;
using System.Linq;

namespace UnityEngine {
    public class Camera : Component {
        public static Camera main => Host.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);
    }

    public class Collider : Component { }

    public class ParticleSystem : Component {
        public class ForceOverLifetimeModule {
            public float x;
        }

        public struct MinMaxCurve {
            public float constant;
        }

        public class MainModule {
            public int maxParticles;
            public MinMaxCurve startLifetime;
        }

        public ForceOverLifetimeModule forceOverLifetime { get; } = new ForceOverLifetimeModule();
        public MainModule main { get; } = new MainModule();

        public void Emit(int count) { }
    }

    public class Texture : Object { }

    public class Material : Object {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Texture mainTexture;
    }

    public class MeshRenderer : Component {
        public Material material = new Material();
    }

    public class SpriteRenderer : Component {
        public Color color;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component {
        public void PlayOneShot(AudioClip clip) {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public static class Handheld {
        public static void Vibrate() {
            Console.WriteLine("vibrate");
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text = "";
    }
}
