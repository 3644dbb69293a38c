// Stand-in for Unity's Component.
namespace UnityEngine
{
    /// <summary>
    /// Takes its name and components from its GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }
}
