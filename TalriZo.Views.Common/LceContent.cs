/*
 * Represents content in one of three states: loading, success or failure. The base class defaults
 * every flag to false and every value to null. Each private subclass overrides exactly one flag
 * plus, for success or failure, its payload. Instances are built only through the static factories
 * on the non-generic class, so callers test IsLoading, IsSuccess or IsFailure, never concrete
 * types.
 */
using System;

namespace TalriZo.Views.Common
{
  public abstract class LceContent<T>
    where T : class
  {
    public virtual T Content => default(T);
    public virtual Exception Exception => default(Exception);
    public virtual bool IsSuccess => false;
    public virtual bool IsLoading => false;
    public virtual bool IsFailure => false;
  }
  
  /// <summary>
  /// Derives from LceContent&lt;object&gt; only so its nested private state classes can subclass
  /// the generic base and its factories can reach them.
  /// </summary>
  public abstract class LceContent : LceContent<object>
  {
    public static LceContent<TType> CreateLoading<TType>()
      where TType : class
    {
      return new Loading<TType>();
    }

    public static LceContent<TType> CreateSuccess<TType>(TType content)
      where TType : class
    {
      return new Success<TType>(content);
    }

    public static LceContent<TType> CreateFailure<TType>(Exception e)
      where TType : class
    {
      return new Failure<TType>(e);
    }

    private class Success<T> : LceContent<T>
      where T : class
    {
      public Success(T content)
      {
        // No null check, so a success can carry null content.
        Content = content;
      }

      public override T Content { get; }
      public override bool IsSuccess => true;
    }

    private class Failure<T> : LceContent<T>
      where T : class
    {
      public Failure(Exception exception)
      {
        // A failure must carry an exception; null throws immediately.
        Exception = exception ?? throw new ArgumentNullException(nameof(exception));
      }

      public override Exception Exception { get; }
      public override bool IsFailure => true;
    }

    private class Loading<T> : LceContent<T>
      where T : class
    {
      public override bool IsLoading => true;
    }
  }
}
