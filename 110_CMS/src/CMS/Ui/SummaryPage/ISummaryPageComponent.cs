#pragma warning disable S107 // Methods should not have too many parameters

using System;
using System.Windows.Forms;
using CMS.Ui.Preference;

namespace CMS.Ui.SummaryPage
{

    //A delegate to specify that the component has loaded, and the details can now be displayed.
    public delegate void ComponentLoaded(ISummaryPageComponent component);
    /// <summary>
    /// Raised when loading starts, pairing with ComponentLoaded when it ends.
    /// </summary>
    public delegate void ComponentLoading(ISummaryPageComponent component);

    public interface ISummaryPageComponent : IPreference
    {
        event ComponentLoaded Loaded;
        event ComponentLoading ComponentLoading;

        void OnNameHeaderClick(object sender, EventArgs e);
        string ComponentName { get; }

        /// <summary>
        /// Takes a thread state object, so it may run off the UI thread; raise Loaded when data is
        /// ready.
        /// </summary>
        void LoadComponent(object threadState);
        bool CloseComponent();

        //Update the component with new info. This is intended for when the database is updated with new info.
        void UpdateComponent(object threadData);

        /// <summary>
        /// Settable by the host so a component is initialised once before LoadComponent is called.
        /// </summary>
        bool IsInitialized { get; set; }

        SummaryPageComponentPriority Priority { get; set; }

        Control ComponentContainer { get; }

    }

    public enum SummaryPageComponentPriority
    {
        /// <summary>
        /// Declared lowest first, so the numeric order LOW &lt; MEDIUM &lt; HIGH holds for
        /// comparisons.
        /// </summary>
        LOW,
        MEDIUM,
        HIGH
    }
}
