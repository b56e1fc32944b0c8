/*
 * Edits one DocumentPacket that is held in a field and bound through a BindingSource. Receive
 * starts a blank packet, and Modify has the presenter load one that returns through OnUpdateData.
 * SetContext then stamps the matter or client ID on whichever packet is current, so it has to
 * follow one of those two calls. OK validates, requires a packet number, saves through the
 * presenter and records the returned ID. Both buttons set DialogResult and then close through the
 * presenter, so callers read DialogResult and ResultPacketID after closing.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace SelbeRa.Client.BusinessCore.Views
{
    /// <summary>
    /// A safe custody packet's details (number, name, location, notes), for a new packet of the
    /// client or matter in context or an existing one; OK saves it and closes with the saved
    /// packet's ID, Cancel closes without saving.
    /// </summary>
    [SmartPart]
    public class SafeCustodyPacketView : BaseView, ISafeCustodyPacketView
    {
        private SafeCustodyPacketViewPresenter _presenter;
        private readonly BindingSource packetBindingSource = new BindingSource { DataSource = typeof(DocumentPacket) };
        private readonly TextEdit packetNumberTextEdit = new TextEdit();
        /// <summary>
        /// The packet being edited; it is null until Receive or OnUpdateData, and SetContext and
        /// Commit write into it.
        /// </summary>
        private DocumentPacket packet;

        public SafeCustodyPacketView()
        {
            var fields = new FieldTable { Dock = DockStyle.Top };
            fields.Add("Packet number", packetNumberTextEdit, packetBindingSource, "PacketNumber");
            fields.Add("Packet name", new TextEdit(), packetBindingSource, "PacketName");
            fields.Add("Location", new TextEdit(), packetBindingSource, "PacketLocation");
            fields.Add("Notes", new MemoEdit { Height = 60 }, packetBindingSource, "Notes");
            var okButton = new SimpleButton { Text = "OK", Dock = DockStyle.Right };
            var cancelButton = new SimpleButton { Text = "Cancel", Dock = DockStyle.Right };
            okButton.Click += (s, e) => Commit();
            cancelButton.Click += (s, e) => Close(DialogResult.Cancel);
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 28 };
            // Both buttons dock right, and OK, added last, docks first, so OK takes the right edge
            // with Cancel to its left.
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });
            Controls.AddRange(new Control[] { fields, buttons });
            Size = new System.Drawing.Size(400, 220);
        }

        [CreateNew]
        public SafeCustodyPacketViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>How the window was closed: OK once the packet is saved.</summary>
        public DialogResult DialogResult { get; private set; }

        /// <summary>The ID of the packet saved by OK.</summary>
        public long ResultPacketID { get; private set; }

        public void Receive()
        {
            // A fresh packet goes through the same path as a loaded one, so the field and the
            // binding always refer to the same object.
            OnUpdateData(new DocumentPacket());
        }

        public void Modify(long packetId)
        {
            _presenter.LoadPacket(packetId);
        }

        public void OnUpdateData(DocumentPacket packet)
        {
            this.packet = packet;
            packetBindingSource.DataSource = packet;
        }

        public void SetContext(FormattedMatter matter, FormattedClient client)
        {
            // Either argument may be null, which leaves that ID unchanged; both can be set
            // together.
            if (matter != null)
                packet.MatterID = matter.MatterID;
            if (client != null)
                packet.ClientID = client.ClientID;
        }

        private void Commit()
        {
            // Validate runs validation on the focused editor, which writes its pending text into
            // the packet before the check and the save.
            Validate();
            // If the packet number fails ValidateRequired, the window stays open and nothing is
            // saved.
            if (!ValidateRequired(packetNumberTextEdit))
                return;
            ResultPacketID = _presenter.Commit(packet);
            // The ID is recorded before closing, so anything reacting to the close already sees
            // it.
            Close(DialogResult.OK);
        }

        private void Close(DialogResult result)
        {
            // The result is set before the presenter is told to close, so it is already available
            // when the close is handled.
            DialogResult = result;
            _presenter.OnCloseView();
        }
    }
}
