using System;

namespace BRAVEDOR.FenlaRex.SkillPro.Printing
{
    /// <summary>
    ///     Exception thrown when a give page overflows.
    /// </summary>
    public class PageOverflowException : Exception
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="PageOverflowException"/> class.
        /// </summary>
        public PageOverflowException()
        {
        }


        /// <summary>
        ///     Initializes a new instance of the <see cref="PageOverflowException"/> class with a specified message
        ///     that describes the exception.
        /// </summary>
        /// <param name="message">
        ///     A message that describes the exception.
        /// </param>
        public PageOverflowException(string message)
            : base(message)
        {
        }


        /// <summary>
        ///     Initializes a new instance of the <see cref="PageOverflowException"/> class specifying a
        ///     message describing the exception and a reference its inner exception.
        /// </summary>
        /// <param name="message">
        ///     A message that describes the exception.
        /// </param>
        /// <param name="innerException">
        ///     The inner exception that triggered this exception.
        /// </param>
        public PageOverflowException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion Constructors
    }
}
