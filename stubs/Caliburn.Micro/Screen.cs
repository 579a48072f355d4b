// Stand-in for Caliburn.Micro: screens and the conductor that keeps one of them active.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Caliburn.Micro
{
    public interface IActivate
    {
        void Activate();
    }

    public interface IDeactivate
    {
        void Deactivate(bool close);
    }

    /// <summary>
    /// OnInitialize runs once, before the first OnActivate; closing deactivates for good.
    /// </summary>
    public class Screen : PropertyChangedBase, IActivate, IDeactivate
    {
        private bool _isInitialized;

        /// <summary>
        /// Setting this raises no change notification in this stub, unlike Caliburn.Micro. Activate
        /// and Deactivate here also raise no Activated or Deactivated events.
        /// </summary>
        public bool IsActive { get; private set; }

        public void Activate()
        {
            if (IsActive) return;

            if (!_isInitialized)
            {
                _isInitialized = true;
                OnInitialize();
            }

            IsActive = true;
            OnActivate();
        }

        public void Deactivate(bool close)
        {
            if (!IsActive && !(close && _isInitialized)) return;

            IsActive = false;
            OnDeactivate(close);
        }

        protected virtual void OnInitialize()
        {
        }

        protected virtual void OnActivate()
        {
        }

        protected virtual void OnDeactivate(bool close)
        {
        }
    }

    public class Conductor<T> where T : class
    {
        public class Collection
        {
            /// <summary>
            /// Holds several items, of which one is active; it passes its own activation,
            /// deactivation and closing on to that item.
            /// </summary>
            public class OneActive : Screen
            {
                private T _activeItem;

                /// <summary>
                /// A plain ObservableCollection here, whereas the library's conductor uses a
                /// BindableCollection and sets each added item's parent.
                /// </summary>
                public ObservableCollection<T> Items { get; } = new ObservableCollection<T>();

                public T ActiveItem
                {
                    get => _activeItem;
                    private set => Set(ref _activeItem, value);
                }

                public void ActivateItem(T item)
                {
                    if (item == null) return;

                    if (!ReferenceEquals(item, ActiveItem))
                    {
                        (ActiveItem as IDeactivate)?.Deactivate(false);
                        if (!Items.Contains(item))
                        {
                            Items.Add(item);
                        }

                        ActiveItem = item;
                    }

                    if (IsActive)
                    {
                        (item as IActivate)?.Activate();
                    }

                    OnActivationProcessed(item, true);
                }

                /// <summary>
                /// Closing removes the item; when it was the active one, the item before it (or
                /// the first remaining) becomes active.
                /// </summary>
                public void DeactivateItem(T item, bool close)
                {
                    if (item == null) return;

                    if (!close)
                    {
                        (item as IDeactivate)?.Deactivate(false);
                        return;
                    }

                    // Closing here skips the library's check of whether the item can close, made
                    // through its close strategy, and closes the item at once.
                    var index = Items.IndexOf(item);
                    (item as IDeactivate)?.Deactivate(true);
                    Items.Remove(item);

                    if (ReferenceEquals(item, ActiveItem))
                    {
                        ActiveItem = null;
                        if (Items.Count > 0)
                        {
                            ActivateItem(Items[Math.Max(0, index - 1)]);
                        }
                    }
                }

                protected virtual void OnActivationProcessed(T item, bool success)
                {
                }

                protected override void OnActivate()
                {
                    (ActiveItem as IActivate)?.Activate();
                }

                protected override void OnDeactivate(bool close)
                {
                    if (!close)
                    {
                        (ActiveItem as IDeactivate)?.Deactivate(false);
                        return;
                    }

                    foreach (var item in Items.ToList())
                    {
                        (item as IDeactivate)?.Deactivate(true);
                    }

                    Items.Clear();
                    ActiveItem = null;
                }
            }
        }
    }
}
