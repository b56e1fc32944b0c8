using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>
    /// The data-analysis cubes' view in its plainest form: the cube downloaded from the server, named with its local
    /// file and its OLAP connection. The pivot grid that browses a cube needs an OLAP provider, which is not here, so
    /// the view says which cube it holds and where.
    /// </summary>
    [SmartPart]
    public class DataAnalysisView : XtraUserControl
    {
        private readonly LabelControl cubeLabel = new LabelControl { Dock = DockStyle.Top, AutoSize = true };
        private string cubeName;
        private string cubeFile;

        public DataAnalysisView()
        {
            Controls.Add(cubeLabel);
        }

        public string CubeName
        {
            get { return cubeName; }
            set { cubeName = value; ShowCube(); }
        }

        /// <summary>The local file the cube was downloaded to.</summary>
        public string CubeFile
        {
            get { return cubeFile; }
            set { cubeFile = value; ShowCube(); }
        }

        public string OLAPConnectionString { get; set; }

        private void ShowCube()
        {
            cubeLabel.Text = string.Format("{0}: {1}", cubeName, cubeFile);
        }
    }
}
