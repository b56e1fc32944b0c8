using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace SelbeRa.ApplicationUpdater.Interface
{
    /// <summary>
    /// The update service of the application server: what a licensed application should do to be
    /// up to date, and the installer image of its latest package.
    /// </summary>
    [ServiceContract]
    public interface IApplicationUpdaterService
    {
        /// <summary>The instruction for the application under the licence key, given the package installed (null: none).</summary>
        [OperationContract]
        UpdateInstruction GetUpdateManifest(string licenseKey, string applicationId, PackageManifest installedPackage);

        /// <summary>The installer image of the instruction's package; nothing new when the hash is of the image already held.</summary>
        [OperationContract]
        Stream DownloadImage(string requestKey, byte[] existingImageHash);
    }

    /// <summary>The client side of the updater: checks the licensed applications and installs their updates.</summary>
    public interface IApplicationUpdaterClient
    {
        UpdateInstruction CheckForUpdates(string applicationId);

        void CheckForUpdatesAsync(string applicationId, UpdateProgressEventHandler callback);

        void ProcessUpdate(UpdateInstruction instruction);

        void ProcessUpdateAsync(UpdateInstruction instruction);
    }

    public enum UpdateActions
    {
        NoAction,
        DownloadAndInstall
    }

    /// <summary>An application as the update service knows it.</summary>
    [DataContract]
    public class ApplicationInfo
    {
        [DataMember]
        public string ApplicationCode { get; set; }

        [DataMember]
        public string ApplicationName { get; set; }
    }

    /// <summary>A package of an application: its version and installer file.</summary>
    [DataContract]
    public class PackageManifest
    {
        [DataMember]
        public ApplicationInfo Application { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string FileName { get; set; }
    }

    /// <summary>
    /// What to do about an application: nothing, or download and install its latest package,
    /// from the service (by the request key) or from a location (http, https or file).
    /// </summary>
    [DataContract]
    public class UpdateInstruction
    {
        [DataMember]
        public UpdateActions Action { get; set; }

        [DataMember]
        public PackageManifest LatestPackage { get; set; }

        [DataMember]
        public Uri Location { get; set; }

        [DataMember]
        public string RequestKey { get; set; }
    }

    public delegate void UpdateProgressEventHandler(object sender, UpdateProgressEventArgs e);

    /// <summary>The outcome of a check: its instruction, or the error that ended it.</summary>
    public class UpdateProgressEventArgs : EventArgs
    {
        public UpdateProgressEventArgs(UpdateInstruction instruction)
        {
            Instruction = instruction;
        }

        public UpdateProgressEventArgs(Exception error)
        {
            Error = error;
        }

        public UpdateInstruction Instruction { get; private set; }

        public Exception Error { get; private set; }
    }

    [Serializable]
    public class ApplicationUpdaterException : Exception
    {
        public ApplicationUpdaterException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ApplicationUpdaterException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
