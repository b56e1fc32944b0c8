/*
 * Splash window whose StatusText property reads and writes the text of its labelControl1 element.
 */
using System.Windows;

namespace IxmeVex.Jalravel.Client.Views {
    /// <summary>
    /// Interaction logic for SplashWindow.xaml
    /// </summary>
    public partial class SplashWindow : Window {
        public SplashWindow() {
            InitializeComponent();
        }

        public virtual string StatusText {
            get { return labelControl1.Text; }
            set { labelControl1.Text = value; }
        }
    }
}
