/*
 * Holds data passed to and from the bridge services: a mail's fields as a data contract, a pairing
 * of a mail item's entry id with that data, and filing recommendations with their folders.
 * MailData and Recommendation are serialized by BridgeUtil, and a recommendation is sent back
 * through AcceptRecommendation. The Outlook constants give the pipe name and base URI that the
 * proxy joins into an address, plus a pattern for email references.
 */
namespace CMS.Ui.Office.AddIns
{
  using System;
  using System.Collections.Generic;
  using System.Runtime.Serialization;

  /// <summary>
  /// Only the private fields marked DataMember are serialized, under their field names, so renaming
  /// a field changes the XML contract.
  /// </summary>
  [DataContract]
  public class MailData
  {
    /// <summary>
    /// DataContractSerializer does not run field initializers when reading, so an element missing
    /// from the XML leaves its field null or default rather than the empty values set here.
    /// </summary>
    [DataMember]
    private string filename = string.Empty;

    [DataMember]
    private string fromEmail = string.Empty;

    [DataMember]
    private string fromName = string.Empty;

    [DataMember]
    private string toEmail = string.Empty;

    [DataMember]
    private string toName = string.Empty;

    [DataMember]
    private string cc = string.Empty;

    [DataMember]
    private string bcc = string.Empty;

    [DataMember]
    private string subject = string.Empty;

    [DataMember]
    private string body = string.Empty;

    [DataMember]
    private string message = string.Empty;

    [DataMember]
    private List<string> attachments = new List<string>();

    [DataMember]
    private DateTime sent = DateTime.MinValue;

    [DataMember]
    private string userInformation = string.Empty;

    [DataMember]
    private Guid conversationId = Guid.Empty;

    /// <summary>
    /// Setting null keeps the current value, so strings set through the properties stay non-null;
    /// the string setters below follow the same rule.
    /// </summary>
    public string Filename
    {
      get
      {
        return filename;
      }

      set
      {
        filename = value ?? filename;
      }
    }

    public string FromEmail
    {
      get
      {
        return fromEmail;
      }

      set
      {
        fromEmail = value ?? fromEmail;
      }
    }

    public string FromName
    {
      get
      {
        return fromName;
      }

      set
      {
        fromName = value ?? fromName;
      }
    }

    public string ToEmail
    {
      get
      {
        return toEmail;
      }

      set
      {
        toEmail = value ?? toEmail;
      }
    }

    public string ToName
    {
      get
      {
        return toName;
      }

      set
      {
        toName = value ?? toName;
      }
    }

    public string CC
    {
      get
      {
        return cc;
      }

      set
      {
        cc = value ?? cc;
      }
    }

    public string BCC
    {
      get
      {
        return bcc;
      }

      set
      {
        bcc = value ?? bcc;
      }
    }

    public string Subject
    {
      get
      {
        return subject;
      }

      set
      {
        subject = value ?? subject;
      }
    }

    public string Body
    {
      get
      {
        return body;
      }

      set
      {
        body = value ?? body;
      }
    }

    public string Message
    {
      get
      {
        return message;
      }

      set
      {
        message = value ?? message;
      }
    }

    /// <summary>
    /// Unlike the string setters, this one accepts null.
    /// </summary>
    public List<string> Attachments
    {
      get
      {
        return attachments;
      }

      set
      {
        attachments = value;
      }
    }

    /// <summary>
    /// DateTime.MinValue here, and Guid.Empty for ConversationId, are the values when nothing was
    /// set.
    /// </summary>
    public DateTime Sent
    {
      get
      {
        return sent;
      }

      set
      {
        sent = value;
      }
    }

    public string UserInformation
    {
      get
      {
        return userInformation;
      }

      set
      {
        userInformation = value ?? userInformation;
      }
    }

    public Guid ConversationId
    {
      get
      {
        return conversationId;
      }

      set
      {
        conversationId = value;
      }
    }
  }

  /// <summary>
  /// Not a data contract; it only pairs a mail item's entry id with its MailData, and both are null
  /// after the parameterless constructor.
  /// </summary>
  public class FileMailItem
  {
    private MailData mailData;

    public string MailItemEntryId { get; private set; }

    public MailData MailData
    {
      get
      {
        return mailData;
      }
    }

    public FileMailItem()
    {
    }

    /// <summary>
    /// Converts the mail item with MailItemUtil.ToMailData and chains to the two-argument
    /// constructor.
    /// </summary>
    public FileMailItem(Microsoft.Office.Interop.Outlook.MailItem mailItem)
      : this(mailItem, MailItemUtil.ToMailData(mailItem))
    {
    }

    public FileMailItem(Microsoft.Office.Interop.Outlook.MailItem mailItem, MailData mailData)
    {
      this.mailData = mailData;
      // Only the entry id is kept, not the mail item; a null mailItem throws here.
      this.MailItemEntryId = mailItem.EntryID;
    }
  }

  /// <summary>
  /// Serialized through its properties, which all carry DataMember. The backing fields have no
  /// attribute, so the property names form the XML contract.
  /// </summary>
  [DataContract]
  public class Recommendation
  {
    /// <summary>
    /// Defaults are Id -1, Strength Uncertain, empty lists and dictionary, and CheckIfExists true.
    /// Deserialization skips these initializers, so a missing element leaves 0, the enum's zero
    /// value, null or false.
    /// </summary>
    private int id = -1;
    private RecommendationStrength strength = RecommendationStrength.Uncertain;
    private Folder folder = null;
    private List<Folder> folders = new List<Folder>();
    private Dictionary<string, string> information = new Dictionary<string, string>();
    private List<int> attentionOf = new List<int>();
    private bool checkIfExists = true;

    [DataMember]
    public int Id
    {
      get
      {
        return id;
      }

      set
      {
        id = value;
      }
    }

    [DataMember]
    public RecommendationStrength Strength
    {
      get
      {
        return strength;
      }

      set
      {
        strength = value;
      }
    }

    /// <summary>
    /// Folder has no DataContract attribute, so it is written through its public properties inside
    /// this contract.
    /// </summary>
    [DataMember]
    public Folder Folder
    {
      get
      {
        return folder;
      }

      set
      {
        folder = value;
      }
    }

    [DataMember]
    public List<Folder> Folders
    {
      get
      {
        return folders;
      }

      set
      {
        folders = value;
      }
    }

    [DataMember]
    public List<int> AttentionOf
    {
      get
      {
        return attentionOf;
      }

      set
      {
        attentionOf = value;
      }
    }

    [DataMember]
    public Dictionary<string, string> Information
    {
      get
      {
        return information;
      }

      set
      {
        information = value;
      }
    }

    [DataMember]
    public bool CheckIfExists
    {
      get
      {
        return checkIfExists;
      }

      set
      {
        checkIfExists = value;
      }
    }
  }

  public class OutlookBridgeConstants
  {
    // The user's variables, else (under Mono, which keeps no user-level variables) the process's own.
    public static readonly string PIPEENV = "OEOutlookPipe";
    public static readonly string URIENV = "OEOutlookUri";

    /// <summary>
    /// Matches text such as #emailref:12:34#, capturing 12 and 34 as groups 1 and 2; each group
    /// needs at least one digit.
    /// </summary>
    public static readonly string EMAIL_ID_EXPRESSION = "#emailref:([0-9]+):([0-9]+)#";

    public static string PIPENAME
    {
      get
      {
        return Environment.GetEnvironmentVariable(PIPEENV, EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable(PIPEENV);
      }
    }

    public static string URI
    {
      get
      {
        return Environment.GetEnvironmentVariable(URIENV, EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable(URIENV);
      }
    }
  }
}
