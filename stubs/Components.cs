// Stand-in for Unity's built-in components and assets that src/ uses: Texture2D (8-bit RGBA, row 0 at the
// bottom, PNG through BigGustave), Sprite, Resources, SpriteRenderer, Camera, colliders, Rigidbody2D, Canvas,
// AudioSource and the UI's Image, Toggle and Button. Nothing is drawn or heard: there is no renderer here.
using System;
using System.Collections.Generic;
using System.IO;
using BigGustave;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        byte[] pixels;
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        /// <summary>
        /// There is no bounds handling: an x past the width reads the next row and a y past the
        /// height throws, while Unity clamps or repeats by wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            int i = (y * width + x) * 4;
            return new Color(pixels[i] / 255f, pixels[i + 1] / 255f, pixels[i + 2] / 255f, pixels[i + 3] / 255f);
        }

        public void SetPixel(int x, int y, Color color) => Put(x, y, Byte(color.r), Byte(color.g), Byte(color.b), Byte(color.a));

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
                }
            }
        }

        /// <summary>
        /// This does nothing, since there is no GPU copy; in Unity, Apply uploads the changes.
        /// </summary>
        public void Apply()
        {
        }

        public bool LoadImage(byte[] data)
        {
            Png png = Png.Open(data);
            width = png.Width;
            height = png.Height;
            pixels = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Pixel p = png.GetPixel(x, height - 1 - y);
                    Put(x, y, p.R, p.G, p.B, p.A);
                }
            }
            // This never returns false, whereas Unity returns false when the data cannot be
            // loaded.
            return true;
        }

        public byte[] EncodeToPNG()
        {
            PngBuilder builder = PngBuilder.Create(width, height, true);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int i = (y * width + x) * 4;
                    builder.SetPixel(new Pixel(pixels[i], pixels[i + 1], pixels[i + 2], pixels[i + 3], false), x, height - 1 - y);
                }
            }
            return builder.Save();
        }

        static byte Byte(float value) => (byte)MathF.Round(Math.Clamp(value, 0f, 1f) * 255f);
        void Put(int x, int y, params byte[] rgba) => Array.Copy(rgba, 0, pixels, (y * width + x) * 4, 4);
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Sprite> cache = new Dictionary<string, Sprite>();

        /// <summary>Reads path.png from Player.resources; the same name gives the same Sprite until a scene loads.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Player.resources, path + ".png");
            if (!cache.TryGetValue(path, out Sprite sprite) && File.Exists(file))
            {
                var texture = new Texture2D(0, 0);
                texture.LoadImage(File.ReadAllBytes(file));
                cache[path] = sprite = new Sprite { texture = texture, name = path };
            }
            // Only PNG files become Sprites, so Load<Texture2D> gives null here, unlike Unity.
            return sprite as T;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>An orthographic camera: orthographicSize is half the screen's height in world units.</summary>
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
            transform.position.x + (p.x - Screen.width / 2f) * UnitsPerPixel,
            transform.position.y + (p.y - Screen.height / 2f) * UnitsPerPixel,
            transform.position.z + p.z);

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
            (p.x - transform.position.x) / UnitsPerPixel + Screen.width / 2f,
            (p.y - transform.position.y) / UnitsPerPixel + Screen.height / 2f,
            p.z - transform.position.z);
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        /// <summary>
        /// Only the transform's position and size count; unlike Unity, there is no offset, scale or
        /// rotation.
        /// </summary>
        public bool OverlapPoint(Vector2 point) => enabled
            && Math.Abs(point.x - transform.position.x) < size.x / 2f
            && Math.Abs(point.y - transform.position.y) < size.y / 2f;
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// The move happens at once, whereas Unity applies it at the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    public class Canvas : Behaviour
    {
    }

    /// <summary>There is no speaker: Play prints a line.</summary>
    public class AudioSource : Behaviour
    {
        public bool mute;
        public void Play() => Console.WriteLine($"{name}: play{(mute ? " (muted)" : "")}");
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Toggle : Behaviour
    {
        /// <summary>
        /// A plain field: setting it fires no onValueChanged, unlike Unity.
        /// </summary>
        public bool isOn;
    }

    public class Button : Behaviour
    {
    }
}
