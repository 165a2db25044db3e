/*
 * Message node carrying an exception description and at most one nested inner message, so messages
 * form a singly linked chain.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telerik.OpenAccess.ExceptionHandling
{
    public class ErrorMessage
    {
        public ErrorMessage()
        {
        }

        public string ExceptionDescription { get; set; }

        public ErrorMessage InnerErrorMessage { get; set; }

        /// <summary>
        /// Presents the single inner message as a sequence: empty when InnerErrorMessage is null,
        /// otherwise a new one-element list built on each read.
        /// </summary>
        public IEnumerable<ErrorMessage> InnerErrorMessages
        {
            get
            {
                if (this.InnerErrorMessage == null)
                {
                    return Enumerable.Empty<ErrorMessage>();
                }

                return new List<ErrorMessage>
                {
                    this.InnerErrorMessage
                };
            }
        }
    }
}
