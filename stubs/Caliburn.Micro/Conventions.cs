// Stand-in for Caliburn.Micro: how a view is found for a view model and joined to it.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace Caliburn.Micro
{
    public static class ViewLocator
    {
        /// <summary>
        /// Gives the view type for a view model type; null when there is none.
        /// </summary>
        public static Func<Type, DependencyObject, object, Type> LocateTypeForModelType =
            (modelType, displayLocation, context) => null;

        /// <summary>
        /// Creates the model's view and binds the model to it.
        /// </summary>
        public static UIElement LocateForModel(object model, DependencyObject displayLocation, object context)
        {
            var viewType = LocateTypeForModelType(model.GetType(), displayLocation, context);
            var view = viewType == null
                ? new TextBlock { Text = "No view found for " + model.GetType().FullName }
                : (UIElement) Activator.CreateInstance(viewType);
            ViewModelBinder.Bind(model, view);
            return view;
        }
    }

    /// <summary>
    /// Makes the model the view's DataContext, then joins the view's named elements to the
    /// model's members of the same name: an ItemsControl lists a collection, each item through
    /// its own view; a ContentControl shows a child view model through its view; a Button calls
    /// a method without parameters.
    /// </summary>
    public static class ViewModelBinder
    {
        private static readonly DataTemplate LocatedViewTemplate = CreateLocatedViewTemplate();

        public static void Bind(object model, UIElement view)
        {
            if (!(view is FrameworkElement element)) return;

            element.DataContext = model;

            foreach (var property in model.GetType().GetProperties())
            {
                switch (element.FindName(property.Name))
                {
                    case ItemsControl items when items.ItemTemplate == null && items.ItemsSource == null:
                        items.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(property.Name));
                        items.ItemTemplate = LocatedViewTemplate;
                        break;
                    case ContentControl content when !(content is ButtonBase) && content.Content == null:
                        content.SetBinding(View.ModelProperty, new Binding(property.Name));
                        break;
                }
            }

            foreach (var method in model.GetType().GetMethods().Where(t => t.GetParameters().Length == 0))
            {
                if (element.FindName(method.Name) is ButtonBase button && button.Command == null)
                {
                    button.Click += (sender, e) => method.Invoke(model, null);
                }
            }
        }

        private static DataTemplate CreateLocatedViewTemplate()
        {
            var host = new FrameworkElementFactory(typeof(ContentControl));
            host.SetBinding(View.ModelProperty, new Binding());
            var template = new DataTemplate { VisualTree = host };
            template.Seal();
            return template;
        }
    }

    public static class View
    {
        /// <summary>
        /// On a ContentControl: the view model whose located view it shows.
        /// </summary>
        public static readonly DependencyProperty ModelProperty = DependencyProperty.RegisterAttached(
            "Model", typeof(object), typeof(View), new PropertyMetadata(null, OnModelChanged));

        public static object GetModel(DependencyObject element) => element.GetValue(ModelProperty);

        public static void SetModel(DependencyObject element, object value) => element.SetValue(ModelProperty, value);

        private static void OnModelChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            if (element is ContentControl host)
            {
                host.Content = e.NewValue == null ? null : ViewLocator.LocateForModel(e.NewValue, host, null);
            }
        }
    }

    public static class Message
    {
        /// <summary>
        /// On a button: "Method" or "Method($dataContext)". A click calls the method on the
        /// nearest DataContext, from the button up, that has it; $dataContext passes the
        /// button's own DataContext, such as the list item it shows.
        /// </summary>
        public static readonly DependencyProperty AttachProperty = DependencyProperty.RegisterAttached(
            "Attach", typeof(string), typeof(Message), new PropertyMetadata(null, OnAttachChanged));

        public static string GetAttach(DependencyObject element) => (string) element.GetValue(AttachProperty);

        public static void SetAttach(DependencyObject element, string value) => element.SetValue(AttachProperty, value);

        private static void OnAttachChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            if (element is ButtonBase button && e.OldValue == null)
            {
                button.Click += (sender, args) => Invoke(button, GetAttach(button));
            }
        }

        private static void Invoke(FrameworkElement source, string message)
        {
            var methodName = message.Split('(')[0].Trim();
            var passesDataContext = message.Contains("$dataContext");

            for (var current = (DependencyObject) source; current != null; current = VisualTreeHelper.GetParent(current))
            {
                var target = (current as FrameworkElement)?.DataContext;
                var method = target?.GetType().GetMethod(methodName);
                if (method != null && method.GetParameters().Length == (passesDataContext ? 1 : 0))
                {
                    method.Invoke(target, passesDataContext ? new[] { source.DataContext } : null);
                    return;
                }
            }
        }
    }
}
