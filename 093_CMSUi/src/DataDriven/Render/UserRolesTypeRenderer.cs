/*
 * Renders a data-driven attribute as a checkbox list of every user role and holds the checked
 * roles as a list of UserRoleInfo. Values come in through SetValue, either as a
 * semicolon-separated string of role names or as a role list, and go out through Value. The
 * ItemCheck handler refuses a check that would push the semicolon-joined role ID string past
 * maxValue. The ItemChecked handler rebuilds currentValue from the checked items, runs validation
 * and raises ValueChanged. In display-only mode a read-only text box laid over the list shows the
 * role names instead. Initialise must run before SetValue, because it fills the list that SetValue
 * matches against.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms;

namespace CMS.Ui.DataDriven.Render
{
	using User = CMS.Business.User;
	/// <summary>
	/// 	Input Renderer for UserRole checkbox lists.
	/// </summary>
	public class UserRolesTypeRenderer : ADefaultRenderer
	{
		private NameListView listView;
		private ReadOnlyTextBox textLabel = null;
		/// <summary>
		/// Upper limit on the length of the semicolon-joined role ID string; MaxValue resets it to
		/// 1000 when the given value cannot be converted.
		/// </summary>
		private int maxValue = 1000;
		/// <summary>
		/// Both SetValue and OnItemChecked replace this with a new list rather than clearing it.
		/// </summary>
		protected List<User.UserRoleInfo> currentValue = new List<User.UserRoleInfo>();
		private System.ComponentModel.IContainer components = null;

		public UserRolesTypeRenderer()
		{
			InitializeComponent();
			// Copies listView's anchor, location and size, so it must follow InitializeComponent.
			CustomInitializeComponent();
		}

		#region IRenderAttribute Members

		public override event EventHandler ValueChanged;

		public override bool Initialise(Hashtable configAttributes)
		{
			if (base.Initialise(configAttributes) == false)
			{
				return false;
			}

			// Each item carries its UserRoleInfo in Tag, which SetValue, OnItemChecked and the
			// size check read back.
			ArrayList userRoles = IteratorUtil.GetAllAndRelease(Ui.Util.BusinessAdapter.Instance.User.GetAllUserRoles());
			foreach (User.UserRoleInfo userRole in userRoles)
			{
				ListViewItem listItem = new ListViewItem(userRole.Name);
				listItem.Tag = userRole;
				listView.Items.Add(listItem);
			}
			listView.ItemCheck += OnItemCheck;
			listView.ItemChecked += OnItemChecked;
			if (attributeModel != null)
			{
				// When the model names no rule class, the nested engine is used, and it fails
				// validation with a message when no role is checked.
				if (attributeModel.RuleClass == null || String.IsNullOrEmpty(attributeModel.RuleClass.ClassName)) //no custom one defined, use our one
				{
					ruleEngine = new fi();
				}
			}
			return true;
		}

		public override bool DisplayOnly
		{
			get { return displayOnly; }
			set
			{
				displayOnly = value;
				listView.Visible = !value;
				textLabel.Visible = value;
			}
		}

		public override void SetValue(object value, bool notifyChanges)
		{
			// OnItemChecked, raised by each item.Checked change below, raises ValueChanged only
			// while notifyingChanges is true; finally restores the caller's setting.
			bool wasChanging = notifyingChanges;
			notifyingChanges = notifyChanges;

			try
			{
				if (value is string) //role names separated by ;'s
				{
					string s = value as string;
					// An empty string returns before anything is unchecked, so the current
					// selection stays as it is.
					if (string.IsNullOrEmpty(s))
					{
						return;
					}

					string[] roleNames = s.Split(';');
					foreach (ListViewItem item in listView.Items)
					{
						item.Checked = false;
					}
					currentValue = new List<User.UserRoleInfo>();
					// Names match case-insensitively, unknown names are ignored and empty pieces
					// are skipped; for example, "admin;;Editor" checks Admin and Editor.
					foreach (string roleName in roleNames)
					{
						if (string.IsNullOrEmpty(roleName))
						{
							continue;
						}

						foreach (ListViewItem item in listView.Items)
						{
							User.UserRoleInfo role = item.Tag as User.UserRoleInfo;
							if (role == null)
							{
								continue;
							}

							if (string.Compare(role.Name, roleName, true) == 0)
							{
								item.Checked = true;
								// Setting Checked has already rebuilt currentValue through
								// OnItemChecked, so this check keeps the role from being listed
								// twice.
								if (!currentValue.Contains(role))
								{
									currentValue.Add(role);
								}
								break;
							}
						}
					}
				}
				else if (value is List<User.UserRoleInfo>)
				{
					// Shows the passed roles' names, one per line, in the display-only text box.
					textLabel.Text = ToString(value as List<User.UserRoleInfo>);
					foreach (ListViewItem item in listView.Items)
					{
						item.Checked = false;
					}
					currentValue = new List<User.UserRoleInfo>();

					foreach (User.UserRoleInfo userRoleInfo in value as List<User.UserRoleInfo>)
					{
						foreach (ListViewItem item in listView.Items)
						{
							User.UserRoleInfo role = item.Tag as User.UserRoleInfo;
							if (role == null)
							{
								continue;
							}

							// This branch matches roles by ID, not by name.
							if (role.ID == userRoleInfo.ID)
							{
								item.Checked = true;
								if (!currentValue.Contains(role))
								{
									currentValue.Add(role);
								}
								break;
							}
						}
					}
				}
			}
			finally
			{
				notifyingChanges = wasChanging;
			}
		}

		public override object Value
		{
			get { return currentValue; }
			set { SetValue(value, true); }
		}

		public override object CopyValue
		{
			// Any non-string value becomes an empty string, which SetValue ignores, so the
			// selection is left unchanged.
			set { Value = value is string ? (string)value : String.Empty; }
		}

		public override object MaxValue
		{
			set
			{
				if (value == null)
				{
					return;
				}

				try
				{
					// Any value Convert cannot turn into an int falls back to 1000.
					maxValue = Convert.ToInt32(value);
				}
				catch (Exception)
				{
					maxValue = 1000;
				}
			}
		}

		#endregion

		protected override Control getValueControl()
		{
			return listView;
		}

		private void OnItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (displayOnly)
			{
				// In display-only mode every check change is reverted to the item's current state.
				e.NewValue = e.CurrentValue;
			}
			else if (!ValidateUserRolesSize(listView.Items[e.Index].Tag as User.UserRoleInfo))
			{
				// The size check also runs on unchecking, where forcing Unchecked gives the state
				// that was asked for anyway.
				e.NewValue = CheckState.Unchecked;
			}
		}

		private void OnItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// ItemChecked fires after the state has changed, so CheckedItems already shows the new
			// selection.
			currentValue = new List<User.UserRoleInfo>();
			foreach (ListViewItem item in listView.CheckedItems)
			{
				User.UserRoleInfo info = item.Tag as User.UserRoleInfo;
				if (info != null)
				{
					currentValue.Add(info);
				}
			}
			RunValidation();
			if (notifyingChanges && !displayOnly && ValueChanged != null)
			{
				ValueChanged(this, e);
			}
		}

		/// <summary>
		/// ItemCheck fires before the change, so CheckedItems leaves out the candidate; the count
		/// starts with its ID plus one separator and adds each checked ID plus one separator. With
		/// IDs 12 and 345 checked and new ID 7, the total is 2 + 3 + 4 = 9, which is allowed when
		/// maxValue is 9 or more.
		/// </summary>
		private bool ValidateUserRolesSize(User.UserRoleInfo userRoleInfo)
		{
			//start with one to account for possible semicolon
			int roleIdsAndSeperatorsSize = 1 + userRoleInfo.ID.ToString().Length;
			foreach (ListViewItem item in listView.CheckedItems)
			{
				User.UserRoleInfo info = item.Tag as User.UserRoleInfo;
				if (info == null)
				{
					continue;
				}
				roleIdsAndSeperatorsSize++;
				roleIdsAndSeperatorsSize += info.ID.ToString().Length;
			}
			return roleIdsAndSeperatorsSize <= maxValue;
		}

		private string ToString(List<User.UserRoleInfo> userRoles)
		{
			StringBuilder sb = new StringBuilder();
			foreach (User.UserRoleInfo roleInfo in userRoles)
			{
				// Puts a line break between names but none before the first.
				if (sb.Length != 0)
				{
					sb.AppendLine();
				}
				sb.Append(roleInfo.Name);
			}

			return sb.ToString();
		}

		private void CustomInitializeComponent()
		{
			textLabel = new ReadOnlyTextBox();
			textLabel.Anchor = listView.Anchor;
			textLabel.Location = listView.Location;
			textLabel.Name = "textLabel";
			textLabel.Size = listView.Size;
			textLabel.TabIndex = listView.TabIndex;
			textLabel.Multiline = true;
			textLabel.ScrollBars = ScrollBars.Vertical;
			textLabel.BackColor = Color.White;
			Controls.Add(textLabel);
		}

		public override void SetLocations(int width)
		{
			base.SetLocations(width);
			// Keeps the text box laid over the list after the base layout moves it.
			textLabel.Location = getValueControl().Location;
			textLabel.Size = getValueControl().Size;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// 	Required method for Designer support - do not modify
		/// 	the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ddLabel = new System.Windows.Forms.Label();
			this.listView = new NameListView();
			this.SuspendLayout();
			// 
			// label
			// 
			this.ddLabel.AutoSize = true;
			this.ddLabel.Location = new System.Drawing.Point(8, 8);
			this.ddLabel.Name = "label";
			this.ddLabel.Size = new System.Drawing.Size(55, 13);
			this.ddLabel.TabIndex = 0;
			this.ddLabel.Text = "Label is a ";
			this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// listView
			// 
			this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.listView.Location = new System.Drawing.Point(93, 4);
			this.listView.CheckBoxes = true;
			this.listView.FullRowSelect = true;
			this.listView.HideSelection = false;
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(414, 120);
			this.listView.SortingEnabled = true;
			this.listView.TabIndex = 1;
			// 
			// UserRolesTypeRenderer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listView);
			this.Controls.Add(this.ddLabel);
			this.Name = "UserRolesTypeRenderer";
			this.Size = new System.Drawing.Size(516, 128);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region Rule Engines

		/// <summary>
		/// 	IRuleEngine Implementation.
		/// </summary>
		[Serializable]
		public class fi : IRuleEngine
		{
			public bool Initialise(Hashtable attributes)
			{
				return true;
			}

			public bool Run(IDataDrivenInfo info, IDataDrivenAttribute attribute, bool mandatory, ArrayList errorStrings)
			{
				if (attribute == null)
				{
					return false;
				}

				// A value that is not a role list, or an empty list, adds one error string and
				// fails.
				List<User.UserRoleInfo> value = attribute.Value as List<User.UserRoleInfo> ;
				if (value == null || value.Count == 0)
				{
					errorStrings.Add(String.Format("{0} must have at least one role", attribute.Model.Name));
					return false;
				}


				return true;
			}
		}

		#endregion

	}
}
