/*
 * Shows the header, titled with this view's name, then this view.
 */
namespace SYSATIX.ViewFramework
{
    public class SignUpView : View
    {
        public override void Show(bool isOptionalTween = false)
        {
            UIManager.GetView<HeaderView>().ShowHeader(name);
            base.Show(isOptionalTween);
        }
    }
}
