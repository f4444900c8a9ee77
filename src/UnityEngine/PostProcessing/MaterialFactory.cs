/*
 * Caches one Material per shader name, so repeated lookups return the same instance. Get builds a
 * material lazily from Shader.Find on the first request. Dispose destroys every cached material
 * through GraphicsUtils.Destroy and empties the dictionary, and later Get calls rebuild on demand.
 */
using System.Collections.Generic;
using System;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        #region Fields
        private Dictionary<string, Material> m_Materials;
        #endregion

        #region Build & Dispose
        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }
        #endregion

        #region API functions
        public Material Get(string shaderName)
        {
            Material material;
            // Each shader name is looked up once; a missing shader throws and nothing is cached
            // for it.
            if(!m_Materials.TryGetValue(shaderName, out material))
            {
                Shader shader = Shader.Find(shaderName);
                if(shader == null)
                	throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // The name keeps only the text after the last slash, so "Hidden/Post FX/Bloom"
                // becomes "PostFX - Bloom". With no slash, LastIndexOf gives -1 and the whole name
                // is used. DontSave keeps the material out of saved scenes.
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            var enumerator = m_Materials.GetEnumerator();
            while(enumerator.MoveNext())
            {
                var material = enumerator.Current.Value;
                GraphicsUtils.Destroy(material);
            }

            m_Materials.Clear();
        }
        #endregion
    }
}
