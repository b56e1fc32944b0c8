namespace LANBEREX.Infrastructure.Interface
{
    /// <summary>
    /// Defines an interface for receiving progress updates.
    /// </summary>
    public interface IProgressCallback
    {
        /// <summary>
        /// Called when progress has been updated.
        /// </summary>
        /// <param name="args">The <see cref="ProgressCallbackArgs"/> containing the new
        /// progress info.</param>
        void ProgressUpdated(ProgressCallbackArgs args);
    }

    /// <summary>
    /// Defines the signature for a method that can act as a <see cref="IProgressCallback"/>.
    /// </summary>
    /// <param name="args">The <see cref="ProgressCallbackArgs"/> containing the new
    /// progress info.</param>
    public delegate void ProgressCallbackDelegate(ProgressCallbackArgs args);
}
