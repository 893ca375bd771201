// Stands in for the Unity engine: cameras project for real (perspective from pose, field of view
// and pixel size); drawing itself, animation and audio are plain stand-ins that keep their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;
        public RenderTexture targetTexture;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        private float HalfHeightAtUnitDepth => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        // Screen pixels from the bottom left; z is the depth along the camera's forward axis.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = HalfHeightAtUnitDepth * local.z;
            float halfWidth = halfHeight * pixelWidth / pixelHeight;
            return new Vector3((local.x / halfWidth + 1) * pixelWidth / 2, (local.y / halfHeight + 1) * pixelHeight / 2, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeightAtUnitDepth * position.z;
            float halfWidth = halfHeight * pixelWidth / pixelHeight;
            var local = new Vector3((position.x * 2 / pixelWidth - 1) * halfWidth, (position.y * 2 / pixelHeight - 1) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }

        // Nothing is drawn here.
        public void Render() { }

        public void RenderWithShader(Shader shader, string replacementTag) { }
    }

    public class Light : Behaviour { }

    public class Shader : Object { }

    public class RuntimeAnimatorController : Object { }

    public class Texture : Object
    {
        public int width, height;
    }

    public struct RenderTextureDescriptor
    {
        public int width, height;
        public RenderTextureDescriptor(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(RenderTextureDescriptor descriptor) { width = descriptor.width; height = descriptor.height; }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out float value) ? value : 0;
        public void SetInt(string property, int value) => SetFloat(property, value);
        public void SetTexture(string property, Texture texture) => textures[property] = texture;
        public Texture GetTexture(string property) => textures.TryGetValue(property, out Texture texture) ? texture : null;
        internal override Object CloneObject() => new Material(this);
    }

    public class Mesh : Object
    {
        private Vector3[] points = new Vector3[0];

        // As in Unity, reading gives a copy, so edits count only once assigned back.
        public Vector3[] vertices { get => (Vector3[])points.Clone(); set => points = (Vector3[])value.Clone(); }
        public Bounds bounds { get; private set; }

        public void RecalculateBounds()
        {
            Bounds box = new Bounds(points.Length > 0 ? points[0] : Vector3.zero, Vector3.zero);
            foreach (Vector3 point in points) box.Encapsulate(point);
            bounds = box;
        }

        // Normals and tangents only shade a drawn mesh.
        public void RecalculateNormals() { }

        public void RecalculateTangents() { }

        internal override Object CloneObject()
        {
            var copy = (Mesh)MemberwiseClone();
            copy.points = vertices;
            return copy;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        [NonSerialized] private bool ownsMesh;

        // Reading mesh gives this filter its own copy the first time.
        public Mesh mesh { get => Own(ref sharedMesh, ref ownsMesh); set { sharedMesh = value; ownsMesh = true; } }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        [NonSerialized] private bool ownsMaterial;
        // Reading material gives this renderer its own copy the first time.
        public Material material { get => Own(ref sharedMaterial, ref ownsMaterial); set { sharedMaterial = value; ownsMaterial = true; } }

        // The world-space box around the mesh as it is placed now.
        public Bounds bounds
        {
            get
            {
                Mesh mesh = GetComponent<MeshFilter>()?.sharedMesh;
                Vector3[] points = mesh?.vertices ?? new Vector3[0];
                Bounds box = new Bounds(points.Length > 0 ? transform.TransformPoint(points[0]) : transform.position, Vector3.zero);
                foreach (Vector3 point in points) box.Encapsulate(transform.TransformPoint(point));
                return box;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Animation : Behaviour
    {
        public bool Play() => true;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

// PuzzleStateMachine imports this namespace; an assembly only carries a namespace that holds a type.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}
