/*
 * Saves the report as an XML file in the user's application data folder. It then opens a MAPI mail
 * dialog with that file attached, so the user can review and send the report themselves.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Telerik.OpenAccess.ExceptionHandling
{
	#region class BaseErrorReportEmailSender

	public class BaseErrorReportEmailSender : IErrorReportEmailSender
	{
		#region Implementation of IErrorReportEmailSender

		public void Send(ErrorReport report, ExceptionHandlingSettings settings)
		{
			// The file name joins the current day, month, year, hour, minute, second and
			// millisecond without zero padding.
			string attachmentName = string.Format("ErrorReport_{0}_{1}_{2}_{3}-{4}-{5}-{6}ms.xml", DateTime.Now.Day,
												  DateTime.Now.Month, DateTime.Now.Year,
												  DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second,
												  DateTime.Now.Millisecond);
			string attachmentPath = Path.Combine(Application.UserAppDataPath, attachmentName);

			XmlPersistenceUtility.Serialize(attachmentPath, report);

			// The generated file name is passed as the mail subject as well as the attachment
			// name.
			OpenDefaultMailClient(settings, attachmentName, attachmentPath);
		}

		#endregion

		#region Utility functions

		private void OpenDefaultMailClient(ExceptionHandlingSettings settings, string subject, string attachmentFullPath)
		{
			// With null settings or an empty address no recipient is added, and the user must
			// enter one in the mail dialog.
			string emailAddress = settings == null ? string.Empty : settings.ErrorReportSendToAddress;

			MapiMailMessage mail = new MapiMailMessage(subject);
			if(!string.IsNullOrEmpty(emailAddress))
			{
				mail.Recipients.Add(emailAddress);
			}
			mail.Files.Add(attachmentFullPath);

			mail.ShowDialog();
		}

		#endregion
	}

	#endregion
}
