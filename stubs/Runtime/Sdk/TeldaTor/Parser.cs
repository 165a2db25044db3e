// Stands in for the older core's metadata parser (TeldaTor.metadata.parser: DataObjectsExtension,
// MetaDataParser, DataObjectsRoot): the vendor extension key table and the parse of a metadata
// file into its root; written from the callers.
using System;
using System.Collections.Generic;

namespace TeldaTor.metadata.parser
{
	/// <summary>
	/// The vendor extension keys: each numeric key has the text written in the metadata XML.
	/// </summary>
	public class DataObjectsExtension
	{
		private static readonly Dictionary<int, string> KEYS = new Dictionary<int, string>
		{
			{ 3, "read-only" },
			{ 6, "fetch-group" },
			{ 12, "cache-strategy" },
			{ 13, "refs-in-default-fetch-group" },
			{ 14, "create-oid-at-make-persistent" },
			{ 20, "constraint-dep" },
			{ 21, "constraint" },
			{ 23, "random-access" },
			{ 24, "count-star-on-size" },
			{ 25, "max-rows" },
			{ 26, "fetch-size" },
			{ 27, "bounded" },
			{ 29, "optimistic" },
			{ 30, "parameters" },
			{ 31, "value" },
			{ 104, "jdbc-column" },
			{ 105, "jdbc-column-name" },
			{ 112, "jdbc-converter" },
			{ 115, "jdbc-key-generator" },
			{ 117, "jdbc-length" },
			{ 120, "jdbc-optimistic-locking" },
			{ 126, "jdbc-table-name" },
			{ 127, "jdbc-type" },
			{ 135, "jdbc-class-id" },
			{ 136, "jdbc-scale" },
			{ 137, "jdbc-nulls" },
			{ 139, "jdbc-inheritance" },
			{ 141, "jdbc-do-not-create-table" },
			{ 142, "jdbc-sql-type" },
			{ 200, "class-id" },
			{ 201, "datastore-pk" },
			{ 202, "delete-orphans" },
			{ 203, "index" },
			{ 204, "auto-set-value" },
			{ 205, "class-from" },
			{ 206, "class-to" },
			{ 207, "constraint" },
			{ 208, "externalizer" },
			{ 209, "inverse" },
			{ 210, "inverse-table-jdbcindex" },
			{ 211, "keys-dependent" },
			{ 212, "link-table" },
			{ 213, "link-table-name" },
			{ 214, "ordered" },
			{ 215, "ordering" },
			{ 216, "sco-factory" },
			{ 217, "use-join-for-ref" },
			{ 218, "managed" },
			{ 219, "embedded-only" },
			{ 220, "jdbc-use-join" },
			{ 221, "jdbc-use-key-join" },
			{ 222, "next-fetchgroup" },
			{ 223, "next-key-fetchgroup" },
			{ 224, "jdbc-use-join" },
			{ 225, "jdbc-use-subclass-join" },
			{ 226, "dependent" },
			{ 227, "niasingle" },
			{ 228, "field-name" },
			{ 229, "jdbc-link-table" },
			{ 230, "jdbc-collection" },
			{ 231, "jdbc-array" },
			{ 232, "jdbc-map" },
			{ 233, "jdbc-index" },
			{ 234, "jdbc-index-field" },
			{ 235, "jdbc-unique" },
			{ 236, "jdbc-clustered" },
			{ 237, "jdbc-interface" },
			{ 238, "jdbc-link-collection-owner" },
			{ 239, "jdbc-link-collection-order" },
			{ 240, "jdbc-link-map-key" },
			{ 241, "jdbc-link-element" },
			{ 242, "jdbc-ref" },
			{ 243, "jdbc-constraint" },
			{ 244, "valid-class" },
			{ 245, "embedded" },
			{ 246, "null-value" },
			{ 247, "null-indicator" },
			{ 248, "default-fetch-group" },
			{ 249, "collection" },
			{ 250, "array" },
			{ 251, "map" },
			{ 252, "key-type" },
			{ 253, "value-type" },
		};

		/// <summary>
		/// The key text of a numeric key; a key without a name is written as its number.
		/// </summary>
		public static string toKeyString(int key)
		{
			string s;
			return KEYS.TryGetValue(key, out s) ? s : key.ToString();
		}
	}

	/// <summary>
	/// The parsed content of one metadata file: where it came from and its root element.
	/// </summary>
	public class DataObjectsRoot
	{
		public string sourceName;
		public object rootNode;
		/// <summary>The file's XML as the parser read it.</summary>
		public System.Xml.XmlDocument document;
	}

	/// <summary>
	/// Parses metadata files into DataObjectsRoot objects, one per file.
	/// </summary>
	public class MetaDataParser
	{
		public const string VENDOR_NAME = "valvirel";

		private DataObjectsRoot root;

		public bool DoNotHandleArtificialNodes { get; set; }

		/// <summary>
		/// Extensions written by this product carry its vendor name.
		/// </summary>
		public static bool isOurVendorName(string vendorName)
		{
			return VENDOR_NAME.Equals(vendorName, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Starts the parse of a new file.
		/// </summary>
		public virtual void init(string sourceName)
		{
			root = new DataObjectsRoot();
			root.sourceName = sourceName;
		}

		/// <summary>
		/// Takes the root element of the file; its extensions are read from it by the compiler.
		/// </summary>
		/// <summary>
		/// Reads the XML of the file started by init.
		/// </summary>
		public virtual void parse(System.Xml.XmlReader reader)
		{
			root.document = new System.Xml.XmlDocument();
			root.document.Load(reader);
		}

		public virtual void HandleRootExtensions(object rootNode)
		{
			root.rootNode = rootNode;
		}

		public virtual DataObjectsRoot getJdoRoot()
		{
			return root;
		}
	}
}
