/*
 * Members are numbered implicitly from 0, so reordering them changes their underlying values.
 */
namespace CMS.Business.DataDriven
{
  public enum OneToManyReplacementAlignment
  {
    Left,
    Right,
    Middle,
    None
  }
}
