// A stand-in for the Unity engine: attributes, values, time, input and the platform, which the
// host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class Range : Attribute {
        public Range(float min, float max) { }
    }

    public class Tooltip : Attribute {
        public Tooltip(string tooltip) { }
    }

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y) {
            this.x = x;
            this.y = y;
            z = 0f;
        }

        public static implicit operator Vector3(Vector2 v) {
            return new Vector3(v.x, v.y);
        }

        public static Vector3 Normalize(Vector3 v) {
            float length = MathF.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
            return length > 1e-5f ? new Vector3 { x = v.x / length, y = v.y / length, z = v.z / length } : new Vector3();
        }
    }

    public struct Quaternion {
        public float x, y, z, w;

        // Degrees, turned about z, then x, then y, as Unity does.
        public static Quaternion Euler(float x, float y, float z) {
            float toHalfRadians = MathF.PI / 360f;
            float cx = MathF.Cos(x * toHalfRadians), sx = MathF.Sin(x * toHalfRadians);
            float cy = MathF.Cos(y * toHalfRadians), sy = MathF.Sin(y * toHalfRadians);
            float cz = MathF.Cos(z * toHalfRadians), sz = MathF.Sin(z * toHalfRadians);
            return new Quaternion {
                x = cy * sx * cz + sy * cx * sz,
                y = sy * cx * cz - cy * sx * sz,
                z = cy * cx * sz - sy * sx * cz,
                w = cy * cx * cz + sy * sx * sz,
            };
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount => touches.Count;

        public static float GetAxis(string axisName) {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static Touch GetTouch(int index) {
            return touches[index];
        }
    }

    public static class Screen {
        public static int width = 1080;
    }

    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

    public static class Application {
        public static RuntimePlatform platform;
        public static int targetFrameRate;
    }

    public static class Debug {
        // The engine's log, kept apart from what the player sees.
        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }
}
