/*
 * Public contract for a value that reports through IsNull whether it is null.
 */
namespace IBM.Data.Prireria
{
  public interface INullable
  {
    bool IsNull
    {
      get;
    }

  }
}
