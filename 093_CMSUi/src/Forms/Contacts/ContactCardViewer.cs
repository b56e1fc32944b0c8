/*
 * Shows contacts in a maximized MDI child form. A left panel holds a Card/List radio group above a
 * tree of categories and folders, and a fill panel holds the contact cards. One shared instance is
 * reused until it is disposed, and ShowInstance attaches it to the desktop MDI window. Tree
 * selections arrive through the index control's filter event and reload or retype the cards. The
 * radio buttons choose the card view and save their checked state as preferences, which the next
 * load reads back.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.Preference;
using CMS.Business;
using CMS.Business.Domain;
using CMS.Ui.Desktop;
using CMS.Business.Contact;

namespace CMS.Ui.Forms.Contacts
{
    using DataDriven = CMS.Business.DataDriven;
	/// <summary>
	/// The window title is built from DomainManager.Instance.Domain, so it reads, for example,
	/// "&lt;domain&gt; - Contacts".
	/// </summary>
	public class ContactCardViewer : CMSForm
	{
		#region Inner Types

		public delegate void ContactViewHandler(ContactViewType view);

		#endregion

		#region Constructor, Destructor & Terminator

		public ContactCardViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CustomInitializeComponent();
		}

		#endregion

		#region Event Declarations

		[field: NonSerialized]
		public event ContactViewHandler OnContactViewChanged;

		#endregion

		#region Component Designer generated code

		private static ContactCardViewer instance;

		/// <summary>
		/// Closing a form disposes it, so the IsDisposed check makes the next access build a fresh
		/// viewer instead of returning a dead form.
		/// </summary>
		public static ContactCardViewer Instance
		{
			get
			{
				if(instance == null || instance.IsDisposed)
				{
					instance = new ContactCardViewer();
				}
				return instance;
			}
		}

		private void InitializeComponent()
		{
			this.leftPanel = new System.Windows.Forms.Panel();
			this.splitter = new System.Windows.Forms.Splitter();
			this.fillPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// leftPanel
			// 
			this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.leftPanel.Location = new System.Drawing.Point(0, 0);
			this.leftPanel.Name = "leftPanel";
			this.leftPanel.Size = new System.Drawing.Size(200, 491);
			this.leftPanel.TabIndex = 0;
			// 
			// splitter
			// 
			this.splitter.Location = new System.Drawing.Point(200, 0);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(3, 491);
			this.splitter.TabIndex = 1;
			this.splitter.TabStop = false;
			// 
			// fillPanel
			// 
			this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fillPanel.Location = new System.Drawing.Point(203, 0);
			this.fillPanel.Name = "fillPanel";
			this.fillPanel.Size = new System.Drawing.Size(423, 491);
			this.fillPanel.TabIndex = 2;
			// 
			// ContactCardViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.fillPanel);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.leftPanel);
			this.Name = "ContactCardViewer";
			this.Size = new System.Drawing.Size(626, 491);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The docked controls are added in code here. Docking is laid out from the back of the
		/// z-order to the front, so the controls with Fill docking are brought to the front. This
		/// makes the index fill the space below the radio group, and fillPanel take what the left
		/// panel and splitter leave. Each radio button carries its view type in Tag.
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.WindowState = FormWindowState.Maximized;

			Text = String.Format("{0} - Contacts", 
				DomainManager.Instance.Domain);

			// Add radio buttons
			GroupBox radioPanel = new GroupBox();
			radioPanel.Dock = DockStyle.Top;
			radioPanel.Size = new System.Drawing.Size(100, 66);
			radioPanel.Text = "Change View";

			this.leftPanel.Controls.Add(radioPanel);

			cardButton = new CMSPreferenceRadioButton();
			cardButton.Location = new System.Drawing.Point(4, 16);
			cardButton.AutoSize = true;
			cardButton.Text = "Card";
			cardButton.Name = "CardButton";
			
			cardButton.CheckedChanged += new System.EventHandler(this.OnViewChanged);
			cardButton.Tag = ContactViewType.Card;

			radioPanel.Controls.Add(cardButton);

			listButton = new CMSPreferenceRadioButton();
			listButton.Location = new System.Drawing.Point(4, cardButton.Location.Y + cardButton.Height + 4);
			listButton.AutoSize = true;
			listButton.Text = "List";
			listButton.Name = "ListButton";
			
			listButton.CheckedChanged += new System.EventHandler(this.OnViewChanged);
			listButton.Tag = ContactViewType.List;

			radioPanel.Controls.Add(listButton);

			radioPanel.Visible = true;

			// Add contact index
			index = new ContactIndexControl();
			index.Dock = DockStyle.Fill;			
			index.OnFilterContacts += new ContactIndexControl.ContactFilterHandler(this.OnFilterContacts);
			this.leftPanel.Controls.Add(index);
			
			index.BringToFront();

			// Add cards
			cards = new ContactCardControl();
			cards.Dock = DockStyle.Fill;						
			this.fillPanel.Controls.Add(cards);
			
			fillPanel.BringToFront();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Preference keys join the form name and the button name, for example
			// "ContactCardViewer" + "CardButton" gives "ContactCardViewerCardButton". Dispose
			// saves under the same keys.
			cardButton.LoadPreferences(String.Format("{0}{1}", this.Name, cardButton.Name));
			listButton.LoadPreferences(String.Format("{0}{1}", this.Name, listButton.Name));

			// On a first run no preference may be stored, so Card becomes the default. Setting
			// Checked raises CheckedChanged, which runs OnViewChanged and sets the card view.
			if(cardButton.Checked == false && 
				listButton.Checked == false)
			{
				cardButton.Checked = true;
			}			
		}

		#region Event Handlers
		
		private void OnViewChanged(object sender, EventArgs e)
		{
			// Both buttons route here. The view is read only from cardButton.Checked, so whichever
			// button raised the event, the cards follow the current selection.
			cards.View = cardButton.Checked ? ContactViewType.Card : ContactViewType.List;
		}

        /// <summary>
        /// ContactIndexControl raises this. Category and folder selections pass an int ID and
        /// rebuild the cards from a fresh query. A contact type passes the category name. For a
        /// category node the index raises CATEGORY first and then CONTACTTYPE, so the type is
        /// applied after the cards are reloaded.
        /// </summary>
        private void OnFilterContacts(String attributeName, Object attributeValue)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Attribute names are compared case-insensitively, because the last argument to
                // String.Compare is true.
                if (String.Compare(attributeName, DataDriven.KnownContactAttributeRoles.CATEGORY, true) == 0)
                {
                    cards.Clear();

                    System.Collections.Generic.List<DataDriven.DDQueryParameter> param =
                        new System.Collections.Generic.List<DataDriven.DDQueryParameter>();

                    // The query holds one parameter: the attribute, compared with " = ", and
                    // joined with " OR " to any further parameters.
                    param.Add(new DataDriven.DDQueryParameter(attributeName, attributeValue,
                        " OR ", " = "));

                    // CurrentIndex changes only when the value is an Int32, which the index
                    // control passes as the category or folder ID.
                    if (attributeValue is Int32)
                    {
                        cards.CurrentIndex = Convert.ToInt32(attributeValue);
                    }

                    cards.AddRange(DataDriven.EntityUtil.Instance.Session.Find(
                        DataDriven.KnownDataDrivenEntities.CONTACT, param));
                }
                else if (String.Compare(attributeName, DataDriven.KnownContactAttributeRoles.FOLDER, true) == 0)
                {
                    cards.Clear();

                    System.Collections.Generic.List<DataDriven.DDQueryParameter> param =
                        new System.Collections.Generic.List<DataDriven.DDQueryParameter>();

                    param.Add(new DataDriven.DDQueryParameter(attributeName, attributeValue,
                        " OR ", " = "));

                    if (attributeValue is Int32)
                    {
                        cards.CurrentIndex = Convert.ToInt32(attributeValue);
                    }

                    cards.AddRange(DataDriven.EntityUtil.Instance.Session.Find(
                        DataDriven.KnownDataDrivenEntities.CONTACT, param));
                }
                else if (String.Compare(attributeName, DataDriven.KnownContactAttributeRoles.CONTACTTYPE, true) == 0)
                {
                    // A contact type only sets CurrentType. The cards are neither cleared nor
                    // queried again.
                    cards.CurrentType = Convert.ToString(attributeValue);
                }
            }
            finally
            {
                // The finally block restores the cursor even when the query throws.
                Cursor.Current = Cursors.Default;
            }
        }

		#endregion
		
		#region Form Overrides

		/// <summary>
		/// The radio states are saved after the base dispose, so the view the user chose is
		/// restored when Instance builds a new form and OnLoad runs.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			
			cardButton.SavePreferences(String.Format("{0}{1}", this.Name, cardButton.Name));
			listButton.SavePreferences(String.Format("{0}{1}", this.Name, listButton.Name));
		}

		#endregion
		
		#region Private Variables

		private ContactIndexControl index = null;
		private ContactCardControl cards = null;
		private CMSPreferenceRadioButton cardButton = null;
		private CMSPreferenceRadioButton listButton = null;
		private System.Windows.Forms.Panel leftPanel;
		private System.Windows.Forms.Splitter splitter;
		private System.Windows.Forms.Panel fillPanel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion
        
        /// <summary>
        /// If the form is already the active MDI child it is returned untouched. Otherwise it is
        /// parented to the desktop MDI window, maximized, shown and raised.
        /// </summary>
        public static ContactCardViewer ShowInstance()
        {
            ContactCardViewer form = Instance;

            if(DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == form)
            {
                return form;
            }

            form.MdiParent = DesktopMdiParent.Instance.MdiParent;
            form.WindowState = FormWindowState.Maximized;

            form.Show();
            form.BringToFront();
            return form;
        }

        #region Enums

        public enum ContactViewType
        {
            Card,
            List,
            None
        }

        #endregion
    }
}
