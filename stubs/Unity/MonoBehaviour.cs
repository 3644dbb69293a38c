// Stand-in for Unity's MonoBehaviour: its coroutines run on the stand-in's frame loop (Engine).
namespace UnityEngine
{
    using System.Collections;

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(routine);
        }
    }
}
