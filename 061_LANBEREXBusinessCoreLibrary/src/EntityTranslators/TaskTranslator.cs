/*
 * Converts between a Task entity and a TaskSimpleAggregate in either direction, handing the nested
 * Matter and Employee conversions to the IEntityTranslatorService passed in. The generic overloads
 * forward to the Type-based ones.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
public class TaskTranslator : IEntityTranslator
{
	/// <see cref="LANBEREX.Infrastructure.Interface.Services.IEntityTranslator.CanTranslate(Type,Type)"/>
	public bool CanTranslate(Type targetType, Type sourceType)
	{
		// Either pairing is accepted, and because IsAssignableFrom is used, subclasses on the
		// matching side also qualify.
		return ((typeof(TaskSimpleAggregate).IsAssignableFrom(targetType)) && (typeof(Task).IsAssignableFrom(sourceType))) ||
			((typeof(Task).IsAssignableFrom(targetType)) && (typeof(TaskSimpleAggregate).IsAssignableFrom(sourceType)));
	}

	/// <see cref="LANBEREX.Infrastructure.Interface.Services.IEntityTranslator.CanTranslate{TTarget,TSource}()"/>
	public bool CanTranslate<TTarget,TSource>()
	{
		return CanTranslate(typeof(TTarget), typeof(TSource));
	}

	/// <see cref="LANBEREX.Infrastructure.Interface.Services.IEntityTranslator.Translate(IEntityTranslatorService,Type,object)"/>
	public Object Translate(IEntityTranslatorService service, Type targetType, Object source)
	{
		// Any target that is not assignable to TaskSimpleAggregate takes the reverse branch, so
		// the source must then be a TaskSimpleAggregate or the cast below throws.
		if (typeof(TaskSimpleAggregate).IsAssignableFrom(targetType))
		{
			var task = (Task)source;
			return new TaskSimpleAggregate
			{
				Task = task,
				Matter = (task.Matter != null) ? service.Translate<MatterSimpleAggregate>(task.Matter) : null,
				Employee = (task.Employee != null) ? service.Translate<EmployeeSimpleAggregate>(task.Employee) : null
			};
		}
		else
		{
			var aggregate = (TaskSimpleAggregate)source;
			var task = aggregate.Task;
			// The aggregate's own Task instance is updated and returned. A null Matter or Employee
			// leaves that property of the task as it was.
			if (aggregate.Matter != null)
			{
				task.Matter = service.Translate<Matter>(aggregate.Matter);
			}
			if (aggregate.Employee != null)
			{
				task.Employee = service.Translate<Employee>(aggregate.Employee);
			}

			return task;
		}
	}

	/// <see cref="LANBEREX.Infrastructure.Interface.Services.IEntityTranslator.Translate{TTarget}(IEntityTranslatorService,object)"/>
	public TTarget Translate<TTarget>(IEntityTranslatorService service, Object source)
	{
		return (TTarget)Translate(service, typeof(TTarget), source);
	}
}
}
