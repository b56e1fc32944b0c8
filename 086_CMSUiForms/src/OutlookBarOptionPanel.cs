/*
 * Declares IDiaryButton, the factory contract for a button's two panels, and
 * OutlookBarOptionPanel, the base control for a diary button's options. The panel stores the
 * Checked state of its radio buttons as preferences. SavePreferences walks its own controls and
 * one level of their children, builds dot-separated keys from a fixed prefix, the instance name
 * and the control names, and hands the dictionary to PreferenceController. LoadPreferences reads
 * entries stored under the same prefix and instance, splits each key on dots to find its control,
 * and sets a Boolean property by reflection. Both methods therefore depend on the same key layout.
 */
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Diary.Ui;
using CMS.Ui.Preference;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CMS.Ui.Forms;
using System.Reflection;

namespace CMS.Ui.Forms
{
    public interface IDiaryButton
    {
        OutlookBarOptionPanel CreateOptionsPanel();
        OutlookBarFormPanel CreateFormPanel();
    }

    public class OutlookBarOptionPanel : UserControl, IPreference
    {
        #region Fields

        /// <summary>
        /// The trailing dot lets the instance name be appended directly, as in
        /// oe.ui.outlookBarOptionPanel.diary.
        /// </summary>
        protected string P_OUTLOOK_BAR_OPTION_PANEL_TYPE = "oe.ui.outlookBarOptionPanel.";
        protected IDDInfoDescriptor infoDes = null;
        protected IOutlookBarPanel outlookBarPanel = null;
        protected OutlookBarFormPanel formPanel = null;
        /// <summary>
        /// Keys compare case-insensitively, so lookups ignore letter case.
        /// </summary>
        private Dictionary<string, object> preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Properties
        /// <summary>
        /// The descriptor can only be set; subclasses read it through infoDes.
        /// </summary>
        public virtual IDDInfoDescriptor DefaultInfo
        {
            set
            {
                this.infoDes = value;
            }
        }
        public IOutlookBarPanel OutlookBarPanel
        {
            get
            {
                return outlookBarPanel;
            }
            set
            { outlookBarPanel = value; }
        }

        public OutlookBarFormPanel FormPanel
        {
            get
            {
                return formPanel;
            }
            set
            {
                formPanel = value;
            }
        }

        #endregion
        #region Methods

        public virtual void OnEvent(ObjectEventArgs e)
        {
        }

        public virtual void OnClosing()
        {
        }

 

        /// <summary>
        /// Preferences is rebuilt from scratch on each call, so entries from an earlier save or
        /// load do not carry over.
        /// </summary>
        public virtual bool SavePreferences(string instance)
        {
            long current = DateTime.Now.Ticks;
            Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            try
            {

                foreach (Control control in this.Controls)
                {
                    if (control == null)
                    {
                        continue;
                    }
                    if (control is System.Windows.Forms.RadioButton)
                    {
                        // If one of these four radio buttons is checked, the method returns true
                        // at once, before PreferenceController is called, so nothing is saved for
                        // that call.
                        if ((control.Name == "allByClientRadioButton" || control.Name == "allByCaseRadioButton"
                        || control.Name == "byClientRadioButton" || control.Name == "byCaseRadioButton")
                        && (control as RadioButton).Checked == true)
                        {
                            return true;
                        }

                        // With instance diary and a button named showAll, the key is
                        // oe.ui.outlookBarOptionPanel.diary.radioButton.showAll.Checked. The value
                        // is the string True or False.
                        Preferences.Add(string.Format("{0}{1}{2}{3}.Checked",
                        this.P_OUTLOOK_BAR_OPTION_PANEL_TYPE,
                        instance,
                        ".radioButton.",
                        (control as RadioButton).Name),
                         (control as RadioButton).Checked.ToString());
                    }


                    // Only direct children of top-level controls are scanned; radio buttons nested
                    // deeper are not stored.
                    if (control.Controls.Count == 0)
                    {
                        continue;
                    }
                    foreach (Control subControl in control.Controls)
                    {
                        if (subControl is System.Windows.Forms.RadioButton)
                        {
                            if ((subControl.Name == "byClientRadioButton" || subControl.Name == "byCaseRadioButton"
                            || subControl.Name == "byClientRadioButton" || subControl.Name == "byCaseRadioButton")
                            && (subControl as RadioButton).Checked == true)
                            {
                                return true;
                            }

                            // A nested button adds its container's name, as in
                            // oe.ui.outlookBarOptionPanel.diary.panel.filterPanel.radioButton.showAll.Checked.
                            Preferences.Add(string.Format("{0}{1}{2}{3}{4}{5}.Checked",
                            this.P_OUTLOOK_BAR_OPTION_PANEL_TYPE,
                            instance,
                            ".panel.", control.Name,
                            ".radioButton.",
                            (subControl as RadioButton).Name),
                            (subControl as RadioButton).Checked.ToString());
                        }

                    }
                }

                // This call is reached only after the whole walk finishes without returning early.
                PreferenceController.Instance.SavePreferences(Preferences);
            }
            catch (Exception ex)
            {
                // Any failure, including Add throwing on a repeated key, is logged as a warning,
                // and the method still returns true.
                CMSLogger.Logger.Warn("Failed to save Outlook Bar Option Panel preferences for " + instance, ex);
            }
            // The elapsed time is measured from the start of the call.
            CMSLogger.Logger.Debug("Saved user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - current).ToString());
            return true;
        }
        public virtual bool LoadPreferences(string instance)
        {
            long current = DateTime.Now.Ticks;
            // The dictionary read for this instance replaces the current Preferences before each
            // entry is applied.
            Preferences = PreferenceController.Instance.ReadPreferences(P_OUTLOOK_BAR_OPTION_PANEL_TYPE + instance);
            foreach (KeyValuePair<string, object> entry in Preferences)
            {
                try
                {
                    // The indexes below assume an instance name without dots. For a plain key the
                    // parts are oe, ui, outlookBarOptionPanel, instance, radioButton, control
                    // name, then property, so keys[5] names the control and keys[6] the property.
                    string[] keys = entry.Key.Split('.');
                    // Keys containing BYCLIENT or BYCASE, in any letter case, are never restored.
                    if ((entry.Key.ToUpper().Contains("BYCLIENT") || entry.Key.ToUpper().Contains("BYCASE")))
                    {
                        continue;
                    }
                    if (entry.Key.Contains(".panel."))
                    {
                        // For panel keys the parts are oe, ui, outlookBarOptionPanel, instance,
                        // panel, container, radioButton, button, property, so keys[5] is the
                        // container, keys[7] the button and keys[8] the property.
                        Control con1 = this.Controls[keys[5]].Controls[keys[7]];
                        if (con1 == null)
                        {
                            continue;
                        }
                        string p1 = keys[8];
                        PropertyInfo property = con1.GetType().GetProperty(p1);
                        // Only Boolean properties are set, parsing the stored True or False
                        // string; properties of other types are left unchanged.
                        if (property.PropertyType.Name == "Boolean")
                        {
                            con1.GetType().GetProperty(p1).SetValue(con1, bool.Parse(entry.Value.ToString()), null);
                        }
                    }
                    else if (entry.Key.Contains(".radioButton."))
                    {
                        Control con = this.Controls[keys[5]];
                        if (con == null)
                        {
                            continue;
                        }
                        string p2 = keys[6];
                        PropertyInfo property = con.GetType().GetProperty(p2);
                        if (property.PropertyType.Name == "Boolean")
                        {
                            con.GetType().GetProperty(p2).SetValue(con, bool.Parse(entry.Value.ToString()), null);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // A bad entry is logged and skipped, so the remaining entries are still
                    // applied.
                    CMSLogger.Logger.Warn("Failed to load Outlook Bar Option Panel preferences for " + entry.Key, ex);
                }
            }
            CMSLogger.Logger.Debug("Loaded user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - current).ToString());
            return true;
        }

        #endregion

        #region propties
        /// <summary>
        /// The setter is used by both save and load to swap in a new dictionary.
        /// </summary>
        public Dictionary<string, object> Preferences
        {
            get
            {
                return preferences;
            }
            set
            {
                preferences = value;
            }
        }
        #endregion

    }
}
