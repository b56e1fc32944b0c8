/*
 * Gives a dragged item of type T and a way to remove it from its source.
 */
namespace CMS.Ui.Forms
{
    public interface IDragDropItem<T>
    {
         T Item { get; }

         void RemoveFromSource();
    }
}
