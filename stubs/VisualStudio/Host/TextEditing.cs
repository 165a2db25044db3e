// Stand-in for Visual Studio's text editor as the add-in edits an open document (EnvDTE
// TextDocument, TextSelection, TextPoint and EditPoint): find-and-replace over the document's
// text, a selection of each document, and lines and insertions at a point, all in the item's
// buffer that the document's window saves.
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using EnvDTE;

namespace VisualStudioStandIn
{
    public partial class DocumentStandIn
    {
        private static readonly ConditionalWeakTable<ProjectItemStandIn, SelectionStandIn> Selections = new ConditionalWeakTable<ProjectItemStandIn, SelectionStandIn>();

        /// <summary>The document's one selection, kept while the document is open.</summary>
        public TextSelection Selection
        {
            get { return StandIn.Of<TextSelection>(Selections.GetValue(this.item, i => new SelectionStandIn(i))); }
        }

        /// <summary>Replaces each occurrence of the text, matching case as the callers ask; true where one was found.</summary>
        public bool ReplacePattern(string pattern, string replace, int flags, ref TextRanges tags)
        {
            bool found = this.item.Buffer.Contains(pattern);
            this.item.Buffer = this.item.Buffer.Replace(pattern, replace);
            return found;
        }
    }

    public partial class PointStandIn
    {
        /// <summary>The point's line, from 1.</summary>
        public int Line { get { return this.item.Buffer.Take(this.Offset).Count(c => c == '\n') + 1; } }

        /// <summary>Inserts the text at the point, which moves past it.</summary>
        public void Insert(string text)
        {
            this.item.Buffer = this.item.Buffer.Insert(this.Offset, text);
            this.Offset += text.Length;
        }
    }

    /// <summary>A document's selection: the text between its anchor and its active point.</summary>
    public class SelectionStandIn
    {
        private readonly ProjectItemStandIn item;
        private int anchor;
        private int active;

        public SelectionStandIn(ProjectItemStandIn item)
        {
            this.item = item;
        }

        public VirtualPoint ActivePoint
        {
            get { return StandIn.Of<VirtualPoint>(new PointStandIn(this.item, Math.Min(this.active, this.item.Buffer.Length)), typeof(TextPoint)); }
        }

        private void MoveTo(int offset, bool extend)
        {
            this.active = offset;
            if (!extend)
            {
                this.anchor = offset;
            }
        }

        public void MoveToPoint(object point, bool extend) { this.MoveTo(((PointStandIn)StandIn.Target(point)).Offset, extend); }
        public void StartOfDocument(bool extend) { this.MoveTo(0, extend); }
        public void EndOfDocument(bool extend) { this.MoveTo(this.item.Buffer.Length, extend); }
        public void Cancel() { this.anchor = this.active; }

        /// <summary>Goes to the start of the line; with select, the line's text (without its line break) is selected.</summary>
        public void GotoLine(int line, bool select)
        {
            string text = this.item.Buffer;
            int start = 0;
            for (int i = 1; i < line && start < text.Length; i++)
            {
                int next = text.IndexOf('\n', start);
                start = next < 0 ? text.Length : next + 1;
            }
            int end = text.IndexOf('\n', start);
            end = end < 0 ? text.Length : end > start && text[end - 1] == '\r' ? end - 1 : end;
            this.anchor = start;
            this.active = select ? end : start;
        }

        /// <summary>Inserts the text at the selection's end, or in its place; the selection then ends after the text.</summary>
        public void Insert(string text, int flags)
        {
            int start = Math.Min(this.anchor, this.active);
            int end = Math.Max(this.anchor, this.active);
            if ((flags & (int)vsInsertFlags.vsInsertFlagsInsertAtEnd) != 0)
            {
                start = end;
            }
            this.item.Buffer = this.item.Buffer.Substring(0, start) + text + this.item.Buffer.Substring(end);
            this.MoveTo(start + text.Length, false);
        }

        /// <summary>The editor's formatting of the selected code: the stand-in keeps the text as written.</summary>
        public void SmartFormat()
        {
        }
    }
}
