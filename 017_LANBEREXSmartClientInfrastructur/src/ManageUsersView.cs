/*
 * A Windows Forms user control that serves as the view in a view/presenter pair. The object
 * builder creates a new presenter and sets it through the write-only Presenter property, which
 * links the presenter back to this view. Loading the control calls the presenter's OnViewReady,
 * and disposing the control disposes the presenter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Infrastructure.Module
{ 
    [SmartPart]
    public class ManageUsersView : UserControl, IManageUsersView
    {
        private ManageUsersViewPresenter _presenter;
        private IContainer components;

        public ManageUsersView()
        {
            InitializeComponent();
        }

        [CreateNew]
        public ManageUsersViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Gives the presenter its reference back to this view.
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Requires the presenter to be set before the control loads.
            _presenter.OnViewReady();
        } 

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Name = "ManageUsersView";
            this.Size = new Size(602, 331);
            this.ResumeLayout(false);
        }
    }
}
