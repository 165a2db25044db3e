/*
 * Describes one model generation workflow choice offered in the UI, with an image, a title and
 * details text. The parameterless constructor defaults to SchemaFirst with no image and empty
 * texts. The title getter returns the stored text with each space turned into a line break, and
 * ToString returns that form.
 */
using System;
using System.Windows.Media.Imaging;
using Telerik.VS.Data.Design;

namespace Telerik.OpenAccess.Common.UI
{
    public class DomainModelTypeOption
    {
        private string optionTitle;

        public DomainModelTypeOption()
        {
            this.ModelGenerationWorkflow = ModelGenerationWorkflow.SchemaFirst;
            this.Image = null;
            this.OptionTitle = string.Empty;
            this.OptionDetails = string.Empty;
        }

        internal DomainModelTypeOption(ModelGenerationWorkflow modelGenerationWorkflow, BitmapImage image, string optionTitle, string optionDetails)
        {
            this.ModelGenerationWorkflow = modelGenerationWorkflow;
            this.Image = image;
            this.OptionTitle = optionTitle;
            this.OptionDetails = optionDetails;
        }

        /// <summary>
        /// Internal, so code outside the assembly sees only the image and the texts.
        /// </summary>
        internal ModelGenerationWorkflow ModelGenerationWorkflow { get; set; }
        
        public BitmapImage Image { get; set; }

        public string OptionTitle
        {
            get
            {
                if (this.optionTitle != null)
                {
                    // For example, a stored title of "Schema First" is returned as
                    // "Schema\r\nFirst", while the field keeps the space. A null title is returned
                    // as null.
                    return this.optionTitle.Replace(" ", "\r\n");
                }
                else
                {
                    return this.optionTitle;
                }
            }
            set
            {
                this.optionTitle = value;
            }
        }

        public string OptionDetails { get; set; }

        public override string ToString()
        {
            return OptionTitle;
        }
    }
}
