/*
 * Adds keystroke-driven autocompletion of UIAutoText entries to a DevExpress text editor, which is
 * either a standalone TextEdit or a GridView's active in-place editor. KeyDown drives a
 * three-state machine. In TextEntry, letters, digits and spaces build a buffer that is compared
 * with each entry's Shortcut and Description. A hit writes the Description into the editor and
 * enters TextMatched. Other keys move to Resting, which hands control back to matching only once
 * the text is empty. Leaving the editor raises MatchChanged with the current match.
 */
using System;
using LANBEREX.Infrastructure.Interface.EventArgs;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid.Columns;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting
{
	public class AutoTextCorrector
	{
		#region fields

		EditState state = EditState.TextEntry;

		TextEdit control;
		
		GridView gridView;

		/// <summary>
		/// Entry last completed into the editor. Only a new match, Reset or a backspace undo
		/// changes it.
		/// </summary>
		UIAutoText currentMatch;

		List<UIAutoText> autoTexts = new List<UIAutoText>();

		StringBuilder builder = new StringBuilder();
		#endregion

		#region constructor

		/// <summary>
		/// Grid mode listens on the repository item but, unlike the standalone case, takes no Click
		/// events; only row changes reset it.
		/// </summary>
		public AutoTextCorrector(GridView gridView, RepositoryItemPopupBase control)
		{
			Initialize(gridView);
			control.Enter += new EventHandler(control_Enter);
			control.Leave += new EventHandler(control_Leave);
			control.KeyDown += new KeyEventHandler(control_KeyDown);
			control.Closed += new ClosedEventHandler(comboBox_Closed);
			
		}

		public AutoTextCorrector(TextEdit control)
		{
			this.control = control;
			control.Enter += new EventHandler(control_Enter);
			control.Leave += new EventHandler(control_Leave);
			control.KeyDown += new KeyEventHandler(control_KeyDown);
		}

		#endregion

		#region Event handlers

	

		//Note: CTOR injector for this class is not working, so had to get the control from here.
		private void Initialize(TextEdit control)
		{
			this.control = control;
		}
		//Note: CTOR injector for this class is not working, so had to get the control from here.
		private void Initialize(GridView gridView)
		{
			this.gridView = gridView;
			gridView.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView_FocusedRowChanged);
		}

		public IList<UIAutoText> AutoTexts {
			get { return this.autoTexts; }
			set {
				this.AutoTexts.Clear();
				if (value != null)
				{
					foreach (var item in value)
					{
						this.AutoTexts.Add(item);
					}
				}
			}
		}

		public event TextMatchEventHandler MatchChanged;

		void OnMatchChanged()
		{
			if (MatchChanged != null)
			{
				this.MatchChanged(this, new EventArgs<UIAutoText>(currentMatch));
			}
		}

		void control_KeyDown(object sender, KeyEventArgs e)
		{
			TextEdit editor = GetEditor();

			if (this.gridView != null)
			{
				editor.Focus();
			}
			switch (this.state)
			{
				case EditState.TextEntry:
					HandleTextEntry(e, editor);
					break;
				case EditState.TextMatched:
					HandleTextMatched(e, editor);
					break;

				case EditState.Resting:
					HandleResting(e, editor);
					break;
			}
		}

		private TextEdit GetEditor() {
			TextEdit editor;
			if (this.gridView != null)
			{
				editor = (TextEdit)this.gridView.ActiveEditor;
			}
			else
			{
				editor = this.control;
			}
			return editor;
		}

		void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			Reset();
		}

		void control_Enter(object sender, EventArgs e)
		{

		}

		void control_Leave(object sender, EventArgs e)
		{
			if (this.gridView != null)
			{
				// The editor value is posted to the grid row first, so listeners see it committed.
				// The event fires even with a null match.
				this.gridView.PostEditor();
			}
			OnMatchChanged();
		}
		#endregion

		#region methods

		void HandleTextEntry(KeyEventArgs k, TextEdit editor)
		{
			editor = GetEditor();
			char c = (char)k.KeyCode;
			// Letter keys cast to upper-case chars. Numpad keys are moved onto the digit row, e.g.
			// NumPad7 (103) minus 48 gives '7' (55).
			if (k.KeyCode >= Keys.NumPad0 && k.KeyCode <= Keys.NumPad9) {
				c = (char)(c - ((int)Keys.NumPad0 - (int)Keys.D0));
			}
			if (k.KeyCode == Keys.Back || k.KeyCode == Keys.Delete)
			{
				// Backspace and Delete both reseed the buffer from the text as it is before the
				// editor applies the key.
				builder = new StringBuilder(editor.Text);
				return;
			}

			if (Char.IsLetterOrDigit(c) || Char.IsWhiteSpace(c))
			{

				builder.Append(c);

				//Is this a match?
				UIAutoText match = GetTextMatch();
				if (match != null)
				{
					currentMatch = match;
					editor.Focus(); //Need to focus on lookupEdit control in order for following logic to work.
					editor.Text = match.Description;
					editor.SelectionStart = match.Description.Length;
					// Suppressing the key keeps the typed character from landing after the
					// description. For example, with shortcut TY and description "Thank you",
					// typing T then Y yields the buffer TY, the text "Thank you" and the caret at
					// 9.
					k.Handled = true;
					k.SuppressKeyPress = true;
					state = EditState.TextMatched;
				}
			}
			else
			{
				this.state = EditState.Resting;
			}
		}

		UIAutoText GetTextMatch()
		{
			// Case-insensitive comparison of the whole buffer with Shortcut or Description; the
			// first entry that matches wins.
			return autoTexts.FirstOrDefault(tt => string.Compare(tt.Shortcut, builder.ToString(), true)== 0 || string.Compare(tt.Description, builder.ToString(),true)==0);
		}

		void HandleTextMatched(KeyEventArgs e, TextEdit textEditor)
		{
			
			textEditor = GetEditor();

			if (e.KeyCode == Keys.Back)
			{
				// Backspace with no selection restores the typed buffer (TY in the example) with
				// the caret after it and resumes matching. A selection leaves the key to the
				// editor.
				if (textEditor.SelectionLength == 0)
				{
					this.currentMatch = null;
					textEditor.Focus(); //Need to focus on lookupEdit control in order for following logic to work.
					textEditor.EditValue = builder.ToString();//backspacing into correction mode, put cursor at the end
					textEditor.SelectionStart = builder.ToString().Length;
					e.Handled = true;
					e.SuppressKeyPress = true;
					state = EditState.TextEntry;
				}
				else
				{
					state = EditState.Resting;
				}
				return;
			}

			state = EditState.Resting;
			HandleResting(e, textEditor);
		}


		void HandleResting(KeyEventArgs k, TextEdit textEditor)
		{
			textEditor = GetEditor();


			// Unlike a full selection, only an empty text restarts matching here. The key is then
			// handled as the first typed character, while currentMatch is left as it was.
			if (string.IsNullOrEmpty(textEditor.Text))
			{
				this.builder = new StringBuilder("");
				this.state = EditState.TextEntry;
				HandleTextEntry(k, textEditor);
			}
		  
		}

		/// <summary>
		/// Row changes call this. TextEntry is chosen only for an empty editor, otherwise Resting.
		/// </summary>
		private void Reset()
		{
			this.builder = new StringBuilder("");
			this.currentMatch = null;
			TextEdit editor = GetEditor();

			if (editor != null)
			{
				if (string.IsNullOrEmpty(editor.Text))
				{
					state = EditState.TextEntry;
				}
				else
				{
					state = EditState.Resting;
				}
			}
			else {
				state = EditState.Resting;
			}
		}

		void comboBox_Closed(object sender, ClosedEventArgs e)
		{
			if(e.CloseMode != PopupCloseMode.Immediate)
			this.state = EditState.Resting;
		}

		private enum EditState { TextEntry, TextMatched, Resting };

		#endregion

	}

}
