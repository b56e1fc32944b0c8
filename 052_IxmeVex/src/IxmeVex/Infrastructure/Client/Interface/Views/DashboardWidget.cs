using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;

namespace IxmeVex.Infrastructure.Client.Interface.Views
{
    /// <summary>
    /// The base of a dashboard widget: a caption frame (captionControl, showing Caption, and "Loading..." while
    /// IsLoading) around the panel (containerControl) that a widget fills with its own controls. A widget shows what
    /// SetData hands it; its saved settings are what GetConfig returned, given back to SetConfig.
    /// </summary>
    public class DashboardWidget : UserControl, IDashboardWidget
    {
        protected GroupControl captionControl;
        protected PanelControl containerControl;
        private string caption;
        private bool isLoading;
        private string config;

        public DashboardWidget()
        {
            this.captionControl = new GroupControl { Dock = DockStyle.Fill };
            this.containerControl = new PanelControl { Dock = DockStyle.Fill };
            this.captionControl.Controls.Add(this.containerControl);
            this.Controls.Add(this.captionControl);
        }

        public IDashboardDataProvider DataProvider { get; set; }

        public IDashboardModule ParentModule { get; set; }

        public string Id { get; set; }

        public string WidgetId { get; set; }

        public string Caption
        {
            get { return this.caption; }
            set
            {
                this.caption = value;
                this.ShowCaption();
            }
        }

        public bool IsLoading
        {
            get { return this.isLoading; }
            set
            {
                this.isLoading = value;
                this.ShowCaption();
            }
        }

        public virtual void SetData(object data)
        {
        }

        public virtual string GetConfig()
        {
            return this.config;
        }

        public virtual void SetConfig(string config)
        {
            this.config = config;
        }

        /// <summary>Loads the widget's data again through its dashboard (after its settings changed).</summary>
        protected Task LoadData()
        {
            return ((DashboardModule)ParentModule).LoadData(this);
        }

        private void ShowCaption()
        {
            this.captionControl.Text = this.isLoading ? this.caption + " (Loading...)" : this.caption;
        }
    }
}
