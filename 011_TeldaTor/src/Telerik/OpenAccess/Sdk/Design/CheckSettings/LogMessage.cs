/*
 * Holds one check result: its severity and text, the target it concerns, the validator that
 * produced it, and the fix provider and resolution list shown with it. The constructors chain from
 * fewest to most arguments, and each later one overwrites a value the first one copied from the
 * validator.
 */
using System;
using System.Drawing;
using System.Collections;

namespace Telerik.OpenAccess.Sdk.Design.CheckSettings
{
    public class LogMessage
    {
        private Boolean  selectedForFix; 
        private Severity severity;
        private String  description;
        private String  targetName;
        private Validator  validator;
        private Color messageColor;
        private String messageName;
        ArrayList resolution;
        private String fixProvider;

        /// <summary>
        /// Takes messageName and fixProvider from the validator, so validator must not be null
        /// here; the longer constructors then replace these defaults.
        /// </summary>
        public LogMessage(Severity severity, String description, String targetName, Validator validator)
        {
            this.severity = severity;
            this.description = description;
            this.targetName = targetName;
            this.validator = validator;
            this.messageName= validator.Name;
            this.fixProvider = validator.FixProvider;
        }

        public LogMessage(Severity severity, String description, String targetName, Validator validator, String messageName)
            : this(severity, description, targetName, validator)
        {
            this.messageName = messageName;
        }

        public LogMessage(Severity severity, String description, String targetName, Validator validator, String messageName, ArrayList resolution)
            : this(severity, description, targetName, validator, messageName)
        {
            this.resolution = resolution;
        }
        public LogMessage(Severity severity, String description, String targetName, Validator validator, String messageName, ArrayList resolution, String fixProvider)
            : this(severity, description, targetName, validator, messageName, resolution)
        {
            this.fixProvider = fixProvider;
        }

        /// <summary>
        /// Resolution list passed in by the two longest constructors; it stays null unless set.
        /// </summary>
        public ArrayList Resolution
        {
            set { resolution = value; }
            get { return resolution; }
        }
        
        /// <summary>
        /// Leaves every field at its default, for callers that fill the properties one by one;
        /// FixProvider then stays null because it has no setter.
        /// </summary>
        public LogMessage()
        {

        }
        
        public Boolean SelectedForFix
        {
            set { selectedForFix = value; }
            get { return selectedForFix; }
        }

        public Severity Severity
        {
            set { severity = value; }
            get { return severity; }
        }
        public Color MessageColor
        {
            // The colour comes from severity alone: INFO is green, WARNING orange, ERROR red, and
            // any other value green.
            get
            {
                if (severity == CheckSettings.Severity.INFO) return Color.Green;
                if (severity == CheckSettings.Severity.WARNING) return Color.Orange;
                if (severity == CheckSettings.Severity.ERROR) return Color.Red;
                return Color.Green;
            }
            set { messageColor = value; }
        }

        public String Description
        {
            set { description = value; }
            get { return description; }
        }

        public Validator Validator
        {
            set { validator = value; }
            get { return validator; }
        }
       
        public String TargetName
        {
            set { targetName = value; }
            get { return targetName; }
        }
        public String MessageName
        {
            set { 
                messageName = value; 
            }
            get { return messageName; }
        }
        
        /// <summary>
        /// The same green that MessageColor falls back to.
        /// </summary>
        public static Color DefaultColor
        {
            get
            {
                return Color.Green;
            }
        }
        /// <summary>
        /// Read-only; its value comes only from the constructors, either from Validator.FixProvider
        /// or from the explicit fixProvider argument.
        /// </summary>
        public String FixProvider
        {
            get { return fixProvider; }
        }
    }
}
