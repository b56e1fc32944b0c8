/*
 * Hosts a settlement adjustment worksheet for one case: it builds a ConveyancingPurchase from the
 * case info and binds it to the designer's binding source, which feeds the header labels, the
 * adjustment-item grid and the settlement-cheque grid. Every edit follows the same path: change
 * _matter, call Commit (which commits the matter and raises ValueChanged), then call
 * RefreshCurrentTabPage to push the new values back into the bound controls. Items and cheques are
 * edited in modal edit views that change the object in place, so a cancelled edit is undone by
 * swapping in a deep copy taken beforehand. Four toggle buttons each create or delete one system
 * cheque, told apart by a SystemCheque number from 1 to 4. The loading flag must stay true until
 * the constructor has finished setting those buttons, so their handlers do not create or delete
 * cheques during setup.
 */
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Settlement.Client.DataTypes;
using CMS.Settlement.Client.Properties;
using CMS.Ui.Doc;
using DevExpress.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc;
using CMS.Business.Case;
using CMS.Business.DataDriven.Archive;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using CMS.Ui.Archive.Forms;
using CMS.Business.Doc.Folder;
using CMS.Business.Util;
using CMS.Business.Domain;
using DevExpress.XtraEditors;
using CMS.Config;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace CMS.Settlement.Client.Render
{
    public partial class RateAdjustmentWorksheetView : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Working model behind all bindings; it may be replaced by UpdateInternalMatter, and
        /// RefreshCurrentTabPage rebinds to whatever instance is current.
        /// </summary>
        private ConveyancingPurchase _matter;
        private CMS.Business.DataDriven.Case.IDataDrivenCaseInfo _caseInfo;
        /// <summary>
        /// Raised by Commit after each committed change, so a host can react to edits made in this
        /// view.
        /// </summary>
        public event EventHandler ValueChanged;
        /// <summary>
        /// Re-entry guard for the margin-rate handler while it writes the bound MarginPercentage
        /// value.
        /// </summary>
        bool checkChanging = false;
        /// <summary>
        /// Re-entry guard for the GST-applies handler while it updates and rebinds the matter.
        /// </summary>
        bool gstChanging = false;
        /// <summary>
        /// Back colour restored when a system-cheque toggle is switched off. It starts as the
        /// header group's colour, and the four toggle handlers share it: each overwrites it just
        /// before darkening its own button.
        /// </summary>
        Color buttonDefColor;
        /// <summary>
        /// True while the constructor runs. The four cheque toggle handlers return at once while it
        /// is set, so restoring the saved Checked states does not create or delete cheques.
        /// </summary>
        bool loading = true;
        log4net.ILog Log = CMS.Business.Util.CMSLogger.Logger;

        /// <summary>
        /// Controls must exist before the matter is bound, so InitializeComponent runs before the
        /// binding source gets its data.
        /// </summary>
        public RateAdjustmentWorksheetView(CMS.Business.DataDriven.Case.IDataDrivenCaseInfo caseInfo)
        {
            _caseInfo = caseInfo;
            InitializeComponent();

            // The session is looked up by interface and name; the same lookup is repeated in
            // UpdateInternalMatter.
            CMS.Business.DataDriven.IDataDrivenOneToManyMgmtSession session = (CMS.Business.DataDriven.IDataDrivenOneToManyMgmtSession)CMS.Business.Util.SessionResolver.Resolve(typeof(CMS.Business.DataDriven.IDataDrivenOneToManyMgmtSession), "GenericOneToManyMgmtSession");
            _matter = new ConveyancingPurchase(session, _caseInfo);
            conveyancingDataBindingSource.DataSource = _matter;

            // These assignments fire CheckedChanged, but loading is still true, so the handlers
            // skip cheque creation and only the saved state is shown.
            createGSTChequeButton.Checked = _matter.GSTChequeCreated;
            createDifferenceChequeButton.Checked = _matter.ShortfallChequeCreated;
            createDebtorBalanceChequeButton.Checked = _matter.DebtorBalanceChequeCreated;
            createStampDutyChequeButton.Checked = _matter.StampDutyChequeCreated;


            purchasePriceSpinEdit.EditValue = _matter.PriceexGST;
            // When the "Price ex. GST" attribute has a formatter, the price is treated as derived:
            // the editor becomes read-only and disabled, and the user cannot type a value.
            purchasePriceSpinEdit.ReadOnly = (_caseInfo.AttributePairs["Price ex. GST"].Model.AttributeFormatter != null);
            purchasePriceSpinEdit.Enabled = (_caseInfo.AttributePairs["Price ex. GST"].Model.AttributeFormatter == null);

            buttonDefColor = headerGroupControl.BackColor;

            // GST controls must follow the loaded GSTApplies value before the first refresh;
            // Commit then announces the initial state to the host.
            this.SetGSTVisibility();
            Commit();
            this.RefreshCurrentTabPage();
            loading = false;
        }

        /// <summary>
        /// Replaces the matter only for a new case or for a richer copy of the same case. Because
        /// &amp;&amp; binds tighter than ||, the test reads: _caseInfo is null, or (same ID and
        /// more attributes). For example, the same ID with 12 attributes replacing one with 10
        /// rebuilds the matter, while 10 replacing 12 is ignored. Bindings are not reset here; the
        /// next RefreshCurrentTabPage picks up the new instance.
        /// </summary>
        public void UpdateInternalMatter(CMS.Business.DataDriven.Case.IDataDrivenCaseInfo caseInfo)
        {

            if (_caseInfo == null || caseInfo.ID == _caseInfo.ID && caseInfo.Attributes.Count > _caseInfo.Attributes.Count)
            {
                _caseInfo = caseInfo;
                CMS.Business.DataDriven.IDataDrivenOneToManyMgmtSession session = (CMS.Business.DataDriven.IDataDrivenOneToManyMgmtSession)CMS.Business.Util.SessionResolver.Resolve(typeof(CMS.Business.DataDriven.IDataDrivenOneToManyMgmtSession), "GenericOneToManyMgmtSession");
                _matter = new ConveyancingPurchase(session, _caseInfo);
            }
        }
        /// <summary>
        /// The adjustment-item schema is checked once the control loads. If the check throws, the
        /// message is shown and the hosting form is closed.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                ConveyancingAdjustmentItem.VerifySchema();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Settlement Adjustment Calculator", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.ParentForm.Close();
            }
        }

        private void TabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            RefreshCurrentTabPage();
        }

        /// <summary>
        /// Removes the focused adjustment item. The cheques stay in place, and any ChequeID held by
        /// the removed item is left untouched.
        /// </summary>
        private void DeleteSettlementItemButton_Click(object sender, EventArgs e)
        {
            ConveyancingAdjustmentItem adjustment = (ConveyancingAdjustmentItem)(apportionablesGridView.GetRow(apportionablesGridView.FocusedRowHandle));
            _matter.AdjustmentItems.Remove(adjustment);

            Commit();
            this.RefreshCurrentTabPage();
        }

        /// <summary>
        /// Double-clicking with no focused row (GetRow returns null) falls through to adding a new
        /// item. Otherwise the focused item is edited in place in a dialog.
        /// </summary>
        private void NonApportionablesGridView_DoubleClick(object sender, EventArgs e)
        {
            ConveyancingAdjustmentItem old = (ConveyancingAdjustmentItem)(apportionablesGridView.GetRow(apportionablesGridView.FocusedRowHandle));
            // A deep copy is taken before editing, because the dialog changes the live object and
            // cancel must restore the values it had before.
            ConveyancingAdjustmentItem backup = old?.DeepCopy();

            if (old == null)
            {
                this.AddSettlementItemButton_Click(sender, e);
                return;
            }

            SettlementItemEditView settlementItemEditView = new SettlementItemEditView(old);
            FormSpecs formSpecs = new FormSpecs
            {
                Title = "Settlement Item",
                FormBorderStyle = FormBorderStyle.Fixed3D
            };

            if (DisplayUtils.ShowDialog(settlementItemEditView, formSpecs) == DialogResult.OK)
            {
                _matter.SetAdjustmentItemsAsDirty();
            }
            else
            {
                // On cancel the edited object is swapped for the backup. The backup goes in
                // through Add, so it is appended rather than put back at its old position.
                _matter.AdjustmentItems.Remove(old);
                _matter.AdjustmentItems.Add(backup);
            }

            Commit();
            this.RefreshCurrentTabPage();
        }

        /// <summary>
        /// Adds a non-apportionable item through a dialog. It requires an adjustment date later
        /// than DateTimeUtil.MIN_VALUE, so that period-based values have a reference date.
        /// </summary>
        private void AddSettlementItemButton_Click(object sender, EventArgs e)
        {
            if (_matter.AdjustmentDate == null || _matter.AdjustmentDate <= DateTimeUtil.MIN_VALUE)
            {
                MessageBox.Show("Please set an adjustment date before adding items.", "No Adjustment Date Set", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // AddNew puts a pending row in the list. Its index is kept so the row can later be
            // confirmed with EndNew or dropped with CancelNew.
            ConveyancingAdjustmentItem settlementItem = _matter.AdjustmentItems.AddNew();

            int neWItemIndex = _matter.AdjustmentItems.IndexOf(settlementItem);
            settlementItem.Class = CMS.Settlement.Shared.Constants.ItemClass.NonApportionable;

            SettlementItemEditView settlementItemEditView = new SettlementItemEditView(settlementItem);

            FormSpecs formSpecs = new FormSpecs
            {
                Title = "New Item",
                FormBorderStyle = FormBorderStyle.Fixed3D
            };

            if (DisplayUtils.ShowDialog(settlementItemEditView, formSpecs) == DialogResult.OK)
            {
                // An item adjusted as paid is flagged to create a cheque, which ticks the Cheque
                // column in the grid.
                if (settlementItem.OwingorPaid == CMS.Settlement.Shared.Constants.PaymentStatusTypes.AdjustedAsPaid)
                {
                    settlementItem.CreateCheque = true;
                }

                _matter.AdjustmentItems.EndNew(neWItemIndex);
                _matter.SetAdjustmentItemsAsDirty();
                Commit();
                this.RefreshCurrentTabPage();
            }
            else
            {
                // On cancel the pending row is discarded and nothing is committed, so the host
                // gets no ValueChanged.
                _matter.AdjustmentItems.CancelNew(neWItemIndex);
            }
        }

        private void DeleteChequeButton_Click(object sender, EventArgs e)
        {
            this.DeleteRow(settlementChequeGridView);
        }


        /// <summary>
        /// Removes the focused cheque from a grid. If the cheque has a non-empty ChequeID that some
        /// adjustment item points to, the first such item has its ChequeID cleared to Guid.Empty
        /// before the cheque is removed.
        /// </summary>
        private void DeleteRow(GridView gridView)
        {
            ConveyancingSettlementCheque Cheque = (ConveyancingSettlementCheque)gridView.GetRow(gridView.FocusedRowHandle);

            if (Cheque?.ChequeID != null &&
               Cheque.ChequeID != Guid.Empty)
            {
                if (_matter.AdjustmentItems.Select(ai => ai.ChequeID).ToArray().Contains(Cheque.ChequeID))
                {
                    var items = _matter.AdjustmentItems.Where(ai => ai.ChequeID == Cheque.ChequeID).ToArray();
                    if (items.Count() > 0)
                    {
                        items[0].ChequeID = Guid.Empty;
                    }
                }
            }

            _matter.SettlementCheques.Remove(Cheque);
            Commit();
            this.RefreshCurrentTabPage();
        }

        /// <summary>
        /// Creates a cheque with the given values and lets the user edit it in a dialog. A
        /// non-empty guid already present among the cheques returns without any dialog, which
        /// prevents duplicates. Guid.Empty, the default, skips this check.
        /// </summary>
        private void AddCheque(decimal setValue, string description, bool exclude = false, Guid guid = default)
        {
            if ((guid != Guid.Empty) && (_matter.SettlementCheques.Select(sq => sq.ChequeID).ToArray().Contains(guid)))
            {
                return;
            }
            ConveyancingSettlementCheque cheque = _matter.SettlementCheques.AddNew();
            int newChequeIndex = _matter.SettlementCheques.IndexOf(cheque);

            // These values prefill the dialog; the user can still change them before pressing OK.
            cheque.Amount = setValue;
            cheque.Description = description;
            cheque.ExcludeFromTotal = exclude;
            cheque.ChequeID = guid;

            SettlementTransferEditView settlementTransferEditView = new SettlementTransferEditView(cheque);

            FormSpecs formSpecs = new FormSpecs
            {
                Title = "Settlement Transfer",
                FormBorderStyle = FormBorderStyle.Fixed3D
            };

            if (DisplayUtils.ShowDialog(settlementTransferEditView, formSpecs) == DialogResult.OK)
            {
                _matter.SettlementCheques.EndNew(newChequeIndex);
                _matter.SetChequesAsDirty();
                Commit();
                this.RefreshCurrentTabPage();
            }
            else
            {
                _matter.SettlementCheques.CancelNew(newChequeIndex);
            }
        }

        /// <summary>
        /// A fresh Guid is passed so that the new cheque has its own ChequeID.
        /// </summary>
        private void AddChequeButton_Click(object sender, EventArgs e)
        {
            this.AddCheque(0M, String.Empty,false,Guid.NewGuid());
        }

        /// <summary>
        /// Edits the focused cheque in place. As with adjustment items, a deep copy is swapped back
        /// in on cancel, and it is appended to the end of the list.
        /// </summary>
        private void SettlementChequeGridView_DoubleClick(object sender, EventArgs e)
        {
            ConveyancingSettlementCheque oldCheque = (ConveyancingSettlementCheque)settlementChequeGridView.GetRow(settlementChequeGridView.FocusedRowHandle);
            ConveyancingSettlementCheque backupCheque = oldCheque.DeepCopy();

            SettlementTransferEditView settlementTransferEditView = new SettlementTransferEditView(oldCheque);

            FormSpecs formSpecs = new FormSpecs
            {
                Title = "Settlement Transfer",
                FormBorderStyle = FormBorderStyle.Fixed3D
            };

            if (DisplayUtils.ShowDialog(settlementTransferEditView, formSpecs) == DialogResult.OK)
            {
                _matter.SetChequesAsDirty();
            }

            else
            {
                _matter.SettlementCheques.Remove(oldCheque);
                _matter.SettlementCheques.Add(backupCheque);
            }

            Commit();
            this.RefreshCurrentTabPage();

        }

        /// <summary>
        /// A changed adjustment date is committed at once so that the bound totals are
        /// recalculated.
        /// </summary>
        private void AdjustmentDateEdit_Validated(object sender, EventArgs e)
        {

            Commit();
            this.RefreshCurrentTabPage();
        }

        /// <summary>
        /// Refuses to generate while any conveyancing attribute on the matter's target is dirty.
        /// Only attributes named in ConveyancingAttributesList count, and the worksheet attribute
        /// itself and formatter-driven attributes are skipped. Unsaved case data would otherwise be
        /// missing from the sheet.
        /// </summary>
        private void GenerateButton_Click(object sender, EventArgs e)
        {
            if (_matter.Target.Attributes
                    .Where(attlist =>
                        attlist.Model.Name != "Rate Adjustment Worksheet" &&
                        attlist.Model.AttributeFormatter == null &&
                        CMS.Settlement.Shared.Constants.ConveyancingPurchaseAttributeNames.ConveyancingAttributesList.Contains(attlist.Model.Name)
                        )
                    .Any(att => att.IsDirty))

            {
                MessageBox.Show("Please save the matter before generating a settlement sheet");
                return;
            }

            this.GeneratePrecedent();

        }


        /// <summary>
        /// Reassigning DataSource picks up a _matter replaced by UpdateInternalMatter.
        /// ResetBindings(false) re-reads values without re-reading the property schema.
        /// </summary>
        private void RefreshCurrentTabPage()
        {
            conveyancingDataBindingSource.DataSource = _matter;
            conveyancingDataBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Order matters: the matter commits first, so listeners of ValueChanged see the committed
        /// state.
        /// </summary>
        private void Commit()
        {
            _matter.Commit();
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private void GeneratePrecedent()
        {
            try {
                Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(Convert.ToInt32(Settings.Default.DocumentTemplate), null);
            }
            catch {}

            // Finds the library named by "cms.quick.template.library.name" (default "Quick
            // Templates"). Inside it, it finds the root folder whose name matches
            // "cms.settlement.libraryfolder" (default "Settlement Sheets"), ignoring case. It then
            // opens the import form on that folder's documents for this case.
            try
            {
                var quickTemplateLibraryTitle = CMSConfigurationSettings.GetConfigString("cms.quick.template.library.name", "Quick Templates");
                IDocumentLibraryInfo libraryInfo = DocumentLibraryUtil.Instance.Session.FindByName(quickTemplateLibraryTitle).FirstOrDefault();
                if (libraryInfo == null)
                {
                    MessageBox.Show("Please add a template to your 'Quick Templates' library.\r\n1. Access your precedent library\r\n2. Find your settlement sheet template\r\n3. Right click - Select Tools > Add to Settlement Sheets",
                                    "Please add a settlement sheet",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                    return;
                }

                List<IFolderInfo> IList = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(libraryInfo.ID);
                IFolderInfo info = null;
                var quickTemplateFolderTitle = CMSConfigurationSettings.GetConfigString("cms.settlement.libraryfolder", "Settlement Sheets");

                foreach (var f in IList)
                {
                    // The first folder whose name matches, ignoring case, is used; String.Compare
                    // returns 0 on a match.
                    if (String.Compare(quickTemplateFolderTitle, f.Name, true) == 0)
                    {
                        info = f;
                        break;
                    }
                }

                if (info == null)
                {
                    MessageBox.Show("Please add a template to your 'Quick Templates' library.\r\n1. Access your precedent library\r\n2. Find your settlement sheet template\r\n3. Right click - Select Tools > Add to Settlement Sheets",
                                   "Please add a settlement sheet",
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Information);
                    return;
                }

                DocumentLibraryImportForm form = new DocumentLibraryImportForm();
                form.StartPosition = FormStartPosition.CenterParent;
                var desc = DDCaseMgmtSession.Session.GetCaseDescriptorById(_caseInfo.ID);
                form.Folder = new CMS.Ui.Doc.Folder.InfoFolder(desc, info);

                form.Documents = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(info.ID);

                form.AllowSelectionChange = true;
                form.Mandatory = false;
                form.WaitForFinish = true;
                form.StartPosition = FormStartPosition.CenterParent;
                // Show is not modal, so this method returns while the import form is still open.
                form.Show();
                form.BringToFront();
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                MessageBox.Show("An unexpected error occurred.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return;
        }

        private void SettlementChequeGridView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.DeleteRow(settlementChequeGridView);
            }
        }

        /// <summary>
        /// The Delete key does the same as the Delete button for adjustment items.
        /// </summary>
        private void ApportionablesGridView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                ConveyancingAdjustmentItem adjustment = (ConveyancingAdjustmentItem)(apportionablesGridView.GetRow(apportionablesGridView.FocusedRowHandle));
                _matter.AdjustmentItems.Remove(adjustment);

                Commit();
                this.RefreshCurrentTabPage();
            }
        }

        /// <summary>
        /// Shared by both Refresh buttons; it commits pending changes before re-reading the
        /// bindings.
        /// </summary>
        private void refreshButton_Click(object sender, EventArgs e)
        {
            Commit();
            this.RefreshCurrentTabPage();

        }

        /// <summary>
        /// The matter flag is toggled rather than copied from the checkbox. The checkbox is bound
        /// to MarginPercentage, so the guard stops a nested CheckedChanged from toggling it a
        /// second time.
        /// </summary>
        private void marginRateCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (checkChanging)
            {
                return;
            }
            checkChanging = true;
            _matter.MarginPercentage = !_matter.MarginPercentage;

            checkChanging = false;
        }

        /// <summary>
        /// The shortfall colour is set on each paint: dark green only when ChequeShortfall equals
        /// exactly 0. A null shortfall, or one of 0.01, is shown in dark red.
        /// </summary>
        private void chequeShortfallDisplay_Paint(object sender, PaintEventArgs e)
        {
            if (_matter.ChequeShortfall == 0)
            {
                this.chequeShortfallDisplay.ForeColor = Color.ForestGreen;
            }
            else
            {
                this.chequeShortfallDisplay.ForeColor = Color.DarkRed;
            }

        }

        /// <summary>
        /// Toggle for system cheque 1, the "Balance" cheque from Vendor to Purchaser. Switching it
        /// on when a SystemCheque 1 already exists does nothing.
        /// </summary>
        private void createDifferenceChequeButton_CheckedChanged(object sender, EventArgs e)
        {
            if (loading)
            {
                return;
            }
            bool running = false;
            CheckButton button = sender as CheckButton;
            if (button.Checked && (!running))
            {
                running = true;

                if (_matter.SettlementCheques.Any(sq => sq.SystemCheque == 1))
                {
                    running = false;
                    return;
                }

                // The shortfall must be greater than 1. For example, 1.00 is refused and 1.01
                // creates a cheque for 1.01.
                if (_matter.ChequeShortfall.Value > 1)
                {
                    buttonDefColor = button.BackColor;
                    button.BackColor = Color.DarkGray;
                    _matter.CreateCheque((_matter.ChequeShortfall ?? 0), "Balance", exclude: false, systemValue: 1, payableFrom: "Vendor", payableTo: "Purchaser");
                    Commit();
                    this.RefreshCurrentTabPage();
                }
                else
                {
                    MessageBox.Show("Cannot create empty or negative shortfall cheque", "Cannot create cheque", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Unchecking here raises CheckedChanged again and enters the else branch. That
                    // restores the colour and deletes any SystemCheque 1, which commits even
                    // though nothing was created.
                    button.Checked = false;
                }
            }
            else
            {
                // Switching off removes the system cheque by its number and restores the colour
                // last saved in the shared buttonDefColor.
                button.BackColor = buttonDefColor;
                _matter.DeleteCheque(systemValue: 1);
                Commit();
                this.RefreshCurrentTabPage();
            }
            running = false;
        }

        /// <summary>
        /// Toggle for system cheque 2: the debtor balance, paid from Client as professional fees
        /// and disbursements. It is created only when DebtorBalance is greater than 0; a null
        /// balance compares as false and is refused.
        /// </summary>
        private void createDebtorBalanceChequeButton_CheckChanged(object sender, EventArgs e)
        {
            if (loading)
            {
                return;
            }
            bool running = false;
            CheckButton button = sender as CheckButton;
            if (button.Checked && (!running))
            {
                running = true;

                if (_matter.SettlementCheques.Any(sq => sq.SystemCheque == 2))
                {
                    running = false;
                    return;
                }

                if (_matter.DebtorBalance > 0)
                {
                    buttonDefColor = button.BackColor;
                    button.BackColor = Color.DarkGray;
                    _matter.CreateCheque((_matter.DebtorBalance ?? 0), "Professional Fees and Disbursements", exclude: false, systemValue: 2, payableFrom: "Client", payableTo: string.Empty);
                    Commit();
                    this.RefreshCurrentTabPage();
                }
                else
                {
                    MessageBox.Show("Debtor Balance is currently zero", "Cannot create cheque", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    button.Checked = false;
                }
            }
            else
            {
                button.BackColor = buttonDefColor;
                _matter.DeleteCheque(systemValue: 2);
                Commit();
                this.RefreshCurrentTabPage();
            }
            running = false;
        }

        /// <summary>
        /// Toggle for system cheque 3: stamp duty from Client. It is created with exclude set to
        /// true, so it is kept out of the cheque total. It needs StampDuty to be greater than 0.
        /// </summary>
        private void createStampDutyChequeButton_CheckedChanged(object sender, EventArgs e)
        {
            if (loading)
            {
                return;
            }
            bool running = false;
            CheckButton button = sender as CheckButton;
            if (button.Checked && (!running))
            {
                running = true;

                if (_matter.SettlementCheques.Any(sq => sq.SystemCheque == 3))
                {
                    running = false;
                    return;
                }

                if (_matter.StampDuty > 0)
                {
                    buttonDefColor = button.BackColor;
                    button.BackColor = Color.DarkGray;
                    _matter.CreateCheque((_matter.StampDuty ?? 0), "Stamp Duty", exclude: true, systemValue: 3, payableFrom: "Client", payableTo: string.Empty);
                    Commit();
                    this.RefreshCurrentTabPage();
                }
                else
                {
                    MessageBox.Show("Stamp duty total is currently zero", "Cannot create cheque", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    button.Checked = false;
                }
            }
            else
            {
                button.BackColor = buttonDefColor;
                _matter.DeleteCheque(systemValue: 3);
                Commit();
                this.RefreshCurrentTabPage();
            }
            running = false;
        }

        /// <summary>
        /// Toggle for system cheque 4: GST on price, paid from Client to the Australian Tax Office.
        /// It is also excluded from the total, and it needs GSTonPrice to be greater than 0.
        /// </summary>
        private void createGSTChequeButton_CheckedChanged(object sender, EventArgs e)
        {
            if (loading)
            {
                return;
            }
            bool running = false;
            CheckButton button = sender as CheckButton;
            if (button.Checked && (!running))
            {
                running = true;

                if (_matter.SettlementCheques.Any(sq => sq.SystemCheque == 4))
                {
                    running = false;
                    return;
                }

                if (_matter.GSTonPrice > 0)
                {
                    buttonDefColor = button.BackColor;
                    button.BackColor = Color.DarkGray;
                    _matter.CreateCheque((_matter.GSTonPrice ?? 0), "Goods and Services Tax", exclude: true, systemValue: 4, payableFrom: "Client", payableTo: "Australian Tax Office");
                    Commit();
                    this.RefreshCurrentTabPage();
                }
                else
                {
                    MessageBox.Show("GST on Price is currently zero", "Cannot create cheque", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    button.Checked = false;
                }
            }
            else
            {
                button.BackColor = buttonDefColor;
                _matter.DeleteCheque(systemValue: 4);
                Commit();
                this.RefreshCurrentTabPage();
            }
            running = false;
        }

        /// <summary>
        /// Writes the checkbox state to the matter, then shows or hides the GST controls before
        /// committing. The guard stops re-entry while the rebind may set Checked again.
        /// </summary>
        private void gSTApplies_CheckedChanged(object sender, EventArgs e)
        {
            if (gstChanging)
            {
                return;
            }
            CheckBox check = sender as CheckBox;
            gstChanging = true;
            _matter.GSTApplies = check.Checked;
            SetGSTVisibility();
            Commit();
            this.RefreshCurrentTabPage();
            gstChanging = false;
        }

        /// <summary>
        /// The chained assignment gives all six GST-related controls the same visibility as
        /// GSTApplies. The GST-applies checkbox and its label are not part of the chain.
        /// </summary>
        private void SetGSTVisibility()
        {
            this.marginRateCheckbox.Visible = this.marginRateLabel.Visible = this.gSTAmountLabel.Visible = this.gstLabelControl.Visible = this.gSTChequeLabel.Visible = this.createGSTChequeButton.Visible = _matter.GSTApplies;
        }

        /// <summary>
        /// Copies the validated price into the matter and marks the case's "Price ex. GST"
        /// attribute dirty. The Generate check looks at dirty attributes, but on the matter's
        /// Target rather than on _caseInfo directly.
        /// </summary>
        private void purchasePriceSpinEdit_Validated(object sender, EventArgs e)
        {
            var spinEdit = (sender as SpinEdit);
            if (spinEdit == null) { return; }
            _matter.PriceexGST = spinEdit.Value;
            _caseInfo["Price ex. GST"].IsDirty = true;
            Commit();
            this.RefreshCurrentTabPage();
        }

        /// <summary>
        /// On entry the editor is reloaded from the matter, so editing starts from the model's
        /// current price rather than from a stale display value.
        /// </summary>
        private void PurchasePriceSpinEdit_Enter(object sender, EventArgs e)
        {
            var spinEdit = sender as SpinEdit;
            if (spinEdit == null) { return; }
            spinEdit.Value = _matter.PriceexGST.Value;
        }

        /// <summary>
        /// Commits and refreshes after a row is validated, in the same way as the other edit
        /// handlers.
        /// </summary>
        private void ApportionablesGridView_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            Commit();
            this.RefreshCurrentTabPage();
        }
    }
}
