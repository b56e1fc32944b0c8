// Stand-in for ObjectBuilder (Composite UI Application Block): the injection attributes and IBuilderAware.
using System;

namespace Microsoft.Practices.ObjectBuilder
{
    /// <summary>Marks a property or parameter that gets a new instance of its type, built in the same WorkItem.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class CreateNewAttribute : Attribute
    {
    }

    /// <summary>Marks the constructor the builder calls when a type has several.</summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class InjectionConstructorAttribute : Attribute
    {
    }

    /// <summary>Implemented by objects that want to hear when the builder has finished or tears them down.</summary>
    public interface IBuilderAware
    {
        void OnBuiltUp(string id);

        void OnTearingDown();
    }
}
