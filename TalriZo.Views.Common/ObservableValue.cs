/*
 * Holds a value that raises property change notification on Value. It invokes the optional
 * callback only when an assignment actually changes the value.
 */
using System;
using Caliburn.Micro;

namespace TalriZo.Views.Common
{
  public class ObservableValue<T> : PropertyChangedBase
  {
    private readonly Action<T> _onChanged;
    private T _value;

    public ObservableValue(Action<T> onChanged = null)
    {
      // The value starts at default(T), for example 0 or null.
      _onChanged = onChanged;
    }

    public ObservableValue(T initialValue, Action<T> onChanged = null)
    {
      _value = initialValue;
      _onChanged = onChanged;
    }

    public T Value
    {
      get => _value;
      set
      {
        if (Set(ref _value, value))
        {
          _onChanged?.Invoke(value);
        }
      }
    }
  }
}
