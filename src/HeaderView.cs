/*
 * Writes the given title into the header's text, then shows the header.
 */
namespace SYSATIX.ViewFramework
{
    using TMPro;

    public class HeaderView : View
    {
        public TMP_Text titleText;

        public void ShowHeader(string title)
        {
            titleText.text = title;
            Show();
        }
    }
}
