// Stand-in for TextMeshPro's text.
namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : MonoBehaviour
    {
        public string text;
    }
}
