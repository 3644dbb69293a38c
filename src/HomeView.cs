/*
 * Showing this view also shows the header, titled with this view's name.
 */
namespace SYSATIX.ViewFramework
{
    public class HomeView : View
    {
        public override void Show(bool isOptionalTween = false)
        {
            UIManager.GetView<HeaderView>().ShowHeader(name);
            base.Show(isOptionalTween);
        }
    }
}
