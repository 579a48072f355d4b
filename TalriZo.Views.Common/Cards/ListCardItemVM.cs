/*
 * Groups item view models into a list laid out in the given orientation. The list is required but
 * may be empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace TalriZo.Views.Common.Cards
{
  public class ListCardItemVM
  {
    public ListCardItemVM(Orientation orientation, IReadOnlyCollection<object> items)
    {
      Items = items ?? throw new ArgumentNullException(nameof(items));
      Orientation = orientation;
    }

    public IReadOnlyCollection<object> Items { get; }
    public Orientation Orientation { get; }
  }
}
