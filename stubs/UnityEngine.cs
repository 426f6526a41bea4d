// Stand-in for Unity, the host engine, which is not rebuilt here: only the members that src/ calls,
// under Unity's own names, and what Unity's part (example/, tests) needs to drive the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform
        {
            get { return GetComponent<Transform>(); }
        }

        // Runs the component's Awake, as Unity does when a component is added.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // Unity also runs OnEnable here and calls Start before the first Update; this stub
            // does neither, so drivers send Start themselves.
            Call(component, "Awake", null);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        // Calls the method of that name on every component, private ones too.
        public void SendMessage(string methodName, object value = null)
        {
            // Unity by default logs an error when no component has the method; this stub skips it
            // silently.
            foreach (Component component in components.ToArray())
            {
                Call(component, methodName, value);
            }
        }

        private static void Call(Component component, string methodName, object value)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        // Runs the routine through, nested routines included.
        public void StartCoroutine(IEnumerator routine)
        {
            // Unity returns a Coroutine and resumes the routine frame by frame; this stub runs it
            // to the end before returning, so a yielded WaitForEndOfFrame causes no wait.
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator nested)
                {
                    StartCoroutine(nested);
                }
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        // Turns about a local axis by angle degrees; the stand-in adds the turn to the Euler
        // angles, which is exact for turns about one axis.
        public void Rotate(Vector3 axis, float angle)
        {
            localEulerAngles = new Vector3(Wrap(localEulerAngles.x + axis.x * angle), Wrap(localEulerAngles.y + axis.y * angle), Wrap(localEulerAngles.z + axis.z * angle));
        }

        private static float Wrap(float degrees)
        {
            degrees %= 360f;
            return degrees < 0f ? degrees + 360f : degrees;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static Vector3 forward
        {
            get { return new Vector3(0f, 0f, 1f); }
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float xMin { get { return Math.Min(x, x + width); } }
        public float xMax { get { return Math.Max(x, x + width); } }
        public float yMin { get { return Math.Min(y, y + height); } }
        public float yMax { get { return Math.Max(y, y + height); } }

        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Time
    {
        // Set by the host's part before each frame.
        public static float deltaTime;
    }

    public static class Screen
    {
        /// <summary>
        /// These are assignable fields in this stub; Unity's Screen.width and Screen.height are
        /// read-only.
        /// </summary>
        public static int width = 960;
        public static int height = 640;
        // The frame the renderer drew, width x height, rows from the bottom: what ReadPixels reads.
        // The host's part paints it.
        public static Color[] frame = new Color[960 * 640];
    }

    public static class Application
    {
        // Set by the host's part: the app's data folder.
        public static string dataPath = Path.Combine(Path.GetTempPath(), "App.app", "Data");
    }

    public class WaitForEndOfFrame
    {
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    // Pixels are kept as Colors, rows from the bottom, as Unity hands them out.
    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// The format and mipChain arguments are ignored in this stub, while Unity keeps the format
        /// in Texture2D.format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            Resize(width, height);
        }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            return true;
        }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }

        public void SetPixels(Color[] colors) { colors.CopyTo(pixels, 0); }

        /// <summary>
        /// Empty in this stub; Unity uploads the changed pixels to the GPU here.
        /// </summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

        // Reads the rect of the screen's frame into the texture at destX, destY.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = 0; y < (int)source.height; ++y)
            {
                Array.Copy(Screen.frame, ((int)source.y + y) * Screen.width + (int)source.x, pixels, (destY + y) * width + destX, (int)source.width);
            }
        }

        public byte[] EncodeToPNG()
        {
            byte[] rgba = new byte[width * height * 4];
            for (int i = 0; i < pixels.Length; ++i)
            {
                int o = ((height - 1 - i / width) * width + i % width) * 4;
                Color c = pixels[i];
                rgba[o] = ToByte(c.r);
                rgba[o + 1] = ToByte(c.g);
                rgba[o + 2] = ToByte(c.b);
                rgba[o + 3] = ToByte(c.a);
            }
            MemoryStream png = new MemoryStream();
            new ImageWriter().WritePng(rgba, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }

        // Replaces size and pixels with the decoded PNG or JPG; false where the data is no image.
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            Resize(image.Width, image.Height);
            for (int i = 0; i < pixels.Length; ++i)
            {
                int o = ((height - 1 - i / width) * width + i % width) * 4;
                pixels[i] = new Color(image.Data[o] / 255f, image.Data[o + 1] / 255f, image.Data[o + 2] / 255f, image.Data[o + 3] / 255f);
            }
            return true;
        }

        private static byte ToByte(float f)
        {
            return (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);
        }
    }

    public static class AndroidJNI
    {
        // The stand-in's VM is always there.
        public static int AttachCurrentThread() { return 0; }
    }

    public class AndroidJavaObject
    {
    }

    // Reaches the static members of the Java class's stand-in, found among the program's types by
    // its full name.
    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly Type type;

        public AndroidJavaClass(string className)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = type ?? assembly.GetType(className);
            }
            if (type == null)
            {
                // Unity throws AndroidJavaException here rather than a plain Exception.
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
        }

        public void SetStatic<FieldType>(string fieldName, FieldType val)
        {
            type.GetField(fieldName).SetValue(null, val);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            type.GetMethod(methodName).Invoke(null, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)type.GetMethod(methodName).Invoke(null, args);
        }
    }
}
