/*
 * Keeps a list of dependency names stored as extension children of one metadata element. The list
 * is read from those children on construction. Adding or removing a name edits the element, marks
 * it dirty and updates the cached list in step. Callers get a copy, so the cache changes only
 * through this class.
 */
using System;
namespace TeldaTor.DataObjects.tools.workbench.model
{
    public class MdConstraintDep
    {



        private MdElement element = null;
        private System.Collections.IList fieldList = new System.Collections.ArrayList();


        public MdConstraintDep(MdElement element)
        {
            this.element = element;
            analyze();
        }

        /// <summary>
        /// Creates a new extension under the class element to hold the dependencies, then wraps it.
        /// </summary>
        public MdConstraintDep(MdClass mdClass)
            : this(XmlUtils.createExtension(20, mdClass.getElement()))
        {
        }




        public virtual void addDepClass(System.String name)
        {
            // Checks against the element's children rather than fieldList, so a name already
            // present in the document is never added twice.
            System.Collections.IList list = element.getChildren(TeldaTor.metadata.MDStatics.DOM_EXTENSION);
            System.Collections.IEnumerator e = list.GetEnumerator();
            while (e.MoveNext())
            {
                MdElement etmp = (MdElement)e.Current;
                if (etmp.getAttributeValue(TeldaTor.metadata.MDStatics.DOM_VALUE).Equals(name))
                {
                    return ;
                }
            }
            XmlUtils.createExtension(21, name, element);
            XmlUtils.makeDirty(element);
            // The list is updated after the element, keeping the two in the same order of
            // insertion.
            fieldList.Add(name);
        }

        public virtual void removeField(System.String name)
        {
            System.Collections.IList list = element.getChildren(TeldaTor.metadata.MDStatics.DOM_EXTENSION);
            System.Collections.IEnumerator e = list.GetEnumerator();
            while (e.MoveNext())
            {
                MdElement etmp = (MdElement)e.Current;
                if (etmp.getAttributeValue(TeldaTor.metadata.MDStatics.DOM_VALUE).Equals(name))
                {
                    // Only the first child with a matching value is removed, together with its
                    // entry in fieldList.
                    element.removeContent(etmp);
                    XmlUtils.makeDirty(element);
                    fieldList.Remove(name);
                    return;
                }
            }
        }

        private void analyze()
        {
            // Clearing first keeps the list an exact mirror of the element's current children.
            fieldList.Clear();
            System.Collections.IList list = element.getChildren(TeldaTor.metadata.MDStatics.DOM_EXTENSION);
            System.Collections.IEnumerator e = list.GetEnumerator();
            while (e.MoveNext())
            {
                fieldList.Add(((MdElement)e.Current).getAttributeValue(TeldaTor.metadata.MDStatics.DOM_VALUE));
            }
        }

        public virtual System.Collections.IList getDepList()
        {
            System.Collections.IList list = new System.Collections.ArrayList();
            // Returns a copy so callers cannot change the cached list.
            global::SupportClass.ICollectionSupport.AddAll(list, fieldList);
            return list;
        }
    }
}
