using System;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// Creates the error dialog for a message and its report.
    /// </summary>
    public interface IMainViewFactory
    {
        IWindow CreateWindow(IServiceProvider serviceProvider, ErrorMessage message, ErrorReport report, ExceptionHandlingSettings settings);
    }

    /// <summary>
    /// Creates the dialog that shows an error report.
    /// </summary>
    public interface IErrorReportViewFactory
    {
        IWindow CreateWindow(IServiceProvider serviceProvider, ErrorReport report, ExceptionHandlingSettings settings);
    }

    /// <summary>
    /// Creates the dialog with the example of a step by step description.
    /// </summary>
    public interface IStepByStepSampleViewFactory
    {
        IWindow CreateWindow(IServiceProvider serviceProvider);
    }

    /// <summary>
    /// Creates a message box with a link.
    /// </summary>
    public interface IMessageBoxWithLinkViewFactory
    {
        IWindow CreateWindow(IServiceProvider serviceProvider, string title, string message, string linkTitle, string linkTargetUrl);
    }

    public interface IMainView : IWindow
    {
    }

    public interface IErrorReportView : IWindow
    {
    }

    public interface IStepByStepSampleView : IWindow
    {
    }
}
