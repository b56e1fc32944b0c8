/*
 * Holds four string constants, each a display label for a conflict-check mask choice; the empty
 * constructor does nothing.
 */
using System;

namespace CMS.Ui.Forms.Constants
{
	internal class ConflictCheckMaskTypes
	{
		public const String SHOW_ALL = "Show All";
		public const String OBFUSCATE = "Obfuscate";
		public const String ALERT_OWNER = "Hide And Alert Owner";
		public const String ALERT_DESIGNATED = "Hide and Alert Designated Person";

		public ConflictCheckMaskTypes()
		{
		}
	}
}
