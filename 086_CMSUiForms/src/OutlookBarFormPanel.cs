/*
 * Base user control for the main form area of a diary button. It holds the default data
 * descriptor, the owning bar panel and the paired option panel. It also offers empty virtual hooks
 * that subclasses override to load data and to react to notifications, user or date changes, and
 * closing.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Business.DataDriven;
using CMS.Business.User;
using System.Collections.Generic;
using CMS.Business.Notification;
using CMS.Diary.Ui;

namespace CMS.Ui.Forms
{
    public class OutlookBarFormPanel : UserControl
    {
        #region Fields
        protected IDDInfoDescriptor infoDes = null;
        protected IOutlookBarPanel outlookBarPanel = null;
        protected OutlookBarOptionPanel optionPanel = null;
        #endregion

        #region Properties
        public virtual IDDInfoDescriptor DefaultInfo
        {

            get
            {
                return this.infoDes;
            }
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

        public virtual OutlookBarOptionPanel OptionPanel
        {
            get
            {
                return optionPanel;
            }
            set
            {
                optionPanel = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Does nothing here; subclasses that need the selected user and date range must override
        /// it.
        /// </summary>
        public virtual void Initialize(IUserInfo userInfo, DateTime start, DateTime end)
        {
        }
        
        /// <summary>
        /// OutlookBarButton.OnEvent forwards each notification here before passing it to the option
        /// panel.
        /// </summary>
        public virtual void OnEvent(ObjectEventArgs e)
        {
        }

        public virtual void OnUserChanged(List<IUserInfo> userInfos)
        {
        }

        public virtual void OnDateChanged(DateTime start, DateTime end)
        {
        }

        public virtual void OnClosing()
        {
        }
        #endregion

    }
}
