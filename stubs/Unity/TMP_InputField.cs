// Stand-in for TextMeshPro's input field.
namespace TMPro
{
    using UnityEngine;

    public class TMP_InputField : MonoBehaviour
    {
        public string text = "";
    }
}
