// Stand-in for the Unity engine (not the real engine): renderers, materials, textures, sprites, camera, light, animator state and IK, attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, while Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    /// <summary>Textures and colours kept by property name; a new material's _Color is white.</summary>
    public class Material : Object
    {
        [NonSerialized] Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        [NonSerialized] Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

        /// <summary>
        /// The shader argument is ignored here, while Unity's material uses it as its shader.
        /// </summary>
        public Material(Shader shader) { m_Colors["_Color"] = Color.white; }

        public void SetTexture(string propertyName, Texture value) { m_Textures[propertyName] = value; }
        public Texture GetTexture(string propertyName) { return m_Textures.TryGetValue(propertyName, out Texture t) ? t : null; }
        public void SetColor(string propertyName, Color value) { m_Colors[propertyName] = value; }
        public Color GetColor(string propertyName) { return m_Colors.TryGetValue(propertyName, out Color c) ? c : default(Color); }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
    }

    public class Texture : Object { }

    /// <summary>No pixels are kept.</summary>
    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are dropped here; Unity's texture keeps them as its size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    /// <summary>Keeps only its rect.</summary>
    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        /// <summary>
        /// The texture and pivot are dropped here; Unity's sprite keeps both.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { rect = rect }; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.objects)
                    if (go.activeInHierarchy && go.CompareTag("MainCamera"))
                        foreach (Camera c in go.GetComponents<Camera>())
                            if (c.enabled) return c;
                return null;
            }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public static class StaticBatchingUtility
    {
        /// <summary>Nothing is drawn here, so there is nothing to batch.</summary>
        public static void Combine(GameObject staticBatchRoot) { }
    }

    public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }

    public struct AnimatorStateInfo
    {
        internal string m_Name;

        public bool IsName(string name) { return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name); }
    }

    /// <summary>No clips: keeps the state names, crossfades (taking their durations as seconds), parameters, layer weights and IK goals.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] string m_State = "", m_Next;
        [NonSerialized] float m_TransitionLeft;
        [NonSerialized] Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        [NonSerialized] Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        [NonSerialized] Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();
        [NonSerialized] Vector3[] m_IKPositions = new Vector3[4];
        [NonSerialized] Quaternion[] m_IKRotations = { Quaternion.identity, Quaternion.identity, Quaternion.identity, Quaternion.identity };
        [NonSerialized] float[] m_IKPositionWeights = new float[4], m_IKRotationWeights = new float[4];

        public void Play(string stateName)
        {
            m_State = stateName;
            m_Next = null;
        }

        /// <summary>A crossfade to the state already being faded to goes on undisturbed.</summary>
        public void CrossFade(string stateName, float transitionDuration)
        {
            if (m_Next == stateName) return;
            m_Next = stateName;
            m_TransitionLeft = transitionDuration;
        }

        internal void Advance(float dt)
        {
            if (m_Next == null) return;
            m_TransitionLeft -= dt;
            if (m_TransitionLeft > 0f) return;
            m_State = m_Next;
            m_Next = null;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_Name = m_State }; }

        /// <summary>The state being crossfaded to; no name while there is no transition.</summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_Name = m_Next }; }

        /// <summary>
        /// Any parameter name is stored here; Unity warns about a name the controller does not
        /// define and stores nothing.
        /// </summary>
        public void SetBool(string name, bool value) { m_Bools[name] = value; }
        public bool GetBool(string name) { return m_Bools.TryGetValue(name, out bool v) && v; }
        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public float GetFloat(string name) { return m_Floats.TryGetValue(name, out float v) ? v : 0f; }

        /// <summary>Layer 0 always weighs 1; other layers start at 0.</summary>
        public void SetLayerWeight(int layerIndex, float weight) { if (layerIndex != 0) m_LayerWeights[layerIndex] = weight; }
        public float GetLayerWeight(int layerIndex) { return layerIndex == 0 ? 1f : m_LayerWeights.TryGetValue(layerIndex, out float w) ? w : 0f; }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { m_IKPositions[(int)goal] = goalPosition; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return m_IKPositions[(int)goal]; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { m_IKRotations[(int)goal] = goalRotation; }
        public Quaternion GetIKRotation(AvatarIKGoal goal) { return m_IKRotations[(int)goal]; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { m_IKPositionWeights[(int)goal] = Mathf.Clamp01(value); }
        public float GetIKPositionWeight(AvatarIKGoal goal) { return m_IKPositionWeights[(int)goal]; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { m_IKRotationWeights[(int)goal] = Mathf.Clamp01(value); }
        public float GetIKRotationWeight(AvatarIKGoal goal) { return m_IKRotationWeights[(int)goal]; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute { public readonly string menuItem; public ContextMenu(string itemName) { menuItem = itemName; } }

    /// <summary>AddComponent adds the required components first when they are missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

// Kept so that `using UnityEngine.Serialization;` compiles: a namespace without a type is not seen by other assemblies.
namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute { }
}
