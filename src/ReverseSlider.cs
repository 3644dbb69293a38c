namespace CustomUiElements
{
    using UnityEngine.UI;

    /// <summary>
    /// A slider of the day's hours that runs from the right: value 0 is hour 24.
    /// </summary>
    public class ReverseSlider : Slider
    {
        public float RealValue => 24 - value;
    }
}
