using System;

namespace LANBEREX.Infrastructure.Interface
{
    /// <summary>
    /// Provides a base class for extension event args.
    /// </summary>
    public class ExtensionEventArgs : System.EventArgs
    {
        private bool throwException;

        /// <summary>
        /// Gets or sets a value indicating whether to throw an exception.
        /// </summary>
        /// <value>True to throw an exception, otherwise false.</value>
        public bool ThrowException
        {
            get
            {
                return this.throwException;
            }

            set
            {
                // Latching OR: once any handler sets true, later handlers cannot reset it to
                // false.
                this.throwException = this.throwException || value;
            }
        }
    }
}
