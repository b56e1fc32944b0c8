using System;

namespace LANBEREX.Infrastructure.Interface.Services
{
	/// <summary>
	/// Scope opened around cache reads (using GetDependencyContext()); disposing it closes the scope.
	/// </summary>
	public interface ICacheDependencyContext : IDisposable
	{
	}
}
