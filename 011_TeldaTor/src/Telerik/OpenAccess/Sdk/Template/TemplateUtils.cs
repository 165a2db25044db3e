/*
 * Merges a template with a data dictionary and returns or writes UTF-8 text. Before merging, each
 * string value has its $name and $(name) tokens replaced through a mapping read from
 * types.properties. That mapping is cached in a static field on first use and reused for every
 * later templateDir until Reset clears it. The template file is the first .vm file found under the
 * directory.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using TeldaTor;

namespace Telerik.OpenAccess.Sdk.Template
{
	public class TemplateUtils
	{
		/// <summary>
		/// Shared static cache; null means not yet loaded.
		/// </summary>
		private static IDictionary extraMapping;

        private TemplateUtils()
        {
        }

		/// <summary>
		/// Lets the next getExtraMapping reload the mapping, for example from another template
		/// directory.
		/// </summary>
		public static void  Reset()
		{
			extraMapping = null;
		}

		public static IDictionary getExtraMapping(string templateDir)
		{
			if (extraMapping == null)
            {
				// The empty map is cached before the checks, so after a null directory or a
				// missing file, later calls return it empty until Reset.
				extraMapping = new Hashtable();
				if (templateDir == null)
				{
					Console.Out.WriteLine("Error: no template dir specified");
					return extraMapping;
				}

				// Cuts the path just after the first "cs" or "vb". For example, "gen/cs/x" reads
				// "gen/cs/templates/types.properties". If neither occurs, k is -1 and only the
				// first character is kept.
				int k = templateDir.IndexOf("cs");
				if (k == - 1)
					k = templateDir.IndexOf("vb");
                var inputStream = default(FileStream);
                try
                {
                    inputStream = new FileStream(templateDir.Substring(0, k + 2) + "/templates/types.properties", FileMode.Open, FileAccess.Read);
                    // The map returned by LoadProperties becomes the cache.
                    extraMapping = ConversionHelper.LoadProperties(inputStream, extraMapping);
                }
                catch (IOException)
                {
                    // A missing file or folder is an IOException: the message is printed and the
                    // empty map stays cached.
                    Console.Out.WriteLine("Error: extra mapping not found " + templateDir.Substring(0, k + 2) + "/templates/types.properties");
                }
                finally
                {
                    if (inputStream != null)
                    {
                        inputStream.Close();
                    }
                }
			}

			return extraMapping;
		}

        public static string templateMerge(string templateDir, string templateDescr, IDictionary data)
		{
			MemoryStream outputStream = new MemoryStream();
			string templateFile = getTemplateFile(templateDir, templateDescr);

            TemplateUtils.templateMerge(templateFile, templateDir, data, outputStream);
			
            // ToArray still works although templateMerge closed the stream.
            var outputResult = Encoding.UTF8.GetString(outputStream.ToArray());
            return outputResult;
		}

        public static string templateMergeUsingFile(string templateFile, string templateDir, IDictionary data)
        {
            string outputResult;
            MemoryStream outputStream = new MemoryStream();

            TemplateUtils.templateMerge(templateFile, templateDir, data, outputStream);
            outputResult = Encoding.UTF8.GetString(outputStream.ToArray());
            return outputResult;
        }

		public static void  templateMerge(string templateFile, string templateDir, IDictionary data, System.IO.Stream outputStream)
		{
			// This writes into the caller's own dictionary, and the entry is copied into the
			// converted data as well.
			data["null"] = null;

			Template template = new Template(templateFile);
			IDictionary extraMapping = getExtraMapping(templateDir);
			IDictionary convertedData = new Hashtable(data.Count);
			System.Collections.IDictionaryEnumerator iter = data.GetEnumerator();
			while (iter.MoveNext())
			{
				// Values that are not strings, or strings without '$', pass through unchanged.
				convertedData[iter.Key] = replace(iter.Value, extraMapping);
			}

            // UTF-8 as the callers read it back, without a byte order mark (it would land inside the merged class).
            var writer = new StreamWriter(outputStream, new UTF8Encoding(false));

            try
            {
                template.merge(convertedData, writer);
			    writer.Flush();
            }
            finally
            {
                // Closing the writer also closes outputStream.
                try
                {
                    writer.Close();
                }
                catch (IOException)
                { /* expected, cannot close it */ }
            }
        }
        		
		/// <summary>
		/// Delimiters come back as tokens, so they are copied as they are. With a mapping from int
		/// to Int32, "$(int) x" becomes "Int32 x". Since '_' is a delimiter, "$a_b" looks up only
		/// "a".
		/// </summary>
		private static object replace(object code, IDictionary extraMappingParam)
		{
			string _code = code as string;
			if (string.IsNullOrEmpty(_code) || _code.IndexOf('$') == -1)
				return code;

			global::SupportClass.Tokenizer tknz = new global::SupportClass.Tokenizer(_code, "#$(){} \t\n\r\f;.,&|![]<>_", true);
			
            System.Text.StringBuilder sb = new System.Text.StringBuilder(_code.Length * 2);
			while (tknz.HasMoreTokens())
			{
				string token = tknz.NextToken();
				if (token.Equals("$"))
				{
					if (!tknz.HasMoreTokens())
                    {
						// A '$' at the very end of the string has no name to look up.
						throw new ArgumentOutOfRangeException("code", code, "Unexpected single $ found.");
                    }

                    token = tknz.NextToken();
					
					string nextToken;
					if (token.Equals("("))
					{
						if (!tknz.HasMoreTokens())
                        {
							throw new ArgumentOutOfRangeException("code", code, "Empty symbolic template token found.");
                        }

                        token = tknz.NextToken();

                        if (!tknz.HasMoreTokens())
                        {
							throw new ArgumentOutOfRangeException("code", code, "Unterminated symbolic template token found, ) missing.");
                        }

                        nextToken = tknz.NextToken();
						if (!nextToken.Equals(")"))
                        {
                            throw new ArgumentOutOfRangeException("code", code, "Unterminated template symbolic token found, ) missing.");
                        }
					}
					// A key mapped to null counts as unmapped.
					string mapToken = extraMappingParam.Contains(token) ? (string)extraMappingParam[token] : null;
					if (mapToken == null)
                    {
                        throw new ArgumentOutOfRangeException("code", token, "Unmapped symbolic template token found.");
                    }

					sb.Append(mapToken);
				}
				else
				{
					sb.Append(token);
				}
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Only the path of the first .vm file found anywhere under templateDir is returned;
		/// templateDescr is used only in the error message.
		/// </summary>
		private static string getTemplateFile(string templateDir, string templateDescr)
		{
            var templateDirInfo = new DirectoryInfo(templateDir);
            var vmTemplates = templateDirInfo.GetFiles("*.vm", SearchOption.AllDirectories);
            // In the order Windows lists them: the folder's own files first, each folder's by name
            // (other file systems list them in no order, and a class folder also holds the
            // partial class templates).
            Array.Sort(vmTemplates, (a, b) => string.CompareOrdinal(a.DirectoryName, b.DirectoryName) != 0
                ? string.CompareOrdinal(a.DirectoryName, b.DirectoryName) : string.CompareOrdinal(a.Name, b.Name));

            if (vmTemplates == null || vmTemplates.Length == 0)
			{
				throw new IOException("No '.vm' files found in '" + templateDirInfo.FullName + "' for " + templateDescr + ".");
			}

			return vmTemplates[0].FullName;
		}
	}
}
