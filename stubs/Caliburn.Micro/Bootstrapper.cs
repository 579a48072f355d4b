// Stand-in for Caliburn.Micro: start-up, the service locator and the event aggregator's types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Caliburn.Micro
{
    public static class IoC
    {
        public static Func<Type, string, object> GetInstance = (service, key) =>
            throw new InvalidOperationException("IoC is not initialized.");

        /// <summary>
        /// Returns an empty sequence in this stub. Caliburn.Micro throws here until IoC is
        /// initialized, as GetInstance does.
        /// </summary>
        public static Func<Type, IEnumerable<object>> GetAllInstances = service => Enumerable.Empty<object>();

        public static T Get<T>(string key = null)
        {
            return (T) GetInstance(typeof(T), key);
        }
    }

    public class BootstrapperBase
    {
        private readonly bool _useApplication;

        protected BootstrapperBase(bool useApplication = true)
        {
            _useApplication = useApplication;
        }

        protected Application Application { get; private set; }

        /// <summary>
        /// Joins the running application's Startup to OnStartup, hands IoC to this bootstrapper and
        /// configures it.
        /// </summary>
        public void Initialize()
        {
            if (_useApplication)
            {
                Application = Application.Current;
                Application.Startup += OnStartup;
            }

            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            Configure();
        }

        protected virtual void Configure()
        {
        }

        protected virtual object GetInstance(Type service, string key)
        {
            return Activator.CreateInstance(service);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type service)
        {
            return Enumerable.Empty<object>();
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        protected void DisplayRootViewFor<TViewModel>()
        {
            IoC.Get<IWindowManager>().ShowWindow(IoC.Get<TViewModel>());
        }
    }

    /// <summary>
    /// Declares no members in this stub, whereas the library's interface has subscribe and publish
    /// methods.
    /// </summary>
    public interface IEventAggregator
    {
    }

    public class EventAggregator : IEventAggregator
    {
    }
}
