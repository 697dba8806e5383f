// Stand-in for the Unity engine, which can't run here: time, chance, the console, colours, art and
// sound, written from what the game's scripts, the host and the tests call.
using System;

namespace UnityEngine
{
    public static class Time
    {
        // The length of the current frame, in seconds.
        public static float deltaTime;
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        // min to max - 1.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        // Stand-in only: set when the game asks to end; the start's loop then stops.
        public static bool quitRequested { get; internal set; }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1);
        public static Color gray => grey;
        public static Color yellow => new Color(1, 1, 0, 1);
        public static Color clear => new Color(0, 0, 0, 0);

        // t is kept within 0 to 1.
        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    // A blank placeholder for a picture: only its name says what it shows.
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    // Stands in for a sound device: it keeps the volume and whether it was played.
    public class AudioSource : Behaviour
    {
        private float volumeLevel = 1;

        public float volume
        {
            get => volumeLevel;
            set => volumeLevel = Math.Clamp(value, 0f, 1f);
        }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
