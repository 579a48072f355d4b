/*
 * Lets a root view model's window be created but left hidden, by resolving the model through IoC
 * and building its window without showing it.
 */
using System.Collections.Generic;
using Caliburn.Micro;

namespace TalriZo
{
    public class CustomWindowManager : WindowManager
    {
        public void CreateHiddenRootView<T>(object context = null, IDictionary<string, object> settings = null)
        {
            var rootModel = IoC.Get<T>();
            CreateWindow(rootModel, false, context, settings);
        }
    }
}
