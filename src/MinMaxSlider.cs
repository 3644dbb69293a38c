/*
 * Pairs one day's minimum slider with its reversed maximum slider.
 */
namespace CustomUiElements
{
    using UnityEngine;
    using UnityEngine.UI;

    public class MinMaxSlider : MonoBehaviour
    {
        public Slider MinSlider;
        public ReverseSlider MaxSlider;
    }
}
