// Stand-in for MaterialDesignThemes: messages shown one at a time at the bottom of a view.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace MaterialDesignThemes.Wpf
{
    public interface ISnackbarMessageQueue
    {
        void Enqueue(object content);
    }

    /// <summary>
    /// Messages wait in order; each is shown for the duration in the Snackbar bound to the queue.
    /// Enqueue may be called from any thread.
    /// </summary>
    public class SnackbarMessageQueue : ISnackbarMessageQueue
    {
        private readonly TimeSpan _duration;
        private readonly Queue<object> _pending = new Queue<object>();
        private Snackbar _snackbar;
        private bool _isShowing;

        public SnackbarMessageQueue(TimeSpan messageDuration)
        {
            _duration = messageDuration;
        }

        /// <summary>
        /// This stub queues null content and shows it as empty text, whereas the library's queue
        /// rejects null.
        /// </summary>
        public void Enqueue(object content)
        {
            lock (_pending)
            {
                _pending.Enqueue(content);
            }

            Application.Current?.Dispatcher.BeginInvoke(new Action(ShowNext));
        }

        internal void Attach(Snackbar snackbar)
        {
            _snackbar = snackbar;
            ShowNext();
        }

        private void ShowNext()
        {
            object content;
            lock (_pending)
            {
                if (_isShowing || _snackbar == null || _pending.Count == 0) return;
                content = _pending.Dequeue();
                _isShowing = true;
            }

            _snackbar.Show(content);
            var timer = new DispatcherTimer { Interval = _duration };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                _snackbar.Hide();
                _isShowing = false;
                ShowNext();
            };
            timer.Start();
        }
    }

    public class Snackbar : ContentControl
    {
        public static readonly DependencyProperty MessageQueueProperty = DependencyProperty.Register(
            nameof(MessageQueue), typeof(SnackbarMessageQueue), typeof(Snackbar),
            new PropertyMetadata(null, (element, e) => (e.NewValue as SnackbarMessageQueue)?.Attach((Snackbar) element)));

        public Snackbar()
        {
            Visibility = Visibility.Collapsed;
            HorizontalAlignment = HorizontalAlignment.Center;
            VerticalAlignment = VerticalAlignment.Bottom;
        }

        public SnackbarMessageQueue MessageQueue
        {
            get => (SnackbarMessageQueue) GetValue(MessageQueueProperty);
            set => SetValue(MessageQueueProperty, value);
        }

        internal void Show(object content)
        {
            // Draws the content's text in a fixed dark box and only toggles visibility. The
            // library's Snackbar shows a SnackbarMessage through its template and animates in and
            // out.
            Content = new Border
            {
                Background = new SolidColorBrush(Color.FromRgb(50, 50, 50)),
                Padding = new Thickness(16, 10, 16, 10),
                Child = new TextBlock { Text = content?.ToString(), Foreground = Brushes.White, TextWrapping = TextWrapping.Wrap }
            };
            Visibility = Visibility.Visible;
        }

        internal void Hide()
        {
            Visibility = Visibility.Collapsed;
            Content = null;
        }
    }
}
