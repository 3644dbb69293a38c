/*
 * Finds views by type and keeps a history list in which each shown view appears once, with the
 * latest at the end. Hiding a view removes it from the list, and View.GoBack returns to the last
 * entry.
 */
namespace SYSATIX.ViewFramework
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class UIManager : MonoBehaviour
    {
        public List<View> views;
        public List<View> history = new List<View>();

        public T GetView<T>() where T : View
        {
            return views.OfType<T>().First();
        }

        public void ShowView<T>() where T : View
        {
            var view = GetView<T>();
            view.Show();
            history.Remove(view);
            history.Add(view);
        }

        public void HideView<T>() where T : View
        {
            var view = GetView<T>();
            view.Hide(false);
            history.Remove(view);
        }
    }
}
