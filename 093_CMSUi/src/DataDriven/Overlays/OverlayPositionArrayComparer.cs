/*
 * Compares int arrays by length and by content in order, so two separately built arrays holding
 * the same position count as the same key.
 */
using System.Collections.Generic;

namespace CMS.Ui.DataDriven.Overlays
{
  public class OverlayPositionArrayComparer : IEqualityComparer<int[]>
  {
    public bool Equals(int[] x, int[] y)
    {
      if (x.Length != y.Length)
      {
        return false;
      }
      for (int i = 0; i < x.Length; i++)
      {
        if (x[i] != y[i])
        {
          return false;
        }
      }
      return true;
    }

    public int GetHashCode(int[] obj)
    {
      int hash = 17;
      for (int i = 0; i < obj.Length; i++)
      {
        // For {1,2,3}: 17*23+1=392, 392*23+2=9018, 9018*23+3=207417; the order of the elements
        // changes the result.
        hash = hash * 23 + obj[i];
      }
      return hash;
    }
  }
}
