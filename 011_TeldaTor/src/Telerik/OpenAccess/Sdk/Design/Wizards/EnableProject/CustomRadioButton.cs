/*
 * A radio button that asks for confirmation before the way connection settings are defined changes
 * on an already enabled project. Only a click on an unchecked button while the page reports an
 * enabled project shows the prompt. Answering No skips the base handler, so the selection and the
 * Click event stay unchanged.
 */
namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject
{
    using System;
    using System.Windows.Forms;

    internal class CustomRadioButton : RadioButton
    {
        private static String message = "You are about to change the way connection settings are defined. \n" +
                                         "This may result in a connection settings inconsistency. \n" +
                                         "Do you want to continue?";

        protected override void OnClick(EventArgs e)
        {
            // Page3 is expected exactly three parents up; any other nesting makes the cast throw.
            Page3 page = (Page3)(Parent.Parent.Parent);
            if (page.IsProjectEnabled && !this.Checked)
            {

                DialogResult dialogResult = MessageBox.Show(message, "Confirm", MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                if (dialogResult == DialogResult.Yes)
                {
                    base.OnClick(e);

                }
                else
                {
                    return;
                }
            }

            else
            {
                base.OnClick(e);
            }

        }

    }
}
