using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Interface.Services;

namespace LANBEREX.Infrastructure.Library.Services
{
    /// <summary>
    /// The registry of entity translators. A translation goes to the first registered translator
    /// that can translate the source's type into the target type; the translator gets this service
    /// so that it can translate nested members in turn.
    /// </summary>
    public class EntityTranslatorService : IEntityTranslatorService
    {
        private readonly List<IEntityTranslator> translators = new List<IEntityTranslator>();

        public void RegisterEntityTranslator(IEntityTranslator translator)
        {
            Guard.ArgumentNotNull(translator, "translator");
            lock (this.translators)
            {
                this.translators.Add(translator);
            }
        }

        public IEntityTranslator FindTranslator(Type targetType, Type sourceType)
        {
            lock (this.translators)
            {
                return this.translators.FirstOrDefault(t => t.CanTranslate(targetType, sourceType));
            }
        }

        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return FindTranslator(targetType, sourceType) != null;
        }

        public object Translate(Type targetType, object source)
        {
            Guard.ArgumentNotNull(targetType, "targetType");
            if (source == null)
            {
                return null;
            }

            var translator = FindTranslator(targetType, source.GetType());
            if (translator == null)
            {
                throw new EntityTranslatorException(string.Format("No translator is registered to translate {0} into {1}.", source.GetType(), targetType));
            }

            return translator.Translate(this, targetType, source);
        }

        public TTarget Translate<TTarget>(object source)
        {
            return (TTarget)Translate(typeof(TTarget), source);
        }
    }
}
