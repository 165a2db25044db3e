/*
 * Extension helpers that turn enum values and sequences of CodeDomainMethodParameter into text for
 * generated code and SQL. The methods share no state and can be called in any order. The parameter
 * helpers each build a comma-separated list: variable names, prefixed SQL names without cursor
 * parameters, or one question-mark placeholder per parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Extension methods to <see cref="IEnumerable{T}"/>
    /// </summary>
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// Enumerates the <paramref name="source"/> and performs the given <paramref name="action"/> for each element.
        /// </summary>
        /// <typeparam name="TItem">
        /// The items in the source.
        /// </typeparam>
        /// <param name="source">
        /// The items to iterate over.
        /// </param>
        /// <param name="action">
        /// The action to perform.
        /// </param>
        public static void ForEach<TItem>(this IEnumerable<TItem> source, Action<TItem> action)
        {
            // The source is enumerated once and the action runs on items in order; an exception
            // from the action ends the loop.
            foreach (TItem item in source)
            {
                action(item);
            }
        }

        public static string ToCode(this Enum enumValue, bool useFulliQualifiedName = false)
        {
            Type enumType = enumValue.GetType();
            string code = Enum.GetName(enumType, enumValue);
            // For a value Red of enum Color in namespace N, the result is "N.Color.Red" when fully
            // qualified and "Color.Red" otherwise.
            if (useFulliQualifiedName)
            {
                code = enumType.FullName + "." + code;
            }
            else
            {
                code = enumType.Name + "." + code;
            }
            return code;
        }

        public static string ToSqlParameterVariablesNames(this IEnumerable<CodeDomainMethodParameter> parameters)
        {
            IEnumerable<string> variables = parameters.Select(p => p.VariableName);
            // An empty sequence yields an empty string.
            return string.Join(", ", variables);
        }

        public static string ToSqlParamListString(this IEnumerable<CodeDomainMethodParameter> parameters)
        {
            var builder = new StringBuilder();
            // The flag puts a separator only between emitted names, so a skipped cursor parameter
            // leaves no stray comma: A, cursor C, B gives "@A, @B" if the prefix is "@".
            bool first = true;
            foreach (var param in parameters)
            {
                if (!param.IsCursor)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        builder.Append(", ");
                    }

                    builder.Append(param.ParameterPrefix);
                    builder.Append(param.SqlObjectName);
                }
            }

            return builder.ToString();
        }

        public static string ToQuestionMarkToken(this IEnumerable<CodeDomainMethodParameter> parameters)
        {
            var builder = new StringBuilder();
            // Cursor parameters are counted here, unlike in ToSqlParamListString; three parameters
            // give "?,?,?" and none give an empty string.
            int parametersCount = parameters.Count();
            for (int i = 0; i < parametersCount; i++)
            {
                builder.Append('?');
                if (i < parametersCount - 1)
                {
                    builder.Append(',');
                }
            }

            return builder.ToString();
        }
    }
}
