/*
 * Hooks a parent screen calls; each returns cleanup to dispose later.
 */
using System;

namespace TalriZo.Views.Common
{
  public interface IChildScreen
  {
    IDisposable OnChildInitialize();
    IDisposable OnChildActivation();
  }
}
