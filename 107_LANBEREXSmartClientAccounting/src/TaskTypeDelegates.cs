/*
 * Two event handler delegate types that carry a typed payload in the generic EventArgs wrapper: a
 * formatted task type in one, an auto-text item in the other.
 */
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting
{
	public delegate void MatchEventHandler(object sender, EventArgs<FormattedTaskType> e);
    public delegate void TextMatchEventHandler(object sender, EventArgs<UIAutoText> e);
}
