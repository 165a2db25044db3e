/*
 * Provides the regex-driven steps that Global.asax code patchers share. Derived classes set the
 * class, partial class and Application_Start patterns plus an error message, and supply a
 * language-specific way to cut out a method body. GetApplicationStartMethodBody finds the first
 * Application_Start signature and treats the text right after it as the body start. It hands that
 * index to the derived body extractor and also returns it, so callers can insert code there.
 */
namespace Telerik.OpenAccess.DSW
{
    using System;
    using System.Text.RegularExpressions;

    public abstract class GlobalAsaxPatcherBase 
    {
        /// <summary>
        /// Receives the index just past the Application_Start signature match and returns the body
        /// text that starts there.
        /// </summary>
        protected abstract string GetLanguageSpecificMethodBody(int startIndex, string content);

        protected string GlobalAsaxDefinitionPattern
        {
            get;
            set;
        }

        protected string PartialGlobalAsaxDefinitionPattern
        {
            get;
            set;
        }

        protected string ApplicationStartPattern
        {
            get;
            set;
        }

        protected string ApplicationStartNotFoundErrorMessage
        {
            get;
            set;
        }

        public GlobalAsaxPatcherBase()
        {
        }

        /// <summary>
        /// Chooses the partial or non-partial pattern and throws InvalidOperationException when the
        /// chosen one is unset. Multiline lets ^ match at the start of every line, so a class
        /// declaration anywhere in the file can match; IgnoreCase lets keyword casing vary.
        /// </summary>
        protected virtual Regex GetGlobalAsaxDefinitionRegex(bool isClassPartial)
        {
            var pattern = String.Empty;
            if (isClassPartial)
            {
                if (String.IsNullOrEmpty(this.PartialGlobalAsaxDefinitionPattern))
                {
                    throw new InvalidOperationException("The operation cannot complete - the PartialGlobalAsaxDefinitionPattern property is null or empty");
                }

                pattern = this.PartialGlobalAsaxDefinitionPattern;
            }
            else
            {
                if (String.IsNullOrEmpty(this.GlobalAsaxDefinitionPattern))
                {
                    throw new InvalidOperationException("The operation cannot complete - the GlobalAsaxDefinitionPattern property is null or empty");
                }

                pattern = this.GlobalAsaxDefinitionPattern;
            }

            var regex = new Regex(
                        pattern,
                        RegexOptions.IgnoreCase | RegexOptions.Multiline);

            return regex;
        }

        /// <summary>
        /// Throws ApplicationException with the configured message when no signature matches; when
        /// several match, only the first is used.
        /// </summary>
        protected virtual string GetApplicationStartMethodBody(string classCodeContent, out int bodyStartIndex)
        {
            if (String.IsNullOrEmpty(classCodeContent))
            {
                throw new ArgumentNullException("codeContent");
            }

            var applicationStartSignatureRegex = this.GetApplicationStartRegex();
            var signatureMatches = applicationStartSignatureRegex.Matches(classCodeContent);

            if (signatureMatches.Count == 0)
            {
                throw new ApplicationException(this.ApplicationStartNotFoundErrorMessage);
            }

            // The body starts right after the whole signature match. With the C# pattern that is
            // just past the opening brace and its CR LF.
            int bodyStart = signatureMatches[0].Index + signatureMatches[0].Length;

            var applicationStartMethodBody = GetLanguageSpecificMethodBody(bodyStart, classCodeContent);

            bodyStartIndex = bodyStart;

            return applicationStartMethodBody;
        }

        protected virtual Regex GetApplicationStartRegex()
        {
            if (String.IsNullOrEmpty(this.ApplicationStartPattern))
            {
                throw new InvalidOperationException("The operation cannot complete - the ApplicationStartPattern property is null or empty");
            }

            var applicationStartSignatureRegex = new Regex(
                            this.ApplicationStartPattern,
                            RegexOptions.IgnoreCase);

            return applicationStartSignatureRegex;
        }
    }
}
