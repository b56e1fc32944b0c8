/*
 * Declares read-only contracts for a feature, identified by id, name and version, and for a
 * feature plugin, which has a name and version but no id.
 */
using System;

namespace CMS.Business.Feature.Shared
{
	public interface IFeature
	{
		Guid Id { get; }
		string Name { get; }
		string Version { get; }
	}

	public interface IFeaturePlugin
	{
		string Name { get; }
		string Version { get; }
	}

	/// <summary>
	/// A feature plugin whose feature non-admin roles do not get by default.
	/// </summary>
	public interface IFeaturePluginDisallowByDefault : IFeaturePlugin
	{
	}
}
