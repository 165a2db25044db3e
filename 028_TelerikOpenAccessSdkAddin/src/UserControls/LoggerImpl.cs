/*
 * Provides a logger that writes every message to the console. When built with a project, it also
 * sends exception errors to the IDE error list through a BuildOutput created from that project's
 * DTE. Warnings, info and status messages go only to the console.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using EnvDTE;
using System.Collections;

#pragma warning disable 1591

namespace Telerik.OpenAccess.Sdk.Addin.UserControls
{
    class LoggerImpl : TeldaTor.DataObjects.tools.workbench.model.Logger
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used. Both error overloads that take an
        /// exception check it before writing to the error list, so such a logger writes to the
        /// console only.
        /// </summary>
        private readonly BuildOutput loggerOutput;

        public LoggerImpl()
        {
            loggerOutput = null;
        }

        public LoggerImpl(Project project)
        {
            // The project's DTE object is cast to _DTE, and that cast has to succeed for the
            // BuildOutput to be created.
            loggerOutput = new BuildOutput((_DTE)project.DTE);
        }

        #region Logger Members

        /// <summary>
        /// Plain message errors reach only the console, even when an error list output exists.
        /// </summary>
        public void error(string message)
        {
            System.Console.WriteLine(message);
        }
        public void error(Exception t)
        {
            System.Console.WriteLine(t);
            if (loggerOutput != null)
            {
                ArrayList data = new ArrayList();
                data.Add(t);
                loggerOutput.WriteErrorList(data);
            }
        }
        public void error(string message, Exception t)
        {
            System.Console.WriteLine(message + " : " + t);
            // Only the message text goes into the error list here; the exception appears only in
            // the console line, which joins both with " : ".
            if (loggerOutput != null)
            {
                ArrayList data = new ArrayList();
                data.Add(message);
                loggerOutput.WriteErrorList(data);
            }
        }

        public void warn(string message)
        {
            System.Console.WriteLine(message);
        }
        public void warn(Exception t)
        {
            System.Console.WriteLine(t);
        }
       
        public void info(string message)
        {
            System.Console.WriteLine(message);
        }
        
        public void status(string message)
        {
            System.Console.WriteLine(message);
        }



        #endregion
    }
}
