#region Using Namespaces.
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;
#endregion

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    /// <summary>
    /// Converts an employee-client assignment to and from its aggregate, with the employee as a
    /// simple aggregate.
    /// </summary>
    public class EmployeeClientTranslator : IEntityTranslator
	{
		#region IEntityTranslator Implementation.
		/// <summary>
		/// Determines if the given type is supported by this translator.
		/// </summary>
		/// <param name="targetType">The target type that the translator will translate to.</param>
		/// <param name="sourceType">The source type that the translator will translate from.</param>
		/// <returns>Returns True if the translation is supported, False if otherwise.</returns>
		public bool CanTranslate(Type targetType, Type sourceType)
        {
            return typeof(EmployeeClient).IsAssignableFrom(targetType) &&
                typeof(EmployeeClientAggregate).IsAssignableFrom(sourceType)
                || typeof(EmployeeClientAggregate).IsAssignableFrom(targetType) &&
                typeof(EmployeeClient).IsAssignableFrom(sourceType);
        }

		/// <summary>
		/// Determines if the given type is supported by this translator.
		/// </summary>
		/// <typeparam name="TTarget">The target type that the translator will translate to.</typeparam>
		/// <typeparam name="TSource">The source type that the translator will translate from.</typeparam>
		/// <returns>Returns True if the translation is supported, False if otherwise.</returns>
		public bool CanTranslate<TTarget,TSource>( )
		{
			return CanTranslate(typeof(TTarget),typeof(TSource));
		}

		/// <summary>
		/// Translates the specified source object to the type of targetType.
		/// </summary>
		/// <param name="service">The EntityTranslatorService instance.</param>
		/// <param name="source">An instance of the object that will be translated to targetType.</param>
		public object Translate(IEntityTranslatorService service, Type targetType, object source)
		{
            // Both the target type and the runtime source type must match; any other pairing
            // throws EntityTranslatorException.
            if (typeof(EmployeeClient).IsAssignableFrom(targetType) &&
                source is EmployeeClientAggregate)
            {
                var aggregate = (EmployeeClientAggregate)source;
                // Clones the assignment so the returned record is independent of the one held by
                // the aggregate.
                var result = EntityUtils.Clone(aggregate.EmployeeClient);
                // A null employee keeps whatever Employee the cloned assignment already had.
                if (aggregate.Employee != null)
                {
                    result.Employee = service.Translate<Employee>(aggregate.Employee);
                }
                return result;
            }
            else if (typeof(EmployeeClientAggregate).IsAssignableFrom(targetType) &&
                source is EmployeeClient)
            {
                var employeeMatter = (EmployeeClient)source;
                return new EmployeeClientAggregate
                {
                    EmployeeClient = EntityUtils.Clone(employeeMatter),
                    Employee = employeeMatter.Employee == null ? null : service.Translate<EmployeeSimpleAggregate>(employeeMatter.Employee)
                };
            }
            else
                throw new EntityTranslatorException("Translation not supported");
        }

		/// <summary>
		/// Translates the specified source object to the type of TTarget.
		/// </summary>
		/// <typeparam name="TTarget">The target type to translate to.</typeparam>
		/// <param name="service">An instance of the EntityTranslatorService</param>
		/// <param name="source">The source object that will be translated to TTarget.</param>
		/// <returns>An object of type TTarget.</returns>
		public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
		{
			return (TTarget)Translate(service,typeof(TTarget),source);
		}

		#endregion
	}
}
