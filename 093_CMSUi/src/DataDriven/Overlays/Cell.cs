/*
 * Places one data-driven attribute at a tab, row and location slot in an overlay layout, and
 * passes its updated, user-defined and published flags straight through to the attribute.
 */
using System;
using CMS.Business.DataDriven;

namespace CMS.Ui.DataDriven.Overlays
{
  public class Cell
  {
    public int[] Position
    {
      get
      {
        // A new array is built on every read, so changing the returned array does not move the
        // cell.
        return new int[] { Tab, Row, Loc };
      }
      set
      {
        // Arrays of any other length are ignored, and the old position stays.
        if (value.Length == 3)
        {
          Tab = value[0];
          Row = value[1];
          Loc = value[2];
        }
      }
    }

    public Cell(IDataDrivenAttributeModel attribute)
    {
      Attribute = attribute;
      // A -1 in each slot marks a cell with no position yet. The second constructor keeps these
      // values when its array is not three long.
      Position = new int[] { -1, -1, -1 };
    }

    public Cell(IDataDrivenAttributeModel attribute, int[] position) : this(attribute)
    {
      Position = position;
    }

    public int Tab { get; set; }
    public int Row { get; set; }
    public int Loc { get; set; }
    public IDataDrivenAttributeModel Attribute { get; set; }
    public bool IsUpdated
    {
      get { return Attribute.Overlayed; }
      set { Attribute.Overlayed = value; }
    }
    public bool IsUserGenerated
    {
      get { return Attribute.UserDefined; }
      set { Attribute.UserDefined = value; }
    }
    public bool? IsPublished
    {
      get => Attribute.IsPublished;
      set => Attribute.IsPublished = value;
    }

    public int WidthPercentage { get; internal set; }

    /// <summary>
    /// There is no bounds check: from Loc 0, MoveLeft gives -1.
    /// </summary>
    public void MoveLeft()
    {
      --Loc;
    }

    public void MoveRight()
    {
      ++Loc;
    }

    public void MoveUp()
    {
      --Row;
    }

    public void MoveDown()
    {
      ++Row;
    }

    public override string ToString()
    {
      return String.Format("{0},{1},{2} : {3}", Tab, Row, Loc, Attribute.Name); 
    }
  }
}
