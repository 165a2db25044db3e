/*
 * Holds five project build settings: enhancing, schema update, connection id, output level and
 * config file. Each has a grid key, an XML attribute name, a display name, a description and a
 * default. Values arrive from defaults, from another instance through Set, from XML attributes
 * through SetFromXml, or from edits in a PropertyTable grid. GetPropertyTable builds that grid
 * lazily, and SetFromPropertyTable reads it back. The grid is written only once it holds all five
 * specs, hence the repeated Count == 5 tests. A dirty flag records whether the values differ from
 * the last loaded baseline; reading Dirty first pulls in grid edits.
 */
using System;

using Telerik.OpenAccess.Sdk.Design.UIBinding;
using System.Xml;

namespace Telerik.OpenAccess.Sdk.Design.Property
{
    public class ProjectProperties
    {
        // General Block
        private const string PREFIX = "Telerik.OpenAccess";

        /// <summary>
        /// Category shared by all five PropertySpecs in the grid.
        /// </summary>
        private const string sectionName = "Project Properties";

        // enhancer key
        private const bool enhancerDefault = false;
        private const string enhancerKey = "Enhancer";
        /// <summary>
        /// The attribute name does not reuse the key: it is "Telerik.OpenAccess_Enhancing", while
        /// the grid key is "Enhancer".
        /// </summary>
        private const string enhancerAttributeName = PREFIX + "_" + "Enhancing";
        private const string enhancerPropertyName = "Enhancing";
        private const string enhancerPropertyDescription = "Enhance project assembly during build";
        private bool enhancer;

        // schemaUpdate key
        private const bool schemaUpdateDefault = false;
        private const string schemaUpdateKey = "UpdateDatabase";
        private const string schemaUpdateAttributeName = PREFIX + "_" + schemaUpdateKey;
        private const string schemaPropertyName = "Update Database";
        private const string schemaPropertyDescription = "Create/Update schema/database during build";
        private bool schemaUpdate;

        // connectionId key
        private const string connectionIdDefault = "";
        private const string connectionIdKey = "ConnectionId";
        private const string connectionIdAttributeName = PREFIX + "_" + connectionIdKey;
        private const string connectionIdPropertyName = "Connection Id";
        private const string connectionIdPropertyDescription = "Name of the database connection";
        private string connectionId;
        
        // verboseMode key
        private const int verboseModeDefault = 1;
        private const string verboseModeKey = "VerboseMode";
        /// <summary>
        /// Likewise, in XML this reads "Telerik.OpenAccess_EnhancementOutputLevel", not the
        /// VerboseMode key.
        /// </summary>
        private const string verboseModeAttributeName = PREFIX + "_" + "EnhancementOutputLevel";
        private const string verboseModePropertyName = "Enhancement Output Level";
        private const string verboseModePropertyDescription = "TODO";
        private int verboseMode;
        
        // configFile key
        private const string configFileDefault = "";
        private const string configFileKey = "ConfigFile";
        private const string configFileAttributeName = PREFIX + "_" + configFileKey;
        private const string configFilePropertyName = "Config File";
        private const string configFilePropertyDescription = "Configuration Filename where mapping information is stored";
        private string configFile;

        // to know when settings have changed
        private bool dirty;
        
        /// <summary>
        /// Empty until GetPropertyTable adds the specs. Everywhere else, a count of 5 is the test
        /// that the table is built and may be written.
        /// </summary>
        private PropertyTable table = new PropertyTable(null, null);

        public ProjectProperties()
        {
            // set default values
            Set(enhancerDefault, schemaUpdateDefault, connectionIdDefault, verboseModeDefault, configFileDefault);
            // Set's comparison already raises dirty here, because connectionId starts null. This
            // line makes a new instance dirty regardless of that comparison.
            dirty = true;
        }

        /// <summary>
        /// Copies every value from props. With init true, the copy becomes the saved baseline and
        /// dirty is cleared. With init false, dirty is only raised when a value differs and is
        /// never lowered. A null props changes nothing.
        /// </summary>
        public void Set(ProjectProperties props, bool init)
        {
            if (props == null)
                return;

            Set(props.enhancer, props.schemaUpdate, props.connectionId, props.verboseMode, props.configFile);

            if (init)
                dirty = false;
        }

        /// <summary>
        /// connectionId and configFile must be non-null, since Equals is called on them. The fields
        /// are assigned even when nothing changed.
        /// </summary>
        private void Set(bool enhancer, bool schemaUpdate, string connectionId, int verboseMode, string configFile)
        {
            if (enhancer != this.enhancer
                || schemaUpdate != this.schemaUpdate
                || ! connectionId.Equals(this.connectionId)
                || verboseMode != this.verboseMode
                || ! configFile.Equals(this.configFile))
            {
                dirty = true;
            }
            
            this.enhancer = enhancer;
            this.schemaUpdate = schemaUpdate;
            this.connectionId = connectionId;
            this.verboseMode = verboseMode;
            this.configFile = configFile;

            // Before the table is built there is nothing to update; GetPropertyTable seeds it from
            // these fields later.
            if (table.Properties.Count == 5)
            {
                table[enhancerKey] = enhancer;
                table[schemaUpdateKey] = schemaUpdate;
                table[connectionIdKey] = connectionId;
                table[verboseModeKey] = verboseMode;
                table[configFileKey] = configFile;
            }
        }

        public PropertyTable GetPropertyTable()
        {
            // Built on the first call only. Each spec is added and then seeded with the current
            // field value, so the grid opens with the loaded settings rather than the defaults.
            // Later calls return the same table.
            if (table.Properties.Count == 0)
            {
                PropertySpec property;

                property = new PropertySpec(enhancerKey, enhancerPropertyName, typeof(bool), sectionName, enhancerPropertyDescription, enhancerDefault);
                table.Properties.Add(property);
                table[enhancerKey] = enhancer;

                property = new PropertySpec(schemaUpdateKey, schemaPropertyName, typeof(bool), sectionName, schemaPropertyDescription, schemaUpdateDefault);
                table.Properties.Add(property);
                table[schemaUpdateKey] = schemaUpdate;

                property = new PropertySpec(connectionIdKey, connectionIdPropertyName, typeof(string), sectionName, connectionIdPropertyDescription, connectionIdDefault);
                table.Properties.Add(property);
                table[connectionIdKey] = connectionId;

                property = new PropertySpec(verboseModeKey, verboseModePropertyName, typeof(int), sectionName, verboseModePropertyDescription, verboseModeDefault);
                table.Properties.Add(property);
                table[verboseModeKey] = verboseMode;

                property = new PropertySpec(configFileKey, configFilePropertyName, typeof(string), sectionName, configFilePropertyDescription, configFileDefault);
                table.Properties.Add(property);
                table[configFileKey] = configFile;
            }

            return table;
        }

        /// <summary>
        /// Reads the five grid values back through Set, so edits made in the grid raise dirty. The
        /// casts assume the grid kept each value at its spec type.
        /// </summary>
        public void SetFromPropertyTable()
        {
            if (table.Properties.Count == 5)
            {
                Set((bool)table[enhancerKey], (bool)table[schemaUpdateKey], (string)table[connectionIdKey], (int)table[verboseModeKey], (string)table[configFileKey]);
            }
        }

        public void SetFromXml(System.Xml.XmlNode node)
        {
            // to force writing back settings to project
            dirty = true;
            
            ProjectProperties props = new ProjectProperties();

            // With no node, defaults are applied and dirty stays true, so the defaults get written
            // back.
            if (node == null)
            {
                // set defaults
                Set(props, false);
                return;
            }

            // Attributes are matched by exact name. Unknown ones are skipped, and missing ones
            // keep the defaults held in props.
            XmlAttributeCollection attributes = node.Attributes;
            int i = 0;

            foreach (XmlAttribute attr in attributes)
            {
                String name = attr.Name;
                String val = attr.Value;

                if (name == enhancerAttributeName)
                {
                    // Any casing of "true" gives true; any other text, for example "yes", gives
                    // false.
                    props.enhancer = val.ToLower().Equals("true");
                    i++;
                }

                if (name == schemaUpdateAttributeName)
                {
                    props.schemaUpdate = val.ToLower().Equals("true");
                    i++;
                }

                if (name == connectionIdAttributeName)
                {
                    props.connectionId = val;
                    i++;
                }

                if (name == verboseModeAttributeName)
                {
                    // int.Parse throws FormatException on non-numeric text, and nothing here
                    // catches it.
                    props.verboseMode = int.Parse(val);
                    i++;
                }

                if (name == configFileAttributeName)
                {
                    props.configFile = val;
                    i++;
                }
            }

            Set(props, false);

            // Only a node carrying all five attributes clears dirty. For example, if three are
            // found, i is 3, dirty stays true, and the full set is written out again.
            if (i == 5)
                dirty = false;
        }

        /// <summary>
        /// Reading this first pulls values from the grid. The property setters below keep the
        /// table in step once it is built, so their values are kept.
        /// </summary>
        public bool Dirty
        {
            get
            {
                // ensure it's up to date
                SetFromPropertyTable();

                // A value written through the property setters also reaches the table. The Set
                // call above then finds no difference, so such a change is not reported here.
                return dirty;
            }
        }

        /// <summary>
        /// These setters change the field and, once it is built, the grid table. They do not mark dirty.
        /// </summary>
        public string ConfigFile
        {
            set
            {
                this.configFile = value;
                if (table.Properties.Count == 5)
                    table[configFileKey] = value;
            }
            get
            {
                return configFile;
            }
        }

        public int VerboseMode
        {
            set
            {
                verboseMode = value;
                if (table.Properties.Count == 5)
                    table[verboseModeKey] = value;
            }
            get
            {
                return verboseMode;
            }
        }

        public string ConnectionId
        {
            set
            {
                connectionId = value;
                if (table.Properties.Count == 5)
                    table[connectionIdKey] = value;
            }
            get
            {
                return connectionId;
            }
        }

        public bool SchemaUpdate
        {
            set
            {
                schemaUpdate = value;
                if (table.Properties.Count == 5)
                    table[schemaUpdateKey] = value;
            }
            get
            {
                return schemaUpdate;
            }
        }

        public bool Enhancer
        {
            set
            {
                enhancer = value;
                if (table.Properties.Count == 5)
                    table[enhancerKey] = value;
            }
            get
            {
                return enhancer;
            }
        }
    }
}
