// Stand-in for the engine's object model: objects, components, transforms and scripts. The
// engine's frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity overloads == and != so that a destroyed object equals null, but this class keeps
    /// reference equality, so only the bool conversion treats a destroyed object as missing.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>False for null and for an object that has been destroyed.</summary>
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static void Destroy(Object o) { Engine.Destroy(o); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            this.transform = this.AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Adds a component as the engine loads one: each public field of a serializable class
        /// that is still null gets a new instance, then a script's Awake runs.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            foreach (var f in typeof(T).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                if (f.FieldType.IsClass && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(f.FieldType)
                    && f.FieldType.GetConstructor(Type.EmptyTypes) != null && f.GetValue(c) == null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            this.components.Add(c);
            // Unity calls OnEnable right after Awake when it adds a script to an active object,
            // but only Awake is sent here.
            if (c is MonoBehaviour) Engine.SendTo(c, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)this.GetComponent(typeof(T)); }

        public Component GetComponent(Type type) { return this.components.Find(c => !c.destroyed && type.IsInstanceOfType(c)); }

        /// <summary>A component whose class, or one of its base classes, has this name.</summary>
        public Component GetComponent(string type)
        {
            return this.components.Find(c => {
                for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return !c.destroyed;
                return false;
            });
        }

        public T[] GetComponents<T>() where T : Component
        {
            return this.components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)c).ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return this.components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
        }

        /// <summary>Calls the method on every script of this object that has it.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in this.components.ToArray()) Engine.SendTo(c, methodName);
        }

        /// <summary>
        /// This is a plain name match that returns the first object in Engine.objects not yet
        /// destroyed. Unity's Find returns only active objects and treats a name containing '/' as
        /// a hierarchy path.
        /// </summary>
        public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && !o.destroyed); }

        public Renderer renderer { get { return this.GetComponent<Renderer>(); } }
        public Collider collider { get { return this.GetComponent<Collider>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return this.gameObject.transform; } }
        public override string name { get { return this.gameObject.name; } set { this.gameObject.name = value; } }
        public string tag { get { return this.gameObject.tag; } set { this.gameObject.tag = value; } }

        public T GetComponent<T>() where T : Component { return this.gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return this.gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return this.gameObject.GetComponent(type); }
        public T[] GetComponents<T>() where T : Component { return this.gameObject.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return this.gameObject.GetComponents(type); }

        public Renderer renderer { get { return this.GetComponent<Renderer>(); } }
        public Collider collider { get { return this.GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return this.GetComponent<Rigidbody>(); } }
        public ParticleSystem particleSystem { get { return this.GetComponent<ParticleSystem>(); } }
        public Animation animation { get { return this.GetComponent<Animation>(); } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it calls nothing. Unity sends OnEnable or OnDisable
        /// when enabled changes.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method after delay seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Call(this, methodName, Time.now + time)); }

        /// <summary>Drops this script's pending calls of the method.</summary>
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(c => c.target == this && c.method == methodName); }

        /// <summary>Runs the routine to its first yield now, and on from there in the frame loop.</summary>
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Keeps the world position and rotation when the parent changes.</summary>
        public Transform parent
        {
            get { return this.parentTransform; }
            // Unity's setter also adjusts localScale to keep the world scale. Here localScale is
            // left unchanged, so under a scaled parent the object's world size changes.
            set
            {
                Vector3 p = this.position;
                Quaternion r = this.rotation;
                this.parentTransform = value;
                this.position = p;
                this.rotation = r;
            }
        }

        public Vector3 position
        {
            get { return this.parentTransform == null ? this.localPosition : this.parentTransform.TransformPoint(this.localPosition); }
            set { this.localPosition = this.parentTransform == null ? value : this.parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return this.parentTransform == null ? this.localRotation : this.parentTransform.rotation * this.localRotation; }
            set { this.localRotation = this.parentTransform == null ? value : Quaternion.Inverse(this.parentTransform.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return this.localRotation.eulerAngles; }
            set { this.localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return this.rotation * Vector3.forward; } }
        public Vector3 right { get { return this.rotation * Vector3.right; } }
        public Vector3 up { get { return this.rotation * Vector3.up; } }

        public Vector3 TransformPoint(float x, float y, float z) { return this.TransformPoint(new Vector3(x, y, z)); }

        /// <summary>
        /// This scales only by this transform's own localScale. Unity's TransformPoint uses the
        /// full world matrix, so there a scaled ancestor further up also scales the point.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p)
        {
            return this.position + this.rotation * Vector3.Scale(this.localScale, p);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = Quaternion.Inverse(this.rotation) * (p - this.position);
            return new Vector3(q.x / this.localScale.x, q.y / this.localScale.y, q.z / this.localScale.z);
        }

        /// <summary>Turns by these Euler angles about the local axes.</summary>
        public void Rotate(Vector3 eulerAngles) { this.localRotation = this.localRotation * Quaternion.Euler(eulerAngles); }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.World) this.rotation = Quaternion.AngleAxis(angle, axis) * this.rotation;
            else this.localRotation = this.localRotation * Quaternion.AngleAxis(angle, axis);
        }

        public void LookAt(Transform target) { this.LookAt(target, Vector3.up); }

        public void LookAt(Transform target, Vector3 worldUp)
        {
            this.rotation = Quaternion.LookRotation(target.position - this.position, worldUp);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
