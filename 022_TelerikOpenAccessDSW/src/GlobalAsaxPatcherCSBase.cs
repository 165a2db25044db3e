/*
 * Configures the base patcher with C# patterns for the Global class and its Application_Start
 * method, and finds where a method body ends by counting braces.
 */
namespace Telerik.OpenAccess.DSW
{
    using System;
    using System.Linq;
    using System.Collections.Generic;

    public class  GlobalAsaxPatcherCSBase : GlobalAsaxPatcherBase
    {
        public GlobalAsaxPatcherCSBase()
            : base()
        {
            this.GlobalAsaxDefinitionPattern = @"^\s+public\sclass\sGlobal\s*:";
            this.PartialGlobalAsaxDefinitionPattern = @"^\s+public\spartial\sclass\sGlobal\s*:";
            // The signature pattern ends with the opening brace followed by CR LF, so a match ends
            // two characters past the brace, and text with bare LF line endings does not match.
            this.ApplicationStartPattern = @"\s+\w*\svoid\sApplication_Start\([^\)]*\)\s+\{\r\n";
            this.ApplicationStartNotFoundErrorMessage = @"'Global' has no method 'Application_Start'!";
        }

        protected override string GetLanguageSpecificMethodBody(int startIndex, string content)
        {
            if (startIndex < 0)
            {
                throw new ArgumentException("The startIndex parameter should not have a negative value", "startIndex");
            }

            if (String.IsNullOrEmpty(content))
            {
                throw new ArgumentException("The content parameter has a null or empty value", "content");
            }

            var expectedBracesStack = new Stack<Tuple<int, char>>();
            // The stack starts with the method's own opening brace at startIndex - 2; each '{'
            // pushes and each '}' pops. The body ends at the '}' that empties the stack. For a
            // body "x(); if (a) { y(); } }", the inner pair pushes and pops, and the last brace
            // empties the stack.
            expectedBracesStack.Push(new Tuple<int, char>(startIndex - 2, '{'));

            int bodyEnd = 0;
            char currentChar;
            for (int i = startIndex + 1; i < content.Length; i++)
            {
                currentChar = content[i];
                if (currentChar == '{')
                {
                    expectedBracesStack.Push(new Tuple<int, char>(i, currentChar));
                }
                else if (currentChar == '}')
                {
                    expectedBracesStack.Pop();
                }

                if (!expectedBracesStack.Any())
                {
                    bodyEnd = i;
                    break;
                }
            }

            // The returned text stops just before the closing brace. If the braces never balance,
            // bodyEnd stays 0 and Substring receives a negative length and throws.
            return content.Substring(startIndex, bodyEnd - startIndex);
        }
    }
}
