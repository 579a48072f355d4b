/*
 * Screen that drives child screens through their lifecycle. On initialization and activation it
 * asks GetChildren for children and collects each returned disposable. Activation disposables are
 * disposed on every deactivation, and close disposables only when the screen closes. GetChildren
 * is re-enumerated for each event, so it should yield the same children each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using TalriZo.Rx;
using Caliburn.Micro;

namespace TalriZo.Views.Common
{
  public class ScreenBase : Screen
  {
    protected virtual IEnumerable<IChildScreen> GetChildren()
    {
      return Enumerable.Empty<IChildScreen>();
    }

    protected override void OnInitialize()
    {
      base.OnInitialize();
      foreach (var child in GetChildren())
      {
        // Registered with the close set so the cleanup outlives deactivation and runs only on
        // close.
        child.OnChildInitialize().AddTo(CloseDisposables);
      }
    }

    protected override void OnActivate()
    {
      base.OnActivate();
      foreach (var child in GetChildren())
      {
        child.OnChildActivation().AddTo(ActivationDisposables);
      }
    }

    protected override void OnDeactivate(bool close)
    {
      base.OnDeactivate(close);
      // Clear on a CompositeDisposable disposes and removes all items, which undoes every
      // activation before the next one adds new ones.
      ActivationDisposables.Clear();

      if (close)
      {
        CloseDisposables.Clear();
      }
    }

    /// <summary>
    /// CompositeDisposable exposes ICollection&lt;IDisposable&gt;, which lets subclasses add their
    /// own cleanup to either set.
    /// </summary>
    protected ICollection<IDisposable> ActivationDisposables { get; } = new CompositeDisposable();
    protected ICollection<IDisposable> CloseDisposables { get; } = new CompositeDisposable();
  }
}
