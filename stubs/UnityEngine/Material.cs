/*
 * Stands in for the Unity engine's Material, Shader and textures: a colour, a main texture and
 * float properties by id. Shader.Find knows a few built-in shader names and gives null for others.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public void SetFloat(int nameID, float value)
        {
            floats[nameID] = value;
        }

        public float GetFloat(int nameID)
        {
            float value;
            return floats.TryGetValue(nameID, out value) ? value : 0f;
        }
    }

    public class Shader : Object
    {
        static readonly string[] built_in = { "Standard", "Unlit/Color", "Unlit/Texture", "Legacy Shaders/Diffuse" };
        static readonly Dictionary<string, int> property_ids = new Dictionary<string, int>();

        public static Shader Find(string name)
        {
            if (System.Array.IndexOf(built_in, name) < 0)
                return null;
            return new Shader { name = name };
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!property_ids.TryGetValue(name, out id))
            {
                id = property_ids.Count + 1;
                property_ids[name] = id;
            }
            return id;
        }

        /// <summary>
        /// The name of a property id, for the host to show a material's floats.
        /// </summary>
        public static string property_name(int nameID)
        {
            foreach (KeyValuePair<string, int> p in property_ids)
            {
                if (p.Value == nameID)
                    return p.Key;
            }
            return "#" + nameID;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }
}
