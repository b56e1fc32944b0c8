/*
 * Adds keystroke-driven autocompletion to a DevExpress text editor, which is either a standalone
 * TextEdit or the active in-place editor of a GridView. KeyDown feeds a three-state machine. In
 * TextEntry, typed letters, digits and spaces build a buffer that is checked against the task
 * types. A hit puts the Narration into the editor and moves to TextMatched. Other keys drop to
 * Resting until the text is emptied or fully selected. Leaving the editor raises MatchChanged with
 * the last match.
 */
using System;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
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
	public class AutoCorrector
	{
		#region fields

		EditState state = EditState.TextEntry;

		TextEdit control;
		
		GridView gridView;

		/// <summary>
		/// Task type last completed into the editor. It is null before any match and after Reset or
		/// backspacing out of a match.
		/// </summary>
		FormattedTaskType currentMatch;

		List<FormattedTaskType> taskTypes = new List<FormattedTaskType>();

		StringBuilder builder = new StringBuilder();
		#endregion

		#region constructor

		/// <summary>
		/// In grid mode the handlers go on the repository item, and the editor is looked up through
		/// the grid on each key.
		/// </summary>
		public AutoCorrector(GridView gridView, RepositoryItemPopupBase control)
		{
			Initialize(gridView);
			control.Enter += new EventHandler(control_Enter);
			control.Leave += new EventHandler(control_Leave);
			control.KeyDown += new KeyEventHandler(control_KeyDown);
			control.Click += new EventHandler(control_Click);
			control.Closed += new ClosedEventHandler(comboBox_Closed);
			
		}

		public AutoCorrector(TextEdit control)
		{
			this.control = control;
			control.Enter += new EventHandler(control_Enter);
			control.Leave += new EventHandler(control_Leave);
			control.KeyDown += new KeyEventHandler(control_KeyDown);
			control.Click += new EventHandler(control_Click);
		}

		#endregion

		#region Event handlers

		void control_Click(object sender, EventArgs e)
		{

			this.Reset();
		}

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

		public IList<FormattedTaskType> TaskTypes {
			get { return this.taskTypes; }
			set {
				this.TaskTypes.Clear();
				if (value != null)
				{
					foreach (var item in value)
					{
						this.TaskTypes.Add(item);
					}
				}
			}
		}

		public event MatchEventHandler MatchChanged;

		void OnMatchChanged()
		{
			if (MatchChanged != null)
			{
				this.MatchChanged(this, new EventArgs<FormattedTaskType>(currentMatch));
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
			// The editor value is posted to the grid row before listeners hear of the match.
			// MatchChanged is raised even when the match is null.
			if (this.gridView != null)
			{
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
			// KeyCode is cast straight to a char, so letter keys give upper-case letters. Numpad
			// codes are shifted onto the digit row: for example, NumPad5 (101) minus 48 gives '5'
			// (53).
			if (k.KeyCode >= Keys.NumPad0 && k.KeyCode <= Keys.NumPad9) {
				c = (char)(c - ((int)Keys.NumPad0 - (int)Keys.D0));
			}
			if (k.KeyCode == Keys.Back)
			{
				// KeyDown comes before the editor removes the character. The buffer is reseeded
				// from the current text, or emptied when one character remains.
				builder = new StringBuilder(editor.Text.Length == 1  ? "" : editor.Text);
				return;
			}
			if (k.KeyCode == Keys.Delete)
			{
				builder = new StringBuilder("");
				return;
			}

			if (Char.IsLetterOrDigit(c) || Char.IsWhiteSpace(c))
			{

				builder.Append(c);

				//Is this a match?
				FormattedTaskType match = GetTextMatch();
				if (match != null)
				{
					currentMatch = match;
					editor.Focus(); //Need to focus on lookupEdit control in order for following logic to work.
					editor.Text = match.Narration;
					editor.SelectionStart = match.Narration.Length;
					// Suppressing the key keeps the typed character out of the replaced text. For
					// example, with shortcut RNT and narration "Rent payment", typing R, N and T
					// gives the buffer RNT. The text becomes "Rent payment", the caret moves to
					// 12, and the T is not added.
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

		FormattedTaskType GetTextMatch()
		{
			// Only a whole-buffer match counts, ignoring case, against either Shortcut or
			// Narration; a partial prefix never matches.
			return taskTypes.FirstOrDefault(tt => string.Compare(tt.Shortcut, builder.ToString(), true)== 0 || string.Compare(tt.Narration, builder.ToString(),true)==0);
		}

		void HandleTextMatched(KeyEventArgs e, TextEdit textEditor)
		{
			textEditor = GetEditor();

			if (e.KeyCode == Keys.Back)
			{
				// Backspace with no selection undoes the completion: the typed buffer (RNT in the
				// example) comes back with the caret after it, and matching resumes. With text
				// selected, the key is left to the editor.
				if (textEditor.SelectionLength==0)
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

			// Matching restarts only when the key will replace all the text, and this key is then
			// treated as the first typed character.
			if (string.IsNullOrEmpty(textEditor.Text) || textEditor.SelectionLength == textEditor.Text.Length)
			{
				this.builder = new StringBuilder("");
				this.currentMatch = null;
				this.state = EditState.TextEntry;
				HandleTextEntry(k, textEditor);
			}
		}

		/// <summary>
		/// Runs on row change and click. It chooses TextEntry only for an empty editor, so typing
		/// into existing text does not complete.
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

		private enum EditState {TextEntry, TextMatched, Resting};

		#endregion

	}

}
