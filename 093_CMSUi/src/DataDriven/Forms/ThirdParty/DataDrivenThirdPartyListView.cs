/*
 * Lists the third parties of one model, one row per object, with reference, name, short address
 * and phone columns. Right-clicking shows the create command when nothing is selected, or the
 * selected row's modify and delete commands, unless DisplayOnly is set. Each command opens
 * DataDrivenThirdPartyForm and then calls the list's Add, Modify or Remove. Those methods raise
 * Dirty so that an owner can track changes. The template ThirdParty supplies the model for new
 * items and the Key shown in menu text.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.DataDriven.Case;
using Crownwood.DotNetMagic.Menus;
using CMS.Ui.Forms;

namespace CMS.Ui.DataDriven.Forms.ThirdParty
{
	/// <summary>
	/// Summary description for DataDrivenThirdPartyListView.
	/// </summary>
	public class DataDrivenThirdPartyListView : BaseListView
	{
		// private data members
		MenuCommand[] contextMenuCommands = null;
		/// <summary>
		/// Only stops OnPopup from showing a menu. The commands still open their forms with the
		/// one-argument constructor.
		/// </summary>
		bool displayOnly = false;
		/// <summary>
		/// Template object: its Model supplies Key and the model for newly created items. It is
		/// never shown as a row itself.
		/// </summary>
		IDataDrivenThirdParty thirdParty = null;

		// get/set methods
		public ArrayList ThirdParties
		{
			get
			{
				// Builds a new snapshot in display order, so changing the returned list does not
				// change the rows.
				ArrayList  thirdParties = new ArrayList(this.Items.Count);
				foreach (DataDrivenThirdPartyListViewItem item in this.Items)
				{
					thirdParties.Add(item.ThirdParty);
				}
				return thirdParties;
			}
			set
			{
				// Replaces every row without raising Dirty. Each element must be a
				// DataDrivenThirdParty, or the foreach cast throws InvalidCastException.
				this.Items.Clear();
				foreach (DataDrivenThirdParty thirdParty in value)
				{
					DataDrivenThirdPartyListViewItem lvItem = 
						new DataDrivenThirdPartyListViewItem(this, thirdParty);
					this.Items.Add(lvItem);
				}
			}
		}

		public bool DisplayOnly
		{
			get { return displayOnly; }
			set { displayOnly = value; }
		}

		public string Key
		{
			// Needs a non-null ThirdParty with a Model. Every command reads this once, in its
			// constructor, for its menu text.
			get { return this.ThirdParty.Model.Name; }
		}

		public IDataDrivenThirdParty ThirdParty
		{
			get { return thirdParty; }
			set { thirdParty = value; }
		}

		// new events
		[field: NonSerialized]
		public event EventHandler Dirty;

		// constructors
		public DataDrivenThirdPartyListView(IDataDrivenThirdParty thirdParty)
		{
			// Must run before CustomInitializeComponent, because the create command reads Key
			// while it is being built.
			this.ThirdParty = thirdParty;
			CustomInitializeComponent();
		}

		// methods
		protected void CustomInitializeComponent()
		{
			//	set properties
			this.FullRowSelect = true;
			this.HideSelection = false;
			this.MultiSelect = false;

			//	attach event listeners
			this.MouseUp += new MouseEventHandler(this.OnPopup);

			//	adds context menu
			contextMenuCommands = new MenuCommand[]
				{
					new CreateThirdPartyMenuCommand(this)
				};

			//	create column headers
			ColumnHeader reference = new ColumnHeader();
			ColumnHeader nameHeader = new ColumnHeader();
			ColumnHeader addressHeader = new ColumnHeader();
			ColumnHeader phoneHeader = new ColumnHeader();
			this.Columns.AddRange(
				new ColumnHeader[]
					{
						reference,
						nameHeader,
						addressHeader,
						phoneHeader
					});

			//	set properties
			reference.Text = "Reference   ";
			reference.Width = -2;
			nameHeader.Text = "Name        ";
			nameHeader.Width = -2;
			addressHeader.Text = "Address     ";
			addressHeader.Width = -2;
			phoneHeader.Text = "Phone      ";
			phoneHeader.Width = -2;
		}


		// Events
		protected void OnPopup(object sender, MouseEventArgs e)
		{
			// Only a right-button release opens a menu.
			if (e.Button != MouseButtons.Right)
			{
				return;
			}

			if (this.DisplayOnly)
			{
				return;
			}

			// MultiSelect is off, so at most one row is selected, and index 0 is that row.
			MenuCommand[] menu =
				(this.SelectedItems.Count == 0) ? contextMenuCommands : ((DataDrivenThirdPartyListViewItem)this.SelectedItems[0]).ContextMenuCommands;
			
			// Display menu
			PopupMenu popupMenu = new PopupMenu();
			popupMenu.MenuCommands.AddRange(menu);
			popupMenu.Style = LookAndFeel.Style;
			// The mouse point is converted from client to screen coordinates so the menu opens at
			// the cursor.
			popupMenu.TrackPopup(this.PointToScreen(new Point(e.X, e.Y)));
		}

		public void Add(DataDrivenThirdPartyListViewItem lvItem)
		{
			this.Items.Add(lvItem);
			if (Dirty != null)
			{
				Dirty(this, new EventArgs());
			}
		}

		public void Remove(DataDrivenThirdPartyListViewItem lvItem)
		{
			// Takes the row out of whatever list holds it, then raises Dirty.
			lvItem.Remove();
			if (Dirty != null)
			{
				Dirty(this, new EventArgs());
			}
		}

		public void Modify(DataDrivenThirdPartyListViewItem lvItem)
		{
			// Only raises Dirty, because the caller has already reassigned the row's ThirdParty.
			if (Dirty != null)
			{
				Dirty(this, new EventArgs());
			}
		}
	}

	/// <summary>
	/// Summary description for DataDrivenThirdPartyListViewItem.
	/// </summary>
	public class DataDrivenThirdPartyListViewItem : System.Windows.Forms.ListViewItem
	{
		// Private data members
		IDataDrivenThirdParty thirdParty = null;
		/// <summary>
		/// Built once per row, but bound to the list view rather than the row. The commands find
		/// their target through SelectedItems[0] when clicked.
		/// </summary>
		MenuCommand[] contextMenuCommands = null;
		
		// Constructor.
		public DataDrivenThirdPartyListViewItem(DataDrivenThirdPartyListView listView, IDataDrivenThirdParty thirdParty)
		{
			// Add sub items as per listview columns
			this.SubItems.Add(string.Empty);
			// All four cells must exist before the ThirdParty setter below writes SubItems[0]
			// through [3].
			this.SubItems.Add(string.Empty);
			this.SubItems.Add(string.Empty);
			this.SubItems.Add(string.Empty);

			// Set ThirdParty
			this.ThirdParty = thirdParty;

			// Set Context Menu
			contextMenuCommands = new MenuCommand[]
				{
					new ModifyThirdPartyMenuCommand(listView),
					new DeleteThirdPartyMenuCommand(listView)
				};
		}

		// Get and Set 
		public IDataDrivenThirdParty ThirdParty
		{
			get { return thirdParty; }
			set 
			{
				thirdParty = value;
				// Assigning again copies the four fields into the cells again, which is how Modify
				// refreshes a row.
				SubItems[0].Text = value.Reference;
				SubItems[1].Text = value.ThirdPartyName;
				SubItems[2].Text = value.ShortAddress;
				SubItems[3].Text = value.Phone;
			}
		}

		public MenuCommand[] ContextMenuCommands
		{
			get { return contextMenuCommands; }
		}
	}

	/// <summary>
	/// Summary description for ThirdPartyMenuCommands.
	/// </summary>
	public abstract class BaseMenuCommand : MenuCommand
	{
		/// <summary>
		/// Shared by all three commands, which use it for the selection, the Key and the Add,
		/// Modify and Remove calls.
		/// </summary>
		protected DataDrivenThirdPartyListView innerListView = null;
		
		protected BaseMenuCommand(DataDrivenThirdPartyListView innerListView)
		{
			this.innerListView = innerListView;
		}
	}

	public class CreateThirdPartyMenuCommand : BaseMenuCommand
	{
		public CreateThirdPartyMenuCommand(DataDrivenThirdPartyListView innerListView)
			: base(innerListView)
		{
			this.Text = "Create " + innerListView.Key + "...";
		}

		public override void OnClick(EventArgs e)
		{
			base.OnClick (e);
			// New objects take their model from the list's template.
			DataDrivenThirdParty thirdParty = new DataDrivenThirdParty(innerListView.ThirdParty.Model);
			DataDrivenThirdPartyForm dlg = new DataDrivenThirdPartyForm(thirdParty);
			dlg.StartPosition = FormStartPosition.CenterParent;
			// Only Cancel aborts here; any other dialog result adds a row.
			if (dlg.ShowDialog() == DialogResult.Cancel)
			{
				return;
			}

			// add the new third party to the listview
			DataDrivenThirdPartyListViewItem lvItem = new DataDrivenThirdPartyListViewItem(innerListView, dlg.ThirdParty);
			innerListView.Add(lvItem);
		}
	}

	public class ModifyThirdPartyMenuCommand : BaseMenuCommand
	{
		public ModifyThirdPartyMenuCommand(DataDrivenThirdPartyListView innerListView)
			: base(innerListView)
		{
			this.Text = "Modify " + innerListView.Key + "...";
		}
		
		public override void OnClick(EventArgs e)
		{
			base.OnClick (e);
			// Relies on OnPopup offering this command only when a row is selected.
			DataDrivenThirdPartyListViewItem lvItem = (DataDrivenThirdPartyListViewItem)innerListView.SelectedItems[0];
			DataDrivenThirdPartyForm dlg = new DataDrivenThirdPartyForm(lvItem.ThirdParty);
			dlg.StartPosition = FormStartPosition.CenterParent;
			// Unlike create, modify requires OK before anything is changed.
			if (dlg.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// change the third party in the listview (avoids having to re-query the database)
			lvItem.ThirdParty = dlg.ThirdParty;
			innerListView.Modify(lvItem);
		}
	}

	public class DeleteThirdPartyMenuCommand : BaseMenuCommand
	{
		public DeleteThirdPartyMenuCommand(DataDrivenThirdPartyListView innerListView)
			: base(innerListView)
		{
			this.Text = "Delete " + innerListView.Key;
		}

		public override void OnClick(EventArgs e)
		{
			base.OnClick (e);
			// The confirmation defaults to No (Button2), and the row is removed only on Yes.
			DataDrivenThirdPartyListViewItem lvItem = (DataDrivenThirdPartyListViewItem)innerListView.SelectedItems[0];

			// Prompt user
			if (MessageBox.Show("Are you sure you want to delete this item?", DomainManager.Instance.Domain + " - " + innerListView.Key + " - Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				//	delete item
				innerListView.Remove(lvItem);
			}
		}
	}
}
