/*
 * Default child screen with no work on initialization or activation. It returns empty disposables
 * that subclasses can override.
 */
using System;
using System.Reactive.Disposables;
using TalriZo.Rx;

namespace TalriZo.Views.Common
{
  public class ChildScreenBase : Caliburn.Micro.PropertyChangedBase, IChildScreen
  {
    public virtual IDisposable OnChildInitialize()
    {
      return Disposable.Empty;
    }

    public virtual IDisposable OnChildActivation()
    {
      return Disposable.Empty;
    }
  }
}
