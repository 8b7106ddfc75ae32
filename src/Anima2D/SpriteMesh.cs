/*
 * Stores the sprite a mesh was built from together with its undeformed shared mesh as a
 * ScriptableObject asset. Both are serialized private fields exposed read-only, and m_ApiVersion
 * records the serialized data version.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Anima2D
{
    /// <summary>
    /// Sprite mesh.
    /// Contains mesh and sprite data.
    /// The mesh is the raw mesh without deformation and can be used for testing purposes only. 
    /// If you need the mesh displaced and deformed you need to use the <see cref="SpriteMeshInstance" />
    /// custom component.
    /// </summary>
    public class SpriteMesh : ScriptableObject
    {
        /// <summary>
        /// These api_version represents the SpriteMeshInstance serialized data version.
        /// Don't touch this if you don't know what are you doing.
        /// </summary>
        public const int api_version = 4;
        /// <summary>
        /// Serialized but hidden from the inspector; nothing here compares it with api_version.
        /// </summary>
        [SerializeField][HideInInspector] int m_ApiVersion;

        /// <summary>
        /// FormerlySerializedAs lets assets saved under the old field name "sprite" still load into
        /// m_Sprite.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("sprite")]
        private Sprite m_Sprite;
        /// <summary>
        /// The sprite.
        /// </summary>
        /// <value>The sprite.</value>
        public Sprite sprite { get { return m_Sprite; } }

        /// <summary>
        /// Serialized without an inspector-hiding attribute and exposed only through the read-only
        /// sharedMesh property.
        /// </summary>
        [SerializeField]
        private Mesh m_SharedMesh;

        /// <summary>
        /// Gets the shared mesh.
        /// </summary>
        /// <returns>The shared mesh.</returns>
        public Mesh sharedMesh { get { return m_SharedMesh; } }
    }
}
