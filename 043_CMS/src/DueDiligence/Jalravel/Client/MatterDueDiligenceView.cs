/*
 * Defines four context-menu commands for the matter due-diligence view: mark complete, review
 * identity verification, set new risk level and review risk level. Each one keeps the view handed
 * to its constructor and sets its menu label through Text. Every one enables itself whenever its
 * popup starts and passes clicks to the CMSMenuCommand base handler.
 */
using CMS.Ui.MenuCommands;
using System;

namespace DueDiligence.Jalravel.Client
{
    internal class UpdateDueDiligenceCommand : CMSMenuCommand
    {
        /// <summary>
        /// Set once in the constructor and kept for the life of the command.
        /// </summary>
        private MatterDueDiligenceView gridView;

        public UpdateDueDiligenceCommand(MatterDueDiligenceView gridView)
        {
            Text = "Mark Complete";
            this.gridView = gridView;
        }

        public override void OnPopupStart()
        {
            // Enabled each time the popup opens, with no check of the view's state.
            Enabled = true;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }
    }

    internal class ReviewIdenitityVerificationMenuCommand : CMSMenuCommand
    {
        private MatterDueDiligenceView clientDueDiligenceView;

        /// <summary>
        /// Stores the view before setting the label, the reverse of UpdateDueDiligenceCommand, and
        /// neither step depends on the other.
        /// </summary>
        public ReviewIdenitityVerificationMenuCommand(MatterDueDiligenceView clientDueDiligenceView)
        {
            this.clientDueDiligenceView = clientDueDiligenceView;
            Text = "Review Identity Verification";
        }

        public override void OnPopupStart()
        {
            Enabled = true;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }
    }

    internal class SetNewRiskLevel : CMSMenuCommand
    {
        private MatterDueDiligenceView clientDueDiligenceView;

        public SetNewRiskLevel(MatterDueDiligenceView clientDueDiligenceView)
        {
            this.clientDueDiligenceView = clientDueDiligenceView;
            Text = "Set New Risk Level";
        }

        public override void OnPopupStart()
        {
            Enabled = true;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }
    }

    internal class ReviewRiskLevel : CMSMenuCommand
    {
        private MatterDueDiligenceView clientDueDiligenceView;

        public ReviewRiskLevel(MatterDueDiligenceView clientDueDiligenceView)
        {
            this.clientDueDiligenceView = clientDueDiligenceView;
            Text = "Review Risk Level";
        }

        public override void OnPopupStart()
        {
            Enabled = true;
        }

        protected override void OnClick(EventArgs e)
        {
            // As in the other three commands, any click behaviour comes from the base class.
            base.OnClick(e);
        }
    }
}
