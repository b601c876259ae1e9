namespace Ui.Models
{
  using System.Collections.Generic;
  using Shared.Models;

  /// <summary>
  /// Compares control ids by their whole wire value, unit-conversion flag included, where the ids'
  /// own equality looks at type and index only.
  /// </summary>
  public class CustomCompositeIDComparer : IEqualityComparer<CompositeID>
  {
    public bool Equals(CompositeID x, CompositeID y)
    {
      if (ReferenceEquals(x, y)) return true;
      if (x == null || y == null) return false;
      return x.ID == y.ID;
    }

    public int GetHashCode(CompositeID obj)
    {
      return obj == null ? 0 : obj.ID.GetHashCode();
    }
  }
}
