/*
 * Carries a Velrafen precedent workflow request, made of a list of template names and a target
 * folder name, and converts it to and from a single string.
 * ActivityRequestDataVelraFensPrecedentFactory joins the templates with ':' and then appends '~'
 * and the folder. Deserialize splits on the first '~', then splits the part before it on ':'.
 * VelraFensPrecedentActivityRequestInfo attaches this factory as its DataFactory and names the UI
 * invoker class for the request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CMS.Business.Workflow.Activities;
using CMS.Business.User;
using CMS.VelraFens.Shared;

namespace CMS.Business.Workflow.Requests
{
    [Serializable()]
    public class VelraFensPrecedentActivityRequestData
    {
        /// <summary>
        /// Assigned by reference, so the list passed to the constructor or setter is the one
        /// stored.
        /// </summary>
        private List<string> template;
        private CMS.Business.Doc.Folder.IFolderInfo folderInfo;
        private string folderName = String.Empty;
        public List<string> Templates
        {
            get { return template; }
            set
            {
                template = value;
            }
        }
        public CMS.Business.Doc.Folder.IFolderInfo FolderInfo
        {
            get { return folderInfo; }
            set
            {
                folderInfo = value;
            }
        }
        public string FolderName
        {
            get { return folderName; }
            set
            {
                folderName = value;
            }
        }

        public VelraFensPrecedentActivityRequestData()
        {
        }

        public VelraFensPrecedentActivityRequestData(List<string> template, string folder)
        {
            this.template = template;
            this.folderName = folder;
        }
    }

    [Serializable()]
    public class ActivityRequestDataVelraFensPrecedentFactory : IActivityRequestDataFactory
    {
        private const char templateSeperator = ':';
        private const char hintseparator = '~';
        /// <summary>
        /// Single shared instance; the private constructor keeps callers on Instance.
        /// </summary>
        private static ActivityRequestDataVelraFensPrecedentFactory instance = new ActivityRequestDataVelraFensPrecedentFactory();
        private const string dataformat = "{0}{1}{2}";

        public static ActivityRequestDataVelraFensPrecedentFactory Instance
        {
            get
            {
                return instance;
            }
        }
        private ActivityRequestDataVelraFensPrecedentFactory()
        { 
        }
        
        /// <summary>
        /// Inverse of Serialize. Text before the first '~' is split on ':' into Templates, and
        /// everything after it becomes FolderName. Example: "A:B~Docs" gives Templates [A, B] and
        /// FolderName "Docs", while "~Docs" gives Templates [""]. Input without '~' makes IndexOf
        /// return -1, and Substring then throws ArgumentOutOfRangeException.
        /// </summary>
        public object Deserialize(string data)
        {
            VelraFensPrecedentActivityRequestData velraFensPrecedentActivityRequestData = new VelraFensPrecedentActivityRequestData();
            string templates = data.Substring(0, data.IndexOf(hintseparator));
            velraFensPrecedentActivityRequestData.Templates = new List<string>(templates.Split(templateSeperator));
            velraFensPrecedentActivityRequestData.FolderName = data.Substring(data.IndexOf(hintseparator) + 1, data.Length - (data.IndexOf(hintseparator) + 1));

            return velraFensPrecedentActivityRequestData;
        }

        /// <summary>
        /// Returns an empty string for anything that is not this data type. Templates must not be
        /// null. Template names must contain neither ':' nor '~', or the string will not split back
        /// into the same list. The folder name may contain '~', since reading uses only the first
        /// one.
        /// </summary>
        public string Serialize(object data)
        {
            VelraFensPrecedentActivityRequestData velraFensPrecendentActivityRequestData = data as VelraFensPrecedentActivityRequestData;
            if (velraFensPrecendentActivityRequestData == null)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            foreach (string templateTag in velraFensPrecendentActivityRequestData.Templates)
            {
                if (sb.Length > 0)
                {
                    sb.Append(templateSeperator);
                }
                sb.Append(templateTag);
            }

            string result = string.Format(dataformat, sb.ToString(), hintseparator, velraFensPrecendentActivityRequestData.FolderName);

            return result;
        }
    }

    [Serializable()]
    public class VelraFensPrecedentActivityRequestInfo : AActivityRequestInfo
    {
        public VelraFensPrecedentActivityRequestInfo()
            : base()
        {
            // Both constructors set the same factory and invoker class name, so requests built
            // either way serialize their Data the same way.
            DataFactory = ActivityRequestDataVelraFensPrecedentFactory.Instance;
            this.activityRequestInvokerClassname = "CMS.Ui.VelraFens.VelraFensPrecedentActivityRequestInvoker, VelraFensUiLibrary";
        }

        public VelraFensPrecedentActivityRequestInfo(int requestId, string name, Guid instanceId, CMS.Business.DataDriven.IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, List<string> velraFensTemplates, CMS.Ui.Workflow.Activities.DocumentStatusAttribute status, bool mandatory, string folder, bool checkedOut, bool open)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataVelraFensPrecedentFactory.Instance)
        {
            this.activityRequestInvokerClassname = "CMS.Ui.VelraFens.VelraFensPrecedentActivityRequestInvoker, VelraFensUiLibrary";
            this.Data = new VelraFensPrecedentActivityRequestData(velraFensTemplates, folder);
        }

        /// <summary>
        /// Fixed identifier for this request type.
        /// </summary>
        public override string ModelId
        {
            get
            {
                return "oe.velrafensprecedentrequest";
            }
        }

    }
}
