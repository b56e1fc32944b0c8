/*
 * Hosts each smart part control in its own top-level window and tracks them in a map from control
 * to window. OnShow gets a window from GetOrCreateForm, applies the settings carried by the smart
 * part info, and shows the window modally or modelessly over the optional owner form.
 * GetOrCreateForm reuses a mapped window, adopts a control that is itself a Form, or wraps any
 * other control in a new ribbon container form that the control fills. For container forms, the
 * nested adapter sends activation, closing and closed events back to the workspace, naming the
 * last control in the panel as the smart part. Hide, activate, apply-info and close look the
 * control up in the map and do nothing for unknown controls.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Common.Logging;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using DevExpress.XtraBars.Ribbon;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    public class ExtendedWindowWorkspace : Workspace<Control, WindowSmartPartInfo>
    {
        private static ILog Log = LogManager.GetLogger(typeof(ExtendedWindowWorkspace));

        /// <summary>
        /// Cleared while OnActivate brings a window forward, so the form's Activated event does not
        /// raise SmartPartActivated a second time; the finally block in OnActivate restores it.
        /// </summary>
        private bool fireActivatedFromForm;
        private Form ownerForm;
        /// <summary>
        /// When a control is itself a Form, the key and the value are the same object; otherwise
        /// the value is the container form that holds the control.
        /// </summary>
        private Dictionary<Control, Form> windowDictionary;

        public ExtendedWindowWorkspace()
            :this(null)
        {
        }

        /// <summary>
        /// The owner may be null, as with the parameterless constructor; windows then show in the
        /// taskbar and Show or ShowDialog get no owner.
        /// </summary>
        public ExtendedWindowWorkspace(Form ownerForm)
        {
            this.windowDictionary = new Dictionary<Control, Form>();
            this.fireActivatedFromForm = true;
            this.ownerForm = ownerForm;
        }

        public Form OwnerForm
        {
            get { return this.ownerForm; }
        }

        /// <summary>
        /// A control that is already mapped only has its taskbar flag refreshed, so a window made
        /// before the owner changed still follows the current owner.
        /// </summary>
        protected Form GetOrCreateForm(Control control)
        {
            if (this.windowDictionary.ContainsKey(control))
            {
                Form existingForm = this.windowDictionary[control];
                existingForm.ShowInTaskbar = this.ownerForm == null;
                return existingForm;
            }
            // An adopted Form gets no adapter, so its own activation and closing events are not
            // routed to the workspace; only its Disposed event closes the smart part.
            if (control is Form)
            {
                Form form = (Form)control;
                this.windowDictionary.Add(control, form);
                control.Disposed += this.ControlDisposed;
                form.ShowInTaskbar = this.ownerForm == null;
                return form;
            }

            // An override of CreateContainerForm must return a RibbonWindowForm, or this cast
            // throws InvalidCastException.
            RibbonWindowForm rwForm = (RibbonWindowForm)this.CreateContainerForm();
            rwForm.AutoScaleMode = AutoScaleMode.Dpi;

            Form containerForm = rwForm;
            this.windowDictionary.Add(control, containerForm);

            // The adapter later treats the last control in this panel as the window's smart part,
            // so the panel must hold the smart part as its last child.
            rwForm.panelControl1.Controls.Add(control);
            control.Dock = DockStyle.Fill;

            // Sizing uses the control's current size, so it is done once here and never on reuse.
            this.CalculateSize(control, containerForm);

            // Disposing the smart part also disposes its container, then closes the smart part in
            // the workspace if it is still listed there.
            control.Disposed += (s, e) =>
            {
                rwForm.Dispose();
                this.ControlDisposed(s, e);
            };
            // The adapter subscribes to the form's events when it is constructed; WireUpForm then
            // points its three events at this workspace's handlers.
            var form2 = new WindowFormAdapter(rwForm);
            this.WireUpForm(form2);

            // If no owner form is specified then show this container form in the taskbar
            containerForm.ShowInTaskbar = this.ownerForm == null;
            
            return containerForm;
        }

        /// <summary>
        /// Creates a new Form to use as the container form
        /// </summary>
        /// <returns>Container Form</returns>
        protected virtual Form CreateContainerForm()
        {
            return new RibbonWindowForm();
        }

        /// <summary>
        /// A width or height of 0 keeps the form's current value, and an empty Location leaves the
        /// position alone. KeyPreview lets the form see key presses before its child controls do.
        /// </summary>
        protected void SetWindowProperties(Form form, WindowSmartPartInfo info)
        {
            form.KeyPreview = true;
            form.Text = info.Title;
            form.Width = (info.Width != 0) ? info.Width : form.Width;
            form.Height = (info.Height != 0) ? info.Height : form.Height;
            form.ControlBox = info.ControlBox;
            form.MaximizeBox = info.MaximizeBox;
            form.MinimizeBox = info.MinimizeBox;
            form.Icon = info.Icon;
            if (!info.Location.IsEmpty)
                form.Location = info.Location;
        }

        /// <summary>
        /// ShowForm calls this after a modeless Show, so an explicit location is set on the window
        /// as it is shown.
        /// </summary>
        protected void SetWindowLocation(Form form, WindowSmartPartInfo info)
        {
            if (info.Location.IsEmpty)
                return;

            form.Location = info.Location;
        }

        /// <summary>
        /// Only smart parts still listed in the workspace are closed, so a dispose after the part
        /// was already removed does nothing.
        /// </summary>
        private void ControlDisposed(object sender, EventArgs e)
        {
            Control smartPart = sender as Control;
            if (((smartPart != null) && base.SmartParts.Contains(sender)))
            {
                base.CloseInternal(smartPart);
            }
        }

        private void WireUpForm(WindowFormAdapter form)
        {
            form.WindowFormClosing += this.WindowFormClosing;
            form.WindowFormClosed += this.WindowFormClosed;
            form.WindowFormActivated += this.WindowFormActivated;
        }

        /// <summary>
        /// Exceptions from activation subscribers are logged and not rethrown, so a failing handler
        /// does not escape the form's Activated event.
        /// </summary>
        private void WindowFormActivated(object sender, WorkspaceEventArgs e)
        {
            if (fireActivatedFromForm)
            {
                try
                {
                    RaiseSmartPartActivated(e.SmartPart);
                    SetActiveSmartPart(e.SmartPart);
                }
                catch (Exception ex)
                {
                    Log.Error("An error occured while activating the workitem. ", ex);
                }
            }
        }

        /// <summary>
        /// Settings are saved before the smart part leaves the map. It is then removed from the map
        /// and from InnerSmartParts directly.
        /// </summary>
        private void WindowFormClosed(object sender, WorkspaceEventArgs e)
        {
            if (e.SmartPart is ISmartPartView)
                ((ISmartPartView)e.SmartPart).SaveSettings();
                
            RemoveEntry((Control) e.SmartPart);
            InnerSmartParts.Remove((Control) e.SmartPart);
        }

        /// <summary>
        /// Subscribers may set Cancel on these args, and the adapter copies that flag back to the
        /// form's FormClosing event to keep the window open.
        /// </summary>
        private void WindowFormClosing(object sender, WorkspaceCancelEventArgs e)
        {
            RaiseSmartPartClosing(e);
        }

        /// <summary>
        /// Adds 16 to the width and 36 to the height of both the size and the minimum size. For
        /// example, a 400x300 control gives a 416x336 form.
        /// </summary>
        private void CalculateSize(Control smartPart, Form form)
        {
            form.Size = new System.Drawing.Size(smartPart.Size.Width + 16,
                  smartPart.Size.Height + 36);
            form.MinimumSize = new System.Drawing.Size(smartPart.MinimumSize.Width + 16,
                  smartPart.MinimumSize.Height + 36);
        }

        private void RemoveEntry(Control spcontrol)
        {
            windowDictionary.Remove(spcontrol);
        }

        /// <summary>
        /// For a modal window the location is set before ShowDialog, because that call blocks until
        /// the window closes. A modeless window is positioned after Show and then brought to the
        /// front.
        /// </summary>
        private void ShowForm(Form form, WindowSmartPartInfo smartPartInfo)
        {
                                    this.SetWindowProperties(form, smartPartInfo);

            if (smartPartInfo.Modal)
            {
                this.SetWindowLocation(form, smartPartInfo);
                form.ShowDialog(this.ownerForm);
                return;
            }

            if (ownerForm != null)
            {
                form.Show(this.ownerForm);
            }
            else
            {
                form.Show();
            }

            this.SetWindowLocation(form, smartPartInfo);
            form.BringToFront();
        }

        /// <summary>
        /// The flag is cleared before the form is raised, so the Activated event this causes is
        /// ignored by WindowFormActivated.
        /// </summary>
        protected override void OnActivate(Control smartPart)
        {
            try
            {
                if (!this.windowDictionary.ContainsKey(smartPart))
                {
                    return;
                }
                this.fireActivatedFromForm = false;
                Form form = this.windowDictionary[smartPart];
                form.BringToFront();
                form.Show();
            }
            finally
            {
                this.fireActivatedFromForm = true;
            }
        }

        /// <summary>
        /// The icon is set on the info even when the control has no window yet, so later
        /// SetWindowProperties calls use it. Extra settings from Keys are cast to their target
        /// types, so a value of the wrong type throws InvalidCastException.
        /// </summary>
        protected override void OnApplySmartPartInfo(Control smartPart, WindowSmartPartInfo smartPartInfo)
        {
            var rt = LANBEREX.SmartClient.Infrastructure.Library.Utils.IconUtils.ResizeBitmap(IconResources.ApplicationIcon_16, 16, 16);
            var icon = System.Drawing.Icon.FromHandle(rt.GetHicon());
            smartPartInfo.Icon = icon;

            if (!this.windowDictionary.ContainsKey(smartPart))
            {
                return;
            }
            Form form = this.windowDictionary[smartPart];
            this.SetWindowProperties(form, smartPartInfo);
            this.SetWindowLocation(form, smartPartInfo);
            WindowSmartPartInfo info = smartPartInfo;
            if (info.Keys.ContainsKey("AcceptButton"))
            {
                this.Windows[smartPart].AcceptButton = (IButtonControl)info.Keys["AcceptButton"];
            }
            if (info.Keys.ContainsKey("CancelButton"))
            {
                this.Windows[smartPart].CancelButton = (IButtonControl)info.Keys["CancelButton"];
            }
            if (info.Keys.ContainsKey("FormBorderStyle"))
            {
                this.Windows[smartPart].FormBorderStyle = (FormBorderStyle)info.Keys["FormBorderStyle"];
            }
            if (info.Keys.ContainsKey("StartPosition"))
            {
                this.Windows[smartPart].StartPosition = (FormStartPosition)info.Keys["StartPosition"];
            }
        }

        /// <summary>
        /// GetOrCreateForm must run first so that OnApplySmartPartInfo finds the control in the
        /// map. A modal window is centered on its parent and blocks until it is closed.
        /// </summary>
        protected override void OnShow(Control smartPart, WindowSmartPartInfo smartPartInfo)
        {
            Form form = this.GetOrCreateForm(smartPart);
            this.OnApplySmartPartInfo(smartPart, smartPartInfo);
            this.SetWindowProperties(form, smartPartInfo);
            this.SetWindowLocation(form, smartPartInfo);

            if (smartPartInfo.Modal)
            {
                form.TopLevel = true;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(this.ownerForm);
            }
            else
            {
                form.Show(this.ownerForm);
                form.BringToFront();
            }
        }

        protected override void OnHide(Control smartPart)
        {
            if (this.windowDictionary.ContainsKey(smartPart))
            {
                this.windowDictionary[smartPart].Hide();
            }
        }

        /// <summary>
        /// The smart part is taken out of the panel before Close, so the adapter sees an empty
        /// panel and raises neither closing nor closed for a close started here.
        /// </summary>
        protected override void OnClose(Control smartPart)
        {
            if (this.windowDictionary.ContainsKey(smartPart))
            {
                Form form = this.windowDictionary[smartPart];
                form.Hide();
                smartPart.Disposed -= this.ControlDisposed;
                if (form is RibbonWindowForm)
                {
                    ((RibbonWindowForm)form).panelControl1.Controls.Remove(smartPart);
                }
                else if (form != null)
                {
                    form.Controls.Remove(smartPart);
                }
                form.Close();
                this.windowDictionary.Remove(smartPart);
            }
        }

        /// <summary>
        /// Each call wraps the live map in a new read-only view, so later changes to the map show
        /// through it.
        /// </summary>
        public ReadOnlyDictionary<Control, Form> Windows
        {
            get
            {
                return new ReadOnlyDictionary<Control, Form>(this.windowDictionary);
            }
        }


        /// <summary>
        /// Relays a container form's events to the workspace, naming the last control in its panel
        /// as the smart part. It raises nothing when the panel is empty.
        /// </summary>
        private class WindowFormAdapter
        {
            private RibbonWindowForm target;
            private Control.ControlCollection controls;

            public WindowFormAdapter(RibbonWindowForm target)
            {
                this.target = target;
                this.controls = target.panelControl1.Controls;

                target.Activated += this.OnActivated;
                target.FormClosing += this.OnClosing;
                target.FormClosed += this.OnClosed;
            }

            private void OnActivated(object sender, EventArgs e)
            {
                if (this.controls.Count > 0)
                {
                    WindowFormActivated(this, new WorkspaceEventArgs(this.controls.Cast<Control>().Last()));
                }
            }

            private void OnClosing(object sender, CancelEventArgs e)
            {
                if (this.controls.Count > 0)
                {
                    // The form's own cancel flag takes the value left by the workspace
                    // subscribers.
                    WorkspaceCancelEventArgs args = FireWindowFormClosing(this.controls.Cast<Control>().Last());
                    e.Cancel = args.Cancel;
                }
            }

            protected void OnClosed(object sender, EventArgs e)
            {
                if ((WindowFormClosed != null) && (this.controls.Count > 0))
                {
                    WindowFormClosed(this, new WorkspaceEventArgs(this.controls.Cast<Control>().Last()));
                }
            }

            private WorkspaceCancelEventArgs FireWindowFormClosing(object smartPart)
            {
                WorkspaceCancelEventArgs e = new WorkspaceCancelEventArgs(smartPart);
                if (WindowFormClosing != null)
                {
                    WindowFormClosing(this, e);
                }
                return e;
            }

            public event EventHandler<WorkspaceCancelEventArgs> WindowFormClosing;
            public event EventHandler<WorkspaceEventArgs> WindowFormClosed;
            public event EventHandler<WorkspaceEventArgs> WindowFormActivated;
        }
    }
}
