/*
 * Reads and writes a Settings object in an XML project file through the OpenAccess DOM. parse
 * loads the file through GenUtils.getDocument, finds the options child of the root element, and
 * runs the general, source-generation and mapping parse helpers on a new Settings. Anything absent
 * from the file keeps its default. saveSettings loads the file, or starts a new document with an
 * "openaccess" root when the file is missing or empty. It discards the old options element, lets
 * the three save helpers rebuild it, and overwrites the file. Both schema lists sit directly under
 * options: they are written by the source-generation save step but read by the mapping parse step.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;

using TeldaTor.DataObjects.tools.workbench.classgeneration;
using TeldaTor.DataObjects.tools.workbench.model;

using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.Dom.input;
using Telerik.OpenAccess.Sdk.Dom.output;

namespace TeldaTor.DataObjects.tools.workbench.classgeneration
{
	/// <summary> Utility to read and write the generation settings from the project file.
	/// </summary>
	public class SettingsHelper
	{
		//nodes
		public const String OPTIONS_NODE="options";
		public const String GENERAL_NODE="general";
		public const String SOURCE_GENERATION_NODE="sourcegeneration";
		public const String MAPPING_NODE="mapping";
        public const String IDENTITY_NODE="identity";
		public const String CLASS_NODE="class";
		
		//general attributes
		public const String MAP_VIEWS="mapViews";
		public const String MAP_TABLES="mapTables";

		//source generation attributes
		public const String PARTIAL="partial";
        
        //identity attributes
        public const string EXPLICIT_ID_CLASS="explicitIDClass";
	
		/// <summary>
		/// Each schema list element holds one child element named "schemata" per entry, and each
		/// child carries the entry in its "name" attribute.
		/// </summary>
		public const String ALL_SCHEMATA_NODE="allSchemata";
		public const String USED_SCHEMATA_NODE="usedSchemata";
		public const String SCHEMA_NODE="schemata";
		public const String NAME_ATTRIBUTE="name";

		public const String DEFAULT_SCHEMA="(default)";
        


        /// <summary>
        /// These two attribute names, unlike the others, are private to this class.
        /// </summary>
        const string GENERATE_FKID_FIELD = "generateFKIDField";
        const string GENERATE_VERSION_FIELD = "generateVersionField";

		/// <summary>
		/// optionsRoot may be null because parse passes whatever getChild returned. When the
		/// sourcegeneration element is absent, partial keeps its current value.
		/// </summary>
		private static void  parseSourceGenerationSettings(Element optionsRoot, Settings settings)
		{
			if (optionsRoot != null)
			{				
				Element sourceGenerationNode = optionsRoot.getChild(SOURCE_GENERATION_NODE);
				if (sourceGenerationNode != null)
				{					
					string partialAttribute = sourceGenerationNode.getAttributeValue(PARTIAL);
					// Only the text "true" in any letter case sets partial. For example, "True"
					// gives true, while "yes", "1" or a missing attribute gives false.
					bool partial = (partialAttribute != null && EqualsIgnoreCase(partialAttribute, "TRUE"));
					settings.setPartial(partial);
				}
			}
		}
		
		/// <summary>
		/// Unlike the parse side, this assumes optionsRoot is non-null; saveSettings always passes
		/// a freshly created options element. This step also writes both schema lists.
		/// </summary>
		private static void  saveSourceGenerationSettings(Element optionsRoot, Settings settings)
		{
			Element sourceGenerationNode = optionsRoot.getChild(SOURCE_GENERATION_NODE);
			if (sourceGenerationNode == null)
			{
				sourceGenerationNode = new Element(SOURCE_GENERATION_NODE);
				optionsRoot.addContent(sourceGenerationNode);
			}
			// bool.ToString writes "True" or "False", which the case-insensitive comparison in the
			// parse step reads back correctly.
			sourceGenerationNode.setAttribute(PARTIAL, settings.getPartial().ToString());
			saveSchemataSettings(optionsRoot, ALL_SCHEMATA_NODE, settings.getAllSchemata());
			saveSchemataSettings(optionsRoot, USED_SCHEMATA_NODE, settings.getUsedSchemata());
		}

        private static bool EqualsIgnoreCase(string a, string b)
        {
            // The comparison is ordinal, so the result does not depend on the current culture.
            return (string.Compare(a, b, System.StringComparison.OrdinalIgnoreCase) == 0);
        }
		

		/// <summary>
		/// The variable named sourceGenerationNode holds the general element here. If that element
		/// is missing, both flags keep their current values.
		/// </summary>
		private static void  parseGeneralSettings(Element optionsRoot, Settings settings)
		{
			if (optionsRoot != null)
			{
				Element sourceGenerationNode = optionsRoot.getChild(GENERAL_NODE);
				if (sourceGenerationNode != null)
				{
					string mapTables = sourceGenerationNode.getAttributeValue(MAP_TABLES);
					// A missing or empty mapTables attribute counts as true, whereas mapViews
					// becomes true only for an explicit "true". For example, an empty general
					// element gives mapTables=true and mapViews=false.
					bool mt = (string.IsNullOrEmpty(mapTables) || string.Equals(mapTables, "TRUE", StringComparison.OrdinalIgnoreCase));
					settings.mapTables=mt;
					string mapViews = sourceGenerationNode.getAttributeValue(MAP_VIEWS);
					bool mv = (mapViews!=null && string.Equals(mapViews, "TRUE", StringComparison.OrdinalIgnoreCase));
					settings.mapViews=(mv);
				}
			}
		}
		
		private static void  saveGeneralSettings(Element optionsRoot, Settings settings)
		{
			Element generalNode = optionsRoot.getChild(GENERAL_NODE);
			if (generalNode == null)
			{
				generalNode = new Element(GENERAL_NODE);
				optionsRoot.addContent(generalNode);
			}
			generalNode.setAttribute(MAP_TABLES, settings.mapTables.ToString());
			generalNode.setAttribute(MAP_VIEWS, settings.mapViews.ToString());
		}
		
		/// <summary>
		/// The existing list element is removed first, so the list is always fully rewritten. A
		/// null or empty list leaves no element at all, which parseSchemataList reads back as an
		/// empty array. For example, ["dbo","sales"] becomes one element holding two "schemata"
		/// children with name="dbo" and name="sales".
		/// </summary>
		private static void  saveSchemataSettings(Element root, string nodeName, string[] entries)
		{
			Element schemataNode = root.getChild(nodeName);
			if (schemataNode != null)
			{
				root.removeChild(nodeName);
			}
			if (entries == null || entries.Length == 0)
			{
				return ;
			}
			
			schemataNode = new Element(nodeName);
			root.addContent(schemataNode);
			
			for (int i = 0; i < entries.Length; i++)
			{
                Element schemaNode = new Element(SettingsHelper.SCHEMA_NODE);
                schemaNode.setAttribute(SettingsHelper.NAME_ATTRIBUTE, entries[i]);
                schemataNode.addContent(schemaNode);
			}
		}
		
		/// <summary>
		/// explicitIDClass uses the case-insensitive "true" test, so any other text sets it to
		/// false. The procedure and class attributes go through bool.TryParse instead, so an
		/// unparsable value leaves the current setting untouched rather than forcing false.
		/// </summary>
		private static void  parseMappingSettings(Element optionsRoot, Settings settings)
		{
			if (optionsRoot != null)
			{
				Element mappingNode = optionsRoot.getChild(MAPPING_NODE);
				if (mappingNode != null)
				{
					//identity
					Element identityNode=mappingNode.getChild(IDENTITY_NODE);
					if (identityNode!=null)
					{
						string explicitId=identityNode.getAttributeValue(EXPLICIT_ID_CLASS);
                        bool eId = (explicitId != null && EqualsIgnoreCase(explicitId, "TRUE"));
						settings.explicitIDClass = eId;
					}
					
					//procedures
					Element procedureNode=mappingNode.getChild("procedure");
					if (procedureNode!=null)
					{
						string insert=procedureNode.getAttributeValue(TeldaTor.metadata.MDStatics.DOM_INSERT);
						if(insert!=null && bool.TryParse(insert, out bool bi))
						{							
							settings.createInsertSP =bi;
						}
						string update=procedureNode.getAttributeValue(TeldaTor.metadata.MDStatics.DOM_UPDATE);
                        if (update != null && bool.TryParse(update, out bool bu))
						{
							settings.createUpdateSP=bu;
						}						
						string delete=procedureNode.getAttributeValue(TeldaTor.metadata.MDStatics.DOM_DELETE);
                        if (delete != null && bool.TryParse(delete, out bool bd))
						{
							settings.createDeleteSP = bd;
						}
					}
                    
                    Element classNode = mappingNode.getChild(CLASS_NODE);
                    if (classNode != null)
                    {
                        string genfk = classNode.getAttributeValue(GENERATE_FKID_FIELD);
                        if(genfk != null && bool.TryParse(genfk, out bool bdd ))
                        {
                            settings.generateFKIDField = bdd;
                        }

                        string genver = classNode.getAttributeValue(GENERATE_VERSION_FIELD);
                        if(genver != null && bool.TryParse(genver, out bool bver))
                        {
                            settings.generateVersionField = bver;
                        }
                    }
				}
				
				// The schema lists are read even when the mapping element is missing, because they
				// sit directly under options. They stay as default empty arrays only when the
				// options element itself is absent.
				settings.setAllSchemata(parseSchemataList(optionsRoot, ALL_SCHEMATA_NODE));
				settings.setUsedSchemata(parseSchemataList(optionsRoot, USED_SCHEMATA_NODE));
			}
		}
		
		/// <summary>
		/// Every child of the list element is read in document order and cast to Element, whatever
		/// its name. A missing list element gives an empty array rather than null.
		/// </summary>
		private static string[] parseSchemataList(Element root, string nodeName)
		{
			string[] result;
			Element schemataNode = root.getChild(nodeName);
			if (schemataNode != null)
			{
				IList schemata = schemataNode.getChildren();
				result = new string[schemata.Count];
				for (int i = 0; i < schemata.Count; i++)
				{
					result[i] = ((Element) schemata[i]).getAttributeValue(NAME_ATTRIBUTE);
				}
			}
			else
			{
				result = new string[0];
			}
			return result;
		}
		
		/// <summary>
		/// Creates the mapping element and its identity, class and procedure children when they are
		/// missing, then overwrites their attributes. One variable is reused for each child in
		/// turn.
		/// </summary>
		private static void  saveMappingSettings(Element optionsRoot, Settings settings)
		{
			Element mappingNode = optionsRoot.getChild(MAPPING_NODE);
			Element someRootNode = null;

			if (mappingNode == null)
			{
				mappingNode = new Element(MAPPING_NODE);
				optionsRoot.addContent(mappingNode);
			}

            someRootNode = mappingNode.getChild(IDENTITY_NODE);
            if (someRootNode == null)
            {
                someRootNode = new Element(IDENTITY_NODE);
                mappingNode.addContent(someRootNode);
            }
            someRootNode.setAttribute(EXPLICIT_ID_CLASS, settings.explicitIDClass.ToString());

            someRootNode=mappingNode.getChild(CLASS_NODE);
            if (someRootNode == null)
            {
                someRootNode = new Element(CLASS_NODE);
                mappingNode.addContent(someRootNode);
            }
            someRootNode.setAttribute(GENERATE_FKID_FIELD, settings.generateFKIDField.ToString());
            someRootNode.setAttribute(GENERATE_VERSION_FIELD, settings.generateVersionField.ToString());

            someRootNode = mappingNode.getChild("procedure");
			if (someRootNode == null)
			{
                someRootNode = new Element("procedure");
                mappingNode.addContent(someRootNode);
			}
            someRootNode.setAttribute(TeldaTor.metadata.MDStatics.DOM_INSERT, settings.createInsertSP.ToString());
            someRootNode.setAttribute(TeldaTor.metadata.MDStatics.DOM_UPDATE, settings.createUpdateSP.ToString());
            someRootNode.setAttribute(TeldaTor.metadata.MDStatics.DOM_DELETE, settings.createDeleteSP.ToString());
		}
		
		/// <summary>
		/// Exceptions from reading the file reach the caller. A document without a root element
		/// yields a Settings holding only defaults. The options element may be absent; each parse
		/// helper accepts null.
		/// </summary>
		public static Settings parse(FileInfo file)
		{
			Settings settings = new Settings();
			Document doc = GenUtils.getDocument(file);
			
			if (doc.hasRootElement())
			{
				Element root = doc.getRootElement();
				Element optionsNode = root.getChild(OPTIONS_NODE);
				
				parseGeneralSettings(optionsNode, settings);
				parseSourceGenerationSettings(optionsNode, settings);
				parseMappingSettings(optionsNode, settings);
			}
			
			return settings;
		}
		
        /// <summary>
        /// Only the options element is replaced; any other content under the root is kept. Because
        /// of the call order, the options children come out as general, sourcegeneration, the
        /// non-empty schema lists, then mapping.
        /// </summary>
        public static void saveSettings(FileInfo file, Settings settings)
        {
            Document doc = null;
            if (!file.Exists || file.Length == 0)
            {                
                doc = new Document();                
                Element element = new Element("openaccess");
                doc.setRootElement(element);                
            }
            else
            {
                doc = GenUtils.getDocument(file);
            }

            // If a loaded document has no root element, nothing is written to the file.
            if (doc.hasRootElement())
            {
                Element root = doc.getRootElement();
                root.removeChild(OPTIONS_NODE);
                Element optionsNode = new Element(OPTIONS_NODE);
                root.addContent(optionsNode);

                saveGeneralSettings(optionsNode, settings);
                saveSourceGenerationSettings(optionsNode, settings);
                saveMappingSettings(optionsNode, settings);

                String fileName = file.FullName;
                XMLOutputter outputter = new XMLOutputter(XmlUtils.XML_FORMAT);

                FileStream os = null;
                try
                {
                    // FileMode.Create truncates or creates the file. The finally block closes the
                    // stream even if output throws.
                    os = new FileStream(fileName, FileMode.Create);
                    outputter.output(doc, os);
                }
                finally
                {
                    if (os != null)
                    {
                        os.Close();
                    }
                }
            }
        }
    }
}
