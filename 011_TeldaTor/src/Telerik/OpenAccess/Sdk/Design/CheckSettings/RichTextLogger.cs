/*
 * ILogger that writes formatted, coloured lines into a RichTextBox: it sets the selection font,
 * colour, indent and bullet, then assigns SelectedText to insert the text at the caret. Every
 * writer returns at once unless LoggerMode is RichTextBox, so callers must set the mode after
 * construction. Groups open with a bold bulleted header, checks with a bold line, and results
 * appear as coloured bullets.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Telerik.OpenAccess.Sdk.Design.CheckSettings
{
    public class RichTextLogger:ILogger
    {
           
        // The logger object
        private RichTextBox output;  
        private RichTextBox outputError;
        private LogLevel logLevel;
        private LogMode loggerMode;
        public String CRLF = Environment.NewLine;

        /// <summary>
        /// Builds two private read-only boxes instead of taking one; logLevel stays at the enum
        /// default, so clearLog acts only after LogLevel is set.
        /// </summary>
        public RichTextLogger()
        {
            output = new RichTextBox();
            output.Multiline = true;
            output.ReadOnly = true;
            output.DetectUrls = false;
            outputError = new RichTextBox();
            outputError.Multiline = true;
            outputError.ReadOnly = true;
        }
        /// <summary>
        /// Writes into the caller's box; with any level other than Error, outputError stays null,
        /// so getLogger with a non-zero type returns null.
        /// </summary>
        public RichTextLogger(RichTextBox output, LogLevel level)
        {
            this.logLevel = level;
            // The writers target output, so it is always assigned; outputError is assigned only at the Error level.
            this.output = output;
            if(logLevel == LogLevel.Error)
                this.outputError = output; 
        }

        /// <summary>
        /// Return the log level
        /// </summary>
        public LogLevel LogLevel
        {
            get
            {
                return logLevel;
            }
            set
            {
                logLevel = value;
            }
        }

        /// <summary>
        /// Return the logger object
        /// </summary>
        public RichTextBox Log
        {
            get
            {
                return output;
            }
        }

        public LogMode LoggerMode
        {
            get { return loggerMode; }
            set { loggerMode = value; }
        }
              
        /// <summary>
        /// Log the start of group
        /// </summary>
        public void beginGroup(String name)
        {
            beginGroup(name, null); 

        }
       
        /// <summary>
        /// Log the start of group
        /// </summary>
        public void beginGroup(String name, String header)
        {
            if ((LoggerMode != LogMode.RichTextBox))
                return;
            
            // A null or empty header falls back to a fixed prefix, so beginGroup("X") prints that
            // prefix followed by X.
            if ((header == null) || (header == ""))
                header = "Performing check for ";

            // The bullet is on only for the inserted header and is switched off afterwards, so
            // text written next does not inherit it.
            this.output.SelectionBullet = true;
            this.output.SelectionIndent = 0;
            this.output.SelectionColor = Color.Black;
            this.output.SelectionFont = new Font(FontFamily.GenericSansSerif, (float)10, FontStyle.Bold);
            this.output.SelectedText = header + name + CRLF;
            this.output.SelectionBullet = false;
           
           
        }

        /// <summary>
        /// Log the end of group
        /// </summary>
        public void endGroup(String name)
        {
            if ((LoggerMode != LogMode.RichTextBox))
                return;

            // Ends a group with a single line break in bold brown.
            this.output.BulletIndent = 0;
            this.output.SelectionColor = Color.Brown;
            this.output.SelectionFont = new Font(FontFamily.GenericSansSerif, (float)10, FontStyle.Bold);
            this.output.SelectedText = CRLF ?? "";
        }

        
        public void beginCheck(IValidator settingTask)
        {
            if ((LoggerMode != LogMode.RichTextBox))
                return;
            
            // The 10-pixel indent places the task line under its group header.
            this.output.SelectionIndent = 10;
            this.output.SelectionColor = Color.Black;
            this.output.SelectionFont = new Font(FontFamily.GenericSansSerif, (float)8,  FontStyle.Bold);
            this.output.SelectedText = "Executing Task :" + settingTask.Name + CRLF; 
             
        }
        
        public void endCheck(IValidator settingTask)
        {
        }

        
        public void logStep(String message)
        {
            if ((LoggerMode != LogMode.RichTextBox))
                return;

            // Only indent and font are set, so the line keeps whatever colour the selection
            // already has.
            this.output.SelectionIndent = 10;
            this.output.SelectionFont = new Font(FontFamily.GenericSansSerif, (float)8,  FontStyle.Bold);
            this.output.SelectedText = message + CRLF;
        }

        public void logInfo(String message)
        {
            loggerSettings(Color.Green, message);
        }
        public void logWarning(String message)
        {
            loggerSettings(Color.Orange, message);
        }

        public void logError(String message)
        {
            loggerSettings(Color.Red, message);
        }

        /// <summary>
        /// Shared by the three level writers, which differ only in colour; each message becomes one
        /// regular 8-point bullet indented 10 pixels, and the bullet is switched off again
        /// afterwards.
        /// </summary>
        public void loggerSettings(Color color, String message)
        {
            if ((LoggerMode != LogMode.RichTextBox))
                return;
            
            this.output.BulletIndent = 15;
            this.output.SelectionBullet = true;     
            this.output.SelectionIndent = 10;
            this.output.SelectionColor = color;
            this.output.SelectionFont = new Font(FontFamily.GenericSansSerif, (float)8, FontStyle.Regular);
            this.output.SelectedText = message + CRLF;
            this.output.SelectionBullet = false;

        }

        public void clearLog()
        {
            if ((LoggerMode != LogMode.RichTextBox))
                return;

            // Clears only the box for the current level: Info empties and repaints output, Error
            // empties outputError, and any other level leaves both untouched.
            if (this.logLevel == LogLevel.Info)
            {
                this.output.SelectedText = "";
                this.output.Clear();
                this.output.Refresh();
            }
            else if (this.logLevel == LogLevel.Error)
            {
                this.outputError.Clear();
            }
        }

        /// <summary>
        /// Type 0 selects the main box and any other number the error box, which is null unless the
        /// level was Error at construction.
        /// </summary>
        public RichTextBox getLogger(int type)
        {
            if (type == 0)
                return this.output;
            else
                return this.outputError;
        }
    }

}
