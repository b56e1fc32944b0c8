/*
 * Base for plugins; it exposes the runtime Type of the implementation.
 */
using System;

namespace CMS.Business.Plugin
	{
	public interface IPlugin
		{
		Type PluginInstance { get; }
		}
	}
