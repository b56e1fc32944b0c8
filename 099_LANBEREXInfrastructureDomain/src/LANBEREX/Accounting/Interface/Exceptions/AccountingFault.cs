using System;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Exceptions;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Accounting.Interface.Exceptions
{
	/// <summary>
	/// For Accounting errors when a service function call cannot be completed
	/// </summary>
	[DataContract]
	public class AccountingFault : ServiceFault
	{
		/// <summary>
		/// Captures an error.
		/// </summary>
		[DataMember]
		private int errorCode = 0;

		/// <summary>
		/// Constructs a new instance of <see cref="AccountingFault"/>.
		/// </summary>
		public AccountingFault() : base() {}

		/// <summary>
		/// Constructs a new instance of <see cref="AccountingFault"/>.
		/// </summary>
		/// <param name="debugMessage">A detailed debug message, e.g. a stack trace</param>
		public AccountingFault(string debugMessage) : base(debugMessage) { }

		/// <summary>
		/// The message comes from the code's description, and the numeric code is kept in the
		/// serialized field so clients can branch on it.
		/// </summary>
		public AccountingFault(AccountingErrorCode code) : base(GetErrorMessage(code)) {
			this.errorCode = (int)code;
		}

		/// <summary>
		/// additionalInfo fills the {0}, {1}… placeholders in the code's description text.
		/// </summary>
		public AccountingFault(AccountingErrorCode code, params object[] additionalInfo) : base(GetErrorMessage(code, additionalInfo)) {
			this.errorCode = (int)code;
		}

		/// <summary>
		/// The details of the error.
		/// </summary>
		public AccountingErrorCode ErrorCode
		{
			get
			{
				try
				{
					return (AccountingErrorCode)this.errorCode;
				}
				catch
				{
					return AccountingErrorCode.None;
				}
			}
		}

		/// <summary>
		/// Returns the error message.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return base.Message;
		}

		/// <summary>
		/// Builds readable text for a code and never throws.
		/// </summary>
		private static string GetErrorMessage(AccountingErrorCode error, params object[] extraInfo)
		{
			string res;
			
			try
			{
				// The description is used as a composite format string. It throws FormatException
				// when a placeholder index has no matching argument.
				res = string.Format(EnumUtils.GetDescription(error), extraInfo);
			}
			catch
			{
				// If formatting fails, the display name is shown with the arguments in braces.
				// Non-string arguments become null through "as string", so they show as empty
				// entries.
				res = EnumUtils.GetDisplayName(error) + " {" +
				       string.Join(", ", extraInfo.Select(o => o as string).ToArray()) + "}";
			}
			// If both description and display name are empty, the enum member name is used.
			if (string.IsNullOrEmpty(res)) res = error.ToString();

			return res;
		}
	}

    [Serializable]
    public class TransactionExportException : AccountingFault
    {
        public TransactionError[] Errors { get; private set; }
        /// <summary>
        /// Each failed transaction is kept with its own exception, so one export fault can report
        /// every row that failed.
        /// </summary>
        public TransactionExportException(TransactionError[] errors) : base(AccountingErrorCode.TransactionExportError)
        {
            Errors = errors;
        }

        public struct TransactionError
        {
            public Transaction Transaction;
            public Exception Exception;

            public TransactionError(Transaction transaction, Exception error)
            {
                Transaction = transaction;
                Exception = error;
            }
        }

    }
}
