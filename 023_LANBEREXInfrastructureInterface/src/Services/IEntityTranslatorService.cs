using System;

namespace LANBEREX.Infrastructure.Interface.Services
{
	/// <summary>
	/// Registry of entity translators: each translation is handed to the first registered
	/// translator that can translate from the source's type to the target type.
	/// </summary>
	public interface IEntityTranslatorService
	{
		void RegisterEntityTranslator(IEntityTranslator translator);

		IEntityTranslator FindTranslator(Type targetType, Type sourceType);

		bool CanTranslate(Type targetType, Type sourceType);

		object Translate(Type targetType, object source);

		TTarget Translate<TTarget>(object source);
	}
}
