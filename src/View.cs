/*
 * Base for views: Show and Hide only switch the object's active flag. GoBack hides this view,
 * drops it from the history and, if any entry remains, shows the last one through its virtual
 * Show.
 */
namespace SYSATIX.ViewFramework
{
    using UnityEngine;
    using SYSATIX.Manager;

    public class View : MonoBehaviour
    {
        public UIManager UIManager => Manager.UIManager;

        public virtual void Show(bool isOptionalTween = false)
        {
            gameObject.SetActive(true);
        }

        public void Hide(bool isOptionalTween)
        {
            gameObject.SetActive(false);
        }

        public virtual void GoBack()
        {
            Hide(false);
            UIManager.history.Remove(this);
            if (UIManager.history.Count > 0)
            {
                UIManager.history[UIManager.history.Count - 1].Show();
            }
        }
    }
}
