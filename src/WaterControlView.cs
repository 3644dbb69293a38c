/*
 * Writes the given test time into the view's text field.
 */
namespace SYSATIX.ViewFramework
{
    using TMPro;

    public class WaterControlView : View
    {
        public TMP_Text testTimeText;

        public void SetTestTime(string testTime)
        {
            testTimeText.text = testTime;
        }
    }
}
