/*
 * One distribution channel. It builds a config UI, parses configs from strings, offers per-item
 * instruction controls and supplies its ribbon shortcut, tooltip and glyphs. It also answers
 * whether a type or an item can be sent. DistributeItem returns a ChannelDistributionResult for
 * one item under a config. Start takes a config, while Complete takes none.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraBars;
using DevExpress.Utils;

using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

using Microsoft.Practices.CompositeUI;
using System.Drawing;


namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
	/// <summary>
	/// Handler signature for process events, carrying ProcessEventArgs.
	/// </summary>
	public delegate void ProcessEventHandler(object sender, ProcessEventArgs e);

	public interface IDistributor
	{
		IDistributorConfigUI CreateConfigUI(WorkItem workItem, IDictionary<string, object> args);
		IDistributorConfig CreateConfig(string data);
		
		Control CreateInstructionUI(IDistributableItem item, WorkItem workItem);

		bool IsStandard { get; }

		string ChannelName { get; }

		string QuickDistributionChannelName { get; }

		BarShortcut ShortcutKey { get; }

		SuperToolTipSetupArgs ToolTipArgs { get; }

		Bitmap Glyph { get; }

		Bitmap LargeGlyph { get; }

		bool CanDistribute(Type type);

		bool CanDistribute(IDistributableItem item, IDictionary<string, object> args);

		ChannelDistributionResult DistributeItem(IDistributableItem distributable, IDistributorConfig config);

	    void Start(IDistributorConfig config);

        void Complete();
	}
}
