// A stand-in for the Unity engine: math types, random numbers and the built-in components that the
// scripts use.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        // max is excluded.
        public static int Range(int min, int max) { return source.Next(min, max); }
        // Both ends are included.
        public static float Range(float min, float max) { return min + (max - min) * source.Next(0, 1000001) / 1000000f; }
    }

    public class Sprite : Object { }

    public class AnimationClip : Object
    {
        public float length;
    }

    // Plays its clip for the clip's length in scaled time.
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        double end;
        public bool isPlaying { get { return clip != null && Engine.time < end; } }
        public void Play() { end = Engine.time + (clip == null ? 0 : clip.length); }
        public void Stop() { end = 0; }
    }

    // A rigidbody of mass 1: a force is applied over one physics step of 0.02 s, and Engine moves it.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public void AddForce(Vector2 force) { velocity.x += force.x * 0.02f; velocity.y += force.y * 0.02f; }
    }

    public class Collider2D : Behaviour { }
    public class DistanceJoint2D : Behaviour { }
    public class Light : Behaviour { }
    public class SpriteRenderer : Component { }
}
