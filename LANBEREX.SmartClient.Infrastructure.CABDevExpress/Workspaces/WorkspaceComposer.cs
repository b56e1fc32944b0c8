using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Infrastructure.CABDevExpress.Workspaces
{
    /// <summary>What a control that is a workspace does when its SmartParts are shown, activated, hidden or closed.</summary>
    internal interface IComposableWorkspace<TSmartPart, TSmartPartInfo>
    {
        void OnActivate(TSmartPart smartPart);

        void OnApplySmartPartInfo(TSmartPart smartPart, TSmartPartInfo smartPartInfo);

        void OnShow(TSmartPart smartPart, TSmartPartInfo smartPartInfo);

        void OnHide(TSmartPart smartPart);

        void OnClose(TSmartPart smartPart);
    }

    /// <summary>
    /// The workspace bookkeeping (SmartParts shown, the active one, the events) of a control that cannot derive
    /// from Workspace: it keeps them and hands the showing back to the control.
    /// </summary>
    internal class WorkspaceComposer<TSmartPart, TSmartPartInfo> : Workspace<TSmartPart, TSmartPartInfo>
        where TSmartPartInfo : ISmartPartInfo, new()
    {
        private readonly IComposableWorkspace<TSmartPart, TSmartPartInfo> owner;

        public WorkspaceComposer(IComposableWorkspace<TSmartPart, TSmartPartInfo> owner)
        {
            this.owner = owner;
        }

        /// <summary>The control made this SmartPart active itself (a click): record it and tell the subscribers.</summary>
        public void Activated(object smartPart)
        {
            SetActiveSmartPart(smartPart);
            RaiseSmartPartActivated(smartPart);
        }

        /// <summary>The SmartPart went away with its control (disposed): forget it.</summary>
        public void Removed(TSmartPart smartPart)
        {
            CloseInternal(smartPart);
        }

        public TSmartPartInfo Convert(ISmartPartInfo info)
        {
            return ConvertFrom(info);
        }

        protected override void OnActivate(TSmartPart smartPart)
        {
            owner.OnActivate(smartPart);
        }

        protected override void OnApplySmartPartInfo(TSmartPart smartPart, TSmartPartInfo smartPartInfo)
        {
            owner.OnApplySmartPartInfo(smartPart, smartPartInfo);
        }

        protected override void OnShow(TSmartPart smartPart, TSmartPartInfo smartPartInfo)
        {
            owner.OnShow(smartPart, smartPartInfo);
        }

        protected override void OnHide(TSmartPart smartPart)
        {
            owner.OnHide(smartPart);
        }

        protected override void OnClose(TSmartPart smartPart)
        {
            owner.OnClose(smartPart);
        }
    }
}
