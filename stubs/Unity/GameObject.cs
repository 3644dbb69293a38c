// Stand-in for Unity's GameObject.
namespace UnityEngine
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// SetActive only sets activeSelf here; unlike Unity, it calls no OnEnable or OnDisable.
    /// </summary>
    public class GameObject : Object
    {
        List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }
}
