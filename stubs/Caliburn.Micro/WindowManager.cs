// Stand-in for Caliburn.Micro: windows for root view models.
using System.Collections.Generic;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    public class WindowManager : IWindowManager
    {
        public void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            CreateWindow(rootModel, false, context, settings).Show();
        }

        /// <summary>
        /// Builds the window of the model's view without showing it. The model is activated now
        /// and closed with its window.
        /// </summary>
        protected virtual Window CreateWindow(object rootModel, bool isDialog, object context,
            IDictionary<string, object> settings)
        {
            var view = ViewLocator.LocateForModel(rootModel, null, context);
            var window = view as Window ?? new Window { Content = view, DataContext = rootModel };

            (rootModel as IActivate)?.Activate();
            window.Closed += (sender, e) => (rootModel as IDeactivate)?.Deactivate(true);
            return window;
        }
    }
}
