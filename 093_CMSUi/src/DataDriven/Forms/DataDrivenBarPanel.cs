/*
 * Builds a bar-style editor: a left column of buttons, a content area showing the control of the
 * selected button, and an OK/Cancel row across the bottom. AddButton records each
 * DataDrivenBarButton, makes a plain Button for it, and wires that button's click to Select and
 * then ButtonClicked. Only one content control sits in the content area at a time, and Select
 * swaps it. The host wires the exposed Accept and Cancel buttons itself, since this control
 * attaches no handlers to them.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.Ui.DataDriven.Forms
{
    /// <summary>
    /// A side bar of buttons, one per group of attributes, beside the selected button's panel, with
    /// Accept and Cancel buttons below. Clicking a bar button shows its panel and raises ButtonClicked.
    /// </summary>
    public class DataDrivenBarPanel : UserControl
    {
        public delegate void ButtonClickEventHandler(DataDrivenBarButton button);

        public event ButtonClickEventHandler ButtonClicked;

        private readonly List<DataDrivenBarButton> buttons = new List<DataDrivenBarButton>();
        private readonly FlowLayoutPanel buttonsPanel = new FlowLayoutPanel();
        private readonly Panel contentPanel = new Panel();
        private readonly FlowLayoutPanel commandPanel = new FlowLayoutPanel();
        private readonly Button acceptButton = new Button();
        private readonly Button cancelButton = new Button();
        /// <summary>
        /// Null until the first AddButton, which is how AddButton knows to show that first button.
        /// </summary>
        private DataDrivenBarButton selectedButton = null;

        public DataDrivenBarPanel()
        {
            buttonsPanel.Dock = DockStyle.Left;
            buttonsPanel.FlowDirection = FlowDirection.TopDown;
            buttonsPanel.Width = 120;
            contentPanel.Dock = DockStyle.Fill;
            commandPanel.Dock = DockStyle.Bottom;
            commandPanel.FlowDirection = FlowDirection.RightToLeft;
            commandPanel.Height = 32;
            acceptButton.Text = "OK";
            cancelButton.Text = DataDrivenControlEx.CANCEL_TEXT;
            // The row flows right to left, so Cancel, added first, sits at the far right with OK
            // to its left.
            commandPanel.Controls.Add(cancelButton);
            commandPanel.Controls.Add(acceptButton);
            // Docking is laid out from the last control added backwards. So the bottom row spans
            // the full width, the button column takes the left of what remains, and the content
            // panel, added first, fills the rest. Reordering these adds changes that split.
            Controls.Add(contentPanel);
            Controls.Add(buttonsPanel);
            Controls.Add(commandPanel);
        }

        public Button AcceptButton
        {
            get { return acceptButton; }
        }

        public Button CancelButton
        {
            get { return cancelButton; }
        }

        public Control ButtonsPanel
        {
            get { return buttonsPanel; }
        }

        public List<DataDrivenBarButton> Buttons
        {
            get { return buttons; }
        }

        public int ButtonCount
        {
            get { return buttons.Count; }
        }

        public DataDrivenBarButton SelectedButton
        {
            get { return selectedButton; }
        }

        /// <summary>
        /// Adds the button to the bar; the first button added is shown.
        /// </summary>
        public void AddButton(DataDrivenBarButton button)
        {
            buttons.Add(button);
            Button barButton = new Button();
            barButton.Text = button.Text;
            // Each bar button is 6 pixels narrower than the column: 114 at the width of 120 set in
            // the constructor.
            barButton.Width = buttonsPanel.Width - 6;
            // The handler captures this button, so each bar button selects its own entry. Select
            // runs before ButtonClicked, so handlers already see the new SelectedButton.
            barButton.Click += delegate
            {
                Select(button);
                if (ButtonClicked != null)
                {
                    ButtonClicked(button);
                }
            };
            buttonsPanel.Controls.Add(barButton);
            // Selecting the first button here does not raise ButtonClicked; only a click does.
            if (selectedButton == null)
            {
                Select(button);
            }
        }

        private void Select(DataDrivenBarButton button)
        {
            selectedButton = button;
            // The previous control is removed but not disposed, so switching back re-adds the same
            // instance with its state. A button without a UiControl leaves the content area empty.
            contentPanel.Controls.Clear();
            if (button.UiControl != null)
            {
                button.UiControl.Dock = DockStyle.Fill;
                contentPanel.Controls.Add(button.UiControl);
            }
        }
    }
}
