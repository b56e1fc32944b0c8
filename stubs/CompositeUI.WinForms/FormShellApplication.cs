// Stand-in for the Composite UI Application Block (CAB), Windows Forms part: an application whose shell is a form.
using System.Windows.Forms;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    /// <summary>
    /// A CAB application whose shell is a form: the shell is built in the root WorkItem once the root exists
    /// (AfterShellCreated follows), modules load, and the message loop runs until the shell closes.
    /// </summary>
    public abstract class FormShellApplication<TWorkItem, TShell> : CabApplication<TWorkItem>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
        private TShell shell;

        public TShell Shell
        {
            get { return shell; }
        }

        protected override void OnRootWorkItemInitialized()
        {
            shell = RootWorkItem.Items.AddNew<TShell>();
            AfterShellCreated();
        }

        protected virtual void AfterShellCreated()
        {
        }

        protected override void Start()
        {
            Application.Run(Shell);
        }
    }
}
