// Stand-in for DevExpress (DevExpress.XtraSplashScreen): the program's code imports the namespace; the
// splash screen manager shows nothing here.
using System.ComponentModel;

namespace DevExpress.XtraSplashScreen
{
    public class SplashScreenManager : Component { }
}
