// Stand-in for Unity's UnityEngine.Object.
namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }
}
