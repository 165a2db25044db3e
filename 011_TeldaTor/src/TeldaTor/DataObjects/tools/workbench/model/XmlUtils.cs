/*
 * Provides static helpers that read and edit a metadata DOM tree built from MdElement nodes. Most
 * of them work on vendor extension elements, which are matched by element name, key attribute and
 * a vendor name accepted by isOurVendorName. Lookups go through findExtension or findExtensions.
 * Setters treat an empty value as a delete: they create missing elements on demand and remove
 * elements that isEmpty then reports as empty. Multi-key and nested overloads recurse through the
 * single-key forms. After an edit, makeDirty climbs virtual parents to the owning MdDocument and
 * marks it dirty.
 */
namespace TeldaTor.DataObjects.tools.workbench.model
{
    using System;
    using System.Collections;
    using Comment = Telerik.OpenAccess.Sdk.Dom.Comment;
    using Content = Telerik.OpenAccess.Sdk.Dom.Content;
    using Document = Telerik.OpenAccess.Sdk.Dom.Document;
    using Element = Telerik.OpenAccess.Sdk.Dom.Element;
    using Filter = Telerik.OpenAccess.Sdk.Dom.filter.Filter;
    using XMLOutputter = Telerik.OpenAccess.Sdk.Dom.output.XMLOutputter;
    public partial class XmlUtils
    {
        /// <summary>
        /// Pretty-print format with a four-space indent, used by toString below.
        /// </summary>
        public static readonly Telerik.OpenAccess.Sdk.Dom.output.Format XML_FORMAT = Telerik.OpenAccess.Sdk.Dom.output.Format.getPrettyFormat().setIndent("    ");
        /// <summary>
        /// Private so that no other class can create an instance; every helper here is static.
        /// </summary>
        private XmlUtils()
        {
        }
        /// <summary>
        /// Decides whether an element carries nothing worth keeping, so the setters can remove it
        /// after clearing a value.
        /// </summary>
        public static bool isEmpty(Element e)
        {
            // An extension always holds its vendor-name and key attributes from createExtension.
            // It therefore counts as empty while it has no child elements and at most two
            // attributes. With a value attribute it has three, so it is not empty.
            if (e.getName().Equals(TeldaTor.metadata.MDStatics.DOM_EXTENSION))
            {
                if (e.getChildren().Count > 0)
                {
                    return false;
                }
                ICollection attrs = e.getAttributes();
                return attrs.Count <= 2;
            }
            // For any other element, both the attributes and the child elements must be absent;
            // text and comment content are not checked here.
            return e.getAttributes().Count == 0 && e.getChildren().Count == 0;
        }
        /// <summary>
        /// Null, "" and whitespace-only strings such as "  " all count as empty, and the setters
        /// treat them as a request to delete.
        /// </summary>
        public static bool isEmpty(System.String value)
        {
            return value == null || value.Trim().Length == 0;
        }
        /// <summary>
        /// Marks the owning document as changed, even for elements that are not yet attached to a
        /// document.
        /// </summary>
        public static void makeDirty(MdElement e)
        {
            Document doc = e.getDocument();
            // A detached element, such as one made by createExtension and not yet added, reaches
            // its document by recursing up the virtual-parent chain. If no ancestor has a
            // document, nothing is flagged.
            if (doc == null)
            {
                MdElement virtualept = (MdElement)e.getVirtualParent();
                if (virtualept != null)
                {
                    makeDirty(virtualept);
                }
            }
            else
            {
                ((MdDocument)doc).setDirty(true);
            }
        }

        /// <summary>
        /// Converts the numeric key to its key string, then does the string lookup.
        /// </summary>
        public static MdElement findExtension(Element element, int key)
        {
            return findExtension(element, TeldaTor.metadata.parser.DataObjectsExtension.toKeyString(key));
        }

        /// <summary>
        /// Returns the first direct extension child whose key matches and whose vendor is accepted,
        /// or null. key must not be null, because Equals is called on it.
        /// </summary>
        public static MdElement findExtension(Element element, System.String key)
        {
            IList extensions = element.getChildren(TeldaTor.metadata.MDStatics.DOM_EXTENSION);
            IEnumerator it = extensions.GetEnumerator();
            while (it.MoveNext())
            {
                Element extension = (Element)it.Current;
                System.String s = extension.getAttributeValue(TeldaTor.metadata.MDStatics.DOM_KEY);
                // Calling Equals on key lets a missing key attribute (s == null) compare false
                // without a null check.
                if (key.Equals(s))
                {
                    System.String vendor = extension.getAttributeValue(TeldaTor.metadata.MDStatics.DOM_VENDORNAME);
                    // An extension with a matching key but no vendor name, or a foreign vendor
                    // name, is skipped, and the search goes on to later siblings.
                    if (vendor != null && TeldaTor.metadata.parser.MetaDataParser.isOurVendorName(vendor))
                        return (MdElement)extension;
                }
            }
            return null;
        }

        /// <summary>
        /// The extension created here is not added to element's content. It is only linked as a
        /// virtual parent, so callers that need it in the tree must add it themselves.
        /// </summary>
        public static MdElement findOrCreateExtension(MdElement element, int key)
        {
            MdElement ext = findExtension(element, key);
            if (ext == null)
            {
                ext = createExtension(key, element);
            }
            return ext;
        }

        /// <summary>
        /// Same as the int overload, except the key string is used exactly as given.
        /// </summary>
        public static MdElement findOrCreateExtension(MdElement element, System.String key)
        {
            MdElement ext = findExtension(element, key);
            if (ext == null)
            {
                ext = createExtension(key, element);
            }
            return ext;
        }

        /// <summary>
        /// Collects every matching extension in document order rather than only the first. The
        /// result is a new list and is never null.
        /// </summary>
        public static IList findExtensions(Element element, int key)
        {
            System.String keyString = TeldaTor.metadata.parser.DataObjectsExtension.toKeyString(key);
            IList extensions = element.getChildren(TeldaTor.metadata.MDStatics.DOM_EXTENSION);
            IList results = new System.Collections.ArrayList();
            IEnumerator it = extensions.GetEnumerator();
            while (it.MoveNext())
            {
                Element extension = (Element)it.Current;
                System.String s = extension.getAttributeValue(TeldaTor.metadata.MDStatics.DOM_KEY);
                if (s != null && s.Equals(keyString))
                {
                    System.String vendor = extension.getAttributeValue(TeldaTor.metadata.MDStatics.DOM_VENDORNAME);
                    if (vendor != null && TeldaTor.metadata.parser.MetaDataParser.isOurVendorName(vendor))
                        results.Add(extension);
                }
            }
            return results;
        }

        /// <summary>
        /// Builds a detached extension element. The caller decides whether and where to add it.
        /// </summary>
        public static MdElement createExtension(int key, MdElement virtualParent)
        {
            System.String keyValue = TeldaTor.metadata.parser.DataObjectsExtension.toKeyString(key);
            return createExtension(keyValue, virtualParent);
        }

        private static MdElement createExtension(System.String keyValue, MdElement virtualParent)
        {
            MdElement ext = new MdElement(TeldaTor.metadata.MDStatics.DOM_EXTENSION);
            // Every extension created here gets the vendor name "valvirel" and the given key.
            // isEmpty relies on these being the two baseline attributes.
            ext.setAttribute(TeldaTor.metadata.MDStatics.DOM_VENDORNAME, "valvirel");
            ext.setAttribute(TeldaTor.metadata.MDStatics.DOM_KEY, keyValue);
            // The virtual parent lets makeDirty find the document before the element is attached.
            ext.setVirtualParent(virtualParent);
            return ext;
        }

        public static MdElement createExtension(int key, System.String value, MdElement virtualParent)
        {
            return createExtension(key, value, virtualParent, false);
        }
        /// <summary>
        /// Creates a detached extension that already carries a value attribute. The flag is stored
        /// on the element through setEmptyIfExtValue.
        /// </summary>
        public static MdElement createExtension(int key, System.String value, MdElement virtualParent, bool emptyIfExtValue)
        {
            MdElement ext = createExtension(key, virtualParent);
            ext.setEmptyIfExtValue(emptyIfExtValue);
            ext.setAttribute(TeldaTor.metadata.MDStatics.DOM_VALUE, value);
            return ext;
        }

        /// <summary>
        /// Returns the value attribute of the first matching extension. It returns null both when
        /// the extension is missing and when it has no value.
        /// </summary>
        public static System.String getExtension(Element element, int key)
        {
            Element temp = findExtension(element, key);
            if (temp == null)
                return null;
            return temp.getAttributeValue(TeldaTor.metadata.MDStatics.DOM_VALUE);
        }

        /// <summary>
        /// Follows a two-level path: the extension for key, then the extension for key2 inside it.
        /// It returns null as soon as either level is missing.
        /// </summary>
        public static System.String getExtension(Element element, int key, int key2)
        {
            Element temp = findExtension(element, key);
            if (temp == null)
                return null;
            temp = findExtension(temp, key2);
            if (temp == null)
                return null;
            return temp.getAttributeValue(TeldaTor.metadata.MDStatics.DOM_VALUE);
        }

        /// <summary>
        /// Updates only the first matching extension. An empty value removes it; any other value
        /// creates and attaches the extension if needed.
        /// </summary>
        public static void setExtension(MdElement element, int key, System.String value)
        {
            Element ext = findExtension(element, key);
            if (isEmpty(value))
            {
                // When the value is empty and no extension exists, the method returns before
                // makeDirty, so the document stays clean.
                if (ext != null)
                    element.removeContent(ext);
                else
                    return;
            }
            else
            {
                // Unlike findOrCreateExtension, this path attaches the new extension to element
                // before setting its value.
                if (ext == null)
                {
                    ext = createExtension(key, element);
                    element.addContent(ext);
                }

                ext.setAttribute(TeldaTor.metadata.MDStatics.DOM_VALUE, value);
            }
            makeDirty(element);
        }

        /// <summary>
        /// Serializes an element with XML_FORMAT. A null element gives the DOM_NULL constant
        /// instead of throwing.
        /// </summary>
        public static System.String toString(Element e)
        {
            if (e == null)
                return TeldaTor.metadata.MDStatics.DOM_NULL;
            XMLOutputter outp = new XMLOutputter(XmlUtils.XML_FORMAT);
            // The leading newline starts the XML on its own line when the string is appended after
            // other text.
            return "\n" + outp.outputString(e);
        }

        /// <summary>
        /// Sets the value of the extension at path key then key2, creating the outer extension when
        /// a value is given.
        /// </summary>
        public static void setExtension(MdElement element, int key, int key2, System.String value)
        {
            MdElement ext = findExtension(element, key);
            if (isEmpty(value))
            {
                // delete the value only.
                if (ext != null)
                {
                    // Recursing with the empty value removes the inner key2 extension. The outer
                    // extension is then dropped if isEmpty finds only its vendor and key
                    // attributes left.
                    setExtension(ext, key2, value);
                    if (isEmpty(ext))
                    {
                        element.removeContent(ext);
                    }
                }
            }
            else
            {
                if (ext == null)
                {
                    ext = createExtension(key, element);
                    element.addContent(ext);
                }

                setExtension(ext, key2, value);
            }
            // Unlike the single-key overload, this marks the document dirty even when nothing
            // existed to delete.
            makeDirty(element);
        }

        /// <summary>
        /// Writes a plain attribute. An empty value removes the attribute instead of storing "",
        /// and the document is always marked dirty.
        /// </summary>
        public static void setAttribute(MdElement element, System.String name, System.String value)
        {
            if (isEmpty(value))
            {
                // delete the value
                element.removeAttribute(name);
            }
            else
            {
                element.setAttribute(name, value);
            }
            makeDirty(element);
        }

        /// <summary>
        /// Removes every matching extension directly under element. The document is marked dirty
        /// only if at least one was found.
        /// </summary>
        public static void removeExtensions(MdElement element, int key)
        {
            IList extensions = findExtensions(element, key);
            if (extensions == null || extensions.Count == 0)
                return;

            // Removes from the last match to the first. The list is a separate copy, so the order
            // has no effect on which elements are removed.
            for (int i = extensions.Count - 1; i >= 0; i--)
            {
                element.removeContent((Element)extensions[i]);
            }
            makeDirty(element);
        }

        /// <summary>
        /// Removes the key's extensions from root and from every descendant, depth first.
        /// </summary>
        public static void removeAllExtensions(MdElement root, int key)
        {
            // Removing root's own matches first keeps the recursion from descending into
            // extensions that are about to be removed.
            removeExtensions(root, key);

            IEnumerator iter = root.getChildren().GetEnumerator();
            while (iter.MoveNext())
            {
                // Every child element is cast to MdElement, so the tree must consist of MdElement
                // nodes only.
                MdElement child = (MdElement)iter.Current;

                removeAllExtensions(child, key);
            }
            makeDirty(root);
        }

        /// <summary>
        /// Reads an attribute from the first child named nested. It returns null if that child is
        /// missing.
        /// </summary>
        public static System.String getAttribute(Element element, System.String nested, System.String name)
        {
            Element descendent = element.getChild(nested);
            if (descendent == null)
            {
                return null;
            }
            return descendent.getAttributeValue(name);
        }

        /// <summary>
        /// Sets an attribute on the child named nested, creating the child only when there is a
        /// non-empty value to store.
        /// </summary>
        public static void setAttribute(MdElement element,
                                        System.String nested,
                                        System.String name,
                                        System.String value)
        {
            bool emptyValue = isEmpty(value);
            Element descendent = element.getChild(nested);
            if (descendent == null)
            {
                // Clearing a value on a missing child changes nothing, so the method returns
                // without marking the document dirty.
                if (emptyValue)
                {
                    return;
                }
                descendent = new MdElement(nested);
                element.addContent(descendent);
            }
            if (emptyValue)
            {
                // Remove the attribute.
                descendent.removeAttribute(name);
                // The child is removed once it has no attributes and no child elements left, so
                // clearing the last attribute also drops the wrapper element.
                if (isEmpty(descendent))
                {
                    element.removeContent(descendent);
                }
            }
            else
            {
                descendent.setAttribute(name, value);
            }
            makeDirty(element);
        }

        /// <summary>
        /// Stores text in the child named nested, creating or pruning that child the same way
        /// setAttribute does.
        /// </summary>
        public static void setText(MdElement element,
                                   System.String nested,
                                   System.String value)
        {
            bool emptyValue = isEmpty(value);
            Element descendent = element.getChild(nested);
            if (descendent == null)
            {
                if (emptyValue)
                {
                    return;
                }
                descendent = new MdElement(nested);
                element.addContent(descendent);
            }
            if (emptyValue)
            {
                // Remove the text.
                descendent.setText(null);
                // After its text is cleared, the child is removed if it has no attributes and no
                // child elements.
                if (isEmpty(descendent))
                {
                    element.removeContent(descendent);
                }
            }
            else
            {
                // setContent replaces all existing content of the child with one CDATA node, so
                // any earlier text or nodes are discarded.
                descendent.setContent(new Telerik.OpenAccess.Sdk.Dom.CDATA(value));
            }
            makeDirty(element);
        }

        /// <summary>
        /// Returns the text of the first child named nested, or null if there is no such child.
        /// </summary>
        public static System.String getText(MdElement element,
                                            System.String nested)
        {
            Element descendent = element.getChild(nested);
            if (descendent != null)
            {
                return descendent.getText();
            }
            return null;
        }

        /// <summary>
        /// Replaces all direct comment nodes of element with one comment holding the given text. An
        /// empty text only clears the existing comments.
        /// </summary>
        public static void setComment(MdElement element,
                                      System.String comment)
        {
            bool emptyValue = isEmpty(comment);
            if (emptyValue)
            {
                removeComments(element);
                makeDirty(element);
                return;
            }
            // Removing before adding means repeated calls leave a single comment and never build
            // up several.
            removeComments(element);
            ((Element)element).addContent(new Comment(comment));
            makeDirty(element);
        }

        /// <summary>
        /// Only comments that are direct content of element are removed; comments inside child
        /// elements are kept.
        /// </summary>
        public static void removeComments(MdElement element)
        {
            ((Element)element).removeContent(new AnonymousClassFilter());
        }

        /// <summary>
        /// Filter that accepts Comment nodes and nothing else; removeComments uses it.
        /// </summary>
        private class AnonymousClassFilter : Telerik.OpenAccess.Sdk.Dom.filter.Filter
        {
            public virtual bool matches(System.Object o)
            {
                if (o is Comment)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Joins the text of all direct comments of element, separated by "\n". Comments "a" and
        /// "b" give "a\nb".
        /// </summary>
        public static System.String getComment(MdElement element)
        {
            if (element != null)
            {
                IList comments = element.getContent(new AnonymousClassFilter1());
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                IEnumerator it = comments.GetEnumerator();
                // The flag puts the separator only between comments, so a single comment comes
                // back with no extra newline.
                bool first = true;
                while (it.MoveNext())
                {
                    Comment comment = (Comment)it.Current;
                    if (!first)
                    {
                        sb.Append("\n");
                    }
                    sb.Append(comment.getText());
                    first = false;
                }
                System.String result = sb.ToString();
                // A missing element, no comments, or comments that are only whitespace all give
                // null rather than an empty string.
                if (isEmpty(result))
                {
                    return null;
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// Same comment-only filter as AnonymousClassFilter, used by getComment to select the
        /// comments to join.
        /// </summary>
        private class AnonymousClassFilter1 : Telerik.OpenAccess.Sdk.Dom.filter.Filter
        {
            public virtual bool matches(System.Object o)
            {
                if (o is Comment)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Reads an extension value from the first child named nested rather than from element
        /// itself.
        /// </summary>
        public static System.String getExtension(Element element, System.String nested, int key)
        {
            Element descendent = element.getChild(nested);
            if (descendent == null)
            {
                return null;
            }
            return getExtension(descendent, key);
        }

        /// <summary>
        /// Sets an extension value on the child named nested. It creates that child for a non-empty
        /// value and removes it when clearing leaves it empty.
        /// </summary>
        public static void setExtension(MdElement element, System.String nested, int key, System.String value)
        {
            // The cast assumes the nested child, when present, is an MdElement.
            MdElement descendent = (MdElement)element.getChild(nested);
            if (isEmpty(value))
            {
                // delete the value only.
                if (descendent != null)
                {
                    setExtension(descendent, key, value);
                    if (isEmpty(descendent))
                    {
                        element.removeContent(descendent);
                    }
                }
            }
            else
            {
                if (descendent == null)
                {
                    descendent = new MdElement(nested);
                    element.addContent(descendent);
                }

                setExtension(descendent, key, value);
            }
            makeDirty(element);
        }

        /// <summary>
        /// Combines the nested child lookup with the two-level extension path key then key2.
        /// </summary>
        public static System.String getExtension(Element element, System.String nested, int key, int key2)
        {
            Element descendent = element.getChild(nested);
            if (descendent == null)
            {
                return null;
            }
            return getExtension(descendent, key, key2);
        }

        /// <summary>
        /// Here nested is an extension key, not an element name, which gives a three-level
        /// extension path: nested, key, key2.
        /// </summary>
        public static System.String getExtension(Element element, int nested, int key, int key2)
        {
            Element ext = findExtension(element, nested);
            if (ext == null)
            {
                return null;
            }
            return getExtension(ext, key, key2);
        }

        /// <summary>
        /// Nested child element, then the two-level extension path. Each level that becomes empty
        /// on clearing is removed from the bottom up.
        /// </summary>
        public static void setExtension(MdElement element, System.String nested, int key, int key2, System.String value)
        {
            MdElement descendent = (MdElement)element.getChild(nested);
            if (isEmpty(value))
            {
                // delete the value only.
                if (descendent != null)
                {
                    setExtension(descendent, key, key2, value);
                    if (isEmpty(descendent))
                    {
                        element.removeContent(descendent);
                    }
                }
            }
            else
            {
                if (descendent == null)
                {
                    descendent = new MdElement(nested);
                    element.addContent(descendent);
                }

                setExtension(descendent, key, key2, value);
            }
            makeDirty(element);
        }

        /// <summary>
        /// Three-level extension path key, key2, key3. The outer extension is created on demand and
        /// pruned when clearing leaves it empty.
        /// </summary>
        public static void setExtension(MdElement element, int key, int key2, int key3, System.String value)
        {
            MdElement ext = findExtension(element, key);
            if (isEmpty(value))
            {
                // delete the value only.
                if (ext != null)
                {
                    setExtension(ext, key2, key3, value);
                    if (isEmpty(ext))
                    {
                        element.removeContent(ext);
                    }
                }
            }
            else
            {
                if (ext == null)
                {
                    ext = createExtension(key, element);
                    element.addContent(ext);
                }

                setExtension(ext, key2, key3, value);
            }
            makeDirty(element);
        }

        /// <summary>
        /// Wraps the column extension chosen by findOrCreateColElement in an MdColumn.
        /// </summary>
        public static MdColumn findCol(MdElement container, System.String selectedDB)
        {
            return new MdColumn(findOrCreateColElement(container, selectedDB));
        }

        /// <summary>
        /// Picks the column extension for a database. An extension whose value equals selectedDB
        /// wins; otherwise one without a value attribute serves as the general fallback.
        /// </summary>
        public static MdElement findOrCreateColElement(MdElement container, System.String selectedDB)
        {
            // db-specific overrides might be specified for the column already.
            MdElement col = null;
            IList cols = findExtensions(container, TeldaTor.metadata.MDStatics.JDBC_COLUMN_EXT);
            if (cols != null)
            {
                Element nonSpecific = null;
                Element specific = null;
                IEnumerator it = cols.GetEnumerator();
                while (it.MoveNext())
                {
                    Element e = (Element)it.Current;
                    System.String value = e.getAttributeValue(TeldaTor.metadata.MDStatics.DOM_VALUE);
                    // Each extension without a value replaces the previous candidate, so the last
                    // general one in document order is kept.
                    if (value == null)
                    {
                        nonSpecific = e;
                    }
                    else if (selectedDB != null && value.Equals(selectedDB))
                    {
                        // The first database-specific match ends the search at once. For [A(no
                        // value), B(value "x"), C(no value)], "x" gives B and "y" gives C.
                        specific = e;
                        break;
                    }
                }
                if (specific != null)
                {
                    col = (MdElement)specific;
                }
                else if (nonSpecific != null)
                {
                    col = (MdElement)nonSpecific;
                }
            }

            if (col == null)
            {
                // When nothing matches, a new extension with key 104 is returned. It is detached
                // and linked only by its virtual parent.
                col = createExtension(104, container);
            }
            return col;
        }

        /// <summary>
        /// Converts both numeric keys to key strings, then renames throughout the tree below root.
        /// </summary>
        public static void renameExtension(Element root, int find, int replace)
        {
            renameExtension(root, TeldaTor.metadata.parser.DataObjectsExtension.toKeyString(find), TeldaTor.metadata.parser.DataObjectsExtension.toKeyString(replace));
        }
        /// <summary>
        /// Walks the whole tree. Along the way, extensions with the "jdogenie" vendor name are
        /// rewritten to "valvirel" even when their key does not match find.
        /// </summary>
        private static void renameExtension(Element root, System.String find, System.String replace)
        {
            // Only extensions whose vendor passes isOurVendorName are touched; other vendors'
            // extensions keep their vendor name and key.
            if (root.getName().Equals(TeldaTor.metadata.MDStatics.DOM_EXTENSION))
            {
                System.String vendor = root.getAttributeValue(TeldaTor.metadata.MDStatics.DOM_VENDORNAME);
                if (TeldaTor.metadata.parser.MetaDataParser.isOurVendorName(vendor))
                {
                    if ("jdogenie".Equals(vendor))
                    {
                        root.setAttribute(TeldaTor.metadata.MDStatics.DOM_VENDORNAME, "valvirel");
                    }
                    System.String s = root.getAttributeValue(TeldaTor.metadata.MDStatics.DOM_KEY);
                    if (s != null && s.Equals(find))
                    {
                        root.setAttribute(TeldaTor.metadata.MDStatics.DOM_KEY, replace);
                    }
                }
            }
            // Every child is visited, including extension elements, so extensions nested inside
            // other extensions are renamed too.
            IEnumerator iter = root.getChildren().GetEnumerator();
            while (iter.MoveNext())
            {
                Element child = iter.Current as Element;
                if (child != null)
                {
                    renameExtension(child, find, replace);
                }
            }
        }

    }
}
