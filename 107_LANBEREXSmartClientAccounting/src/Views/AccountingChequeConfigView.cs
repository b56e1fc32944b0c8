/*
 * Provides a settings page with no controls of its own that meets the settings and commit
 * contracts without doing anything. Loading and cancelling are empty, and committing reports
 * success without saving.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.XtraSpellChecker;
using LANBEREX.SmartClient.Infrastructure;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Accounting.Library;
using LANBEREX.Accounting.Library.Configuration;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Humanizer;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.XtraGrid.Scrolling;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using BaseView = LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class AccountingChequeConfigView : BaseView, ISettingsItemView, ICommitableView
    {
        private IContainer components;

        public AccountingChequeConfigView() : base()
        {
            this.InitializeComponent();
        }

        public void LoadSettings()
        {
        }

        /// <summary>
        /// Returns true without saving anything, so a caller that checks the result goes on as if
        /// the commit worked.
        /// </summary>
        public bool Commit()
        {
            return true;
        }

        public void Cancel()
        {
        }

        /// <summary>
        /// Releases the designer container only when disposing from code, then lets the base class
        /// clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the component container that Dispose releases and scales the layout by screen
        /// DPI.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }

    }
}
