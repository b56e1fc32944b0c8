/*
 * Holds one process-wide email sender, chosen when the singleton is constructed, and forwards send
 * requests to it. When several plugins are found, the first one that is not the standalone SMTP
 * plugin wins. The standalone plugin is used only if it is the sole plugin found.
 */
using CMS.Business.Doc;
using System.Collections.Generic;
using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.Email
{
	public class EmailUtil
	{
		private static EmailUtil instance = new EmailUtil();
		private IEmailPlugin plugin;

		private EmailPluginManager emailPluginManager;

		public static EmailUtil Instance
		{
			get { return instance; }
		}

		public EmailUtil()
		{
			emailPluginManager = new EmailPluginManager();

			var plugins = emailPluginManager.GetPlugins();

			if (plugins.Count == 1)
			{
				plugin = plugins[0] as IEmailPlugin;
			}
			else
			{
				foreach (var o in plugins)
				{
					var p = o as IEmailPlugin;
					if (p != null)
					{
						if (p.PluginInstance == typeof(StandaloneEmailPlugin))
						{
							continue;
						}
						else
						{
							plugin = p;
							break;
						}
					}
				}
			}
		}

		public EmailSendResponse SendEmail(string from, string to, string subject, string message,
										   List<IDocumentInfo> attachments)
		{
			if (plugin != null)
			{
				// This overload leaves IsMessageHTML, FileToID and FileToObjectID at their
				// defaults.
				return plugin.SendEmail(new EmailPluginArgs() { From = from, To = to, Subject = subject, Message = message, Attachments = attachments });
			}
			// With no plugin, callers get a failed response instead of an exception.
			return new EmailSendResponse() {Result = false, Message = "No email sending plugin found"};
		}

		public EmailSendResponse SendEmail(EmailPluginArgs args)
		{
			if (plugin != null)
				return plugin.SendEmail(args);

			return new EmailSendResponse() {Result = false, Message = "No email sending plugin found"};
		}
	}
}
