/*
 * Keeps a tracking list of decorators in step with a list of entities. The constructor wraps each
 * entity with the supplied function to fill the base list and holds on to the entity list. Later
 * additions and removals on the decorator list are copied to the entity list before the base
 * handling runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    [Serializable]
    public class DecoratedItemTrackingList<TEntity, TDecorator> : LANBEREX.Infrastructure.Interface.ItemTrackingList<TDecorator>
        where TEntity : class
        where TDecorator : Decorator<TEntity> {
     
        private Func<TEntity, TDecorator> _decorateFn;
        private IList<TEntity> _innerList;


        public DecoratedItemTrackingList(IList<TEntity> inner, Func<TEntity, TDecorator> decorateFn)
            : base(DecorateList(inner, decorateFn)) {
                _innerList = inner;
                _decorateFn = decorateFn;
        }


        private static IList<TDecorator> DecorateList(IList<TEntity> inner, Func<TEntity, TDecorator> decorateFn) {
            return inner.Select(en => decorateFn(en)).ToList();
        }


        protected override void OnEntityAdded(int index, TDecorator item) {
            // Inserts at the same index, so both lists must have stayed aligned since
            // construction.
            _innerList.Insert(index, item.Inner);
            base.OnEntityAdded(index, item);
        }


        protected override void OnEntityRemoved(int index, TDecorator item) {
            // Removes by value rather than by index, so the first equal entity is removed.
            _innerList.Remove(item.Inner);
            base.OnEntityRemoved(index, item);
        }
    }
}
