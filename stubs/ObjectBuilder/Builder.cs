// Stand-in for ObjectBuilder (Composite UI Application Block): a builder that runs its strategies stage by stage.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.ObjectBuilder
{
    /// <summary>The stages a build runs through, in this order.</summary>
    public enum BuilderStage
    {
        PreCreation,
        Creation,
        Initialization,
        PostInitialization
    }

    /// <summary>Key of an object that the locator hands out: its type and, optionally, its id.</summary>
    public sealed class DependencyResolutionLocatorKey
    {
        public DependencyResolutionLocatorKey(Type type, string id)
        {
            Type = type;
            ID = id;
        }

        public Type Type { get; private set; }

        public string ID { get; private set; }
    }

    /// <summary>Finds the objects a build may depend on.</summary>
    public interface IReadableLocator
    {
        object Get(object key);

        TItem Get<TItem>(object key);
    }

    /// <summary>What a strategy sees of the build under way.</summary>
    public interface IBuilderContext
    {
        IReadableLocator Locator { get; }
    }

    public interface IBuilderStrategy
    {
        object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild);

        object TearDown(IBuilderContext context, object item);
    }

    /// <summary>Base of the strategies: each hands back the object it was given, possibly changed or replaced.</summary>
    public abstract class BuilderStrategy : IBuilderStrategy
    {
        public virtual object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
        {
            return existing;
        }

        public virtual object TearDown(IBuilderContext context, object item)
        {
            return item;
        }
    }

    /// <summary>The strategies of a builder, kept by stage in the order they were added.</summary>
    public class StrategyList
    {
        private readonly SortedDictionary<BuilderStage, List<IBuilderStrategy>> stages = new SortedDictionary<BuilderStage, List<IBuilderStrategy>>();

        public void Add(IBuilderStrategy strategy, BuilderStage stage)
        {
            List<IBuilderStrategy> list;
            if (!stages.TryGetValue(stage, out list))
            {
                stages[stage] = list = new List<IBuilderStrategy>();
            }
            list.Add(strategy);
        }

        public void AddNew<TStrategy>(BuilderStage stage) where TStrategy : IBuilderStrategy, new()
        {
            Add(new TStrategy(), stage);
        }

        internal List<IBuilderStrategy> InOrder()
        {
            List<IBuilderStrategy> all = new List<IBuilderStrategy>();
            foreach (List<IBuilderStrategy> list in stages.Values)
            {
                all.AddRange(list);
            }
            return all;
        }
    }

    /// <summary>Builds objects by running every strategy in stage order; tears them down in the reverse order.</summary>
    public class Builder
    {
        private readonly StrategyList strategies = new StrategyList();

        public StrategyList Strategies
        {
            get { return strategies; }
        }

        public object BuildUp(IReadableLocator locator, Type typeToBuild, object existing, string idToBuild)
        {
            IBuilderContext context = new BuilderContext(locator);
            foreach (IBuilderStrategy strategy in strategies.InOrder())
            {
                existing = strategy.BuildUp(context, typeToBuild, existing, idToBuild);
            }
            return existing;
        }

        public object TearDown(IReadableLocator locator, object item)
        {
            IBuilderContext context = new BuilderContext(locator);
            List<IBuilderStrategy> all = strategies.InOrder();
            for (int i = all.Count - 1; i >= 0; i--)
            {
                item = all[i].TearDown(context, item);
            }
            return item;
        }

        private sealed class BuilderContext : IBuilderContext
        {
            public BuilderContext(IReadableLocator locator)
            {
                Locator = locator;
            }

            public IReadableLocator Locator { get; private set; }
        }
    }
}
