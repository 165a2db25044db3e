// Stands in for the data-access runtime's exception types.
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess
{
    [Serializable]
    public class OpenAccessException : Exception
    {
        public OpenAccessException()
        {
        }

        public OpenAccessException(string message)
            : base(message)
        {
        }

        public OpenAccessException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>With <paramref name="fatal"/> set the exception marks an error the caller cannot go on after.</summary>
        public OpenAccessException(string message, bool fatal)
            : base(message)
        {
            this.IsFatal = fatal;
        }

        public bool IsFatal { get; private set; }

        /// <summary>Further errors collected with this one (null when there are none).</summary>
        public IList<Exception> InnerExceptions { get; set; }
    }
}

namespace Telerik.OpenAccess.Exceptions
{
    [Serializable]
    public class ConfigurationException : OpenAccessException
    {
        public enum ConfigErrorType
        {
            Unknown,
            CONFIG_FILE_NOT_FOUND,
            CONNECTION_ID_NOT_SET,
            FAILED_TO_WRITE_BACKEND_PROPS,
            FileNotFound,
            NO_DATASOURCE_NAME,
            NoAuthorization,
            PARSING_CONFIG_FILE,
            PathNotAccessible,
            UnauthorizedAccess,
        }

        public ConfigurationException(string message)
            : base(message)
        {
        }

        public ConfigurationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public ConfigurationException(string message, ConfigErrorType errorType)
            : base(message)
        {
            this.ErrorOccurred = errorType;
        }

        public ConfigurationException(string message, Exception innerException, ConfigErrorType errorType)
            : base(message, innerException)
        {
            this.ErrorOccurred = errorType;
        }

        public ConfigErrorType ErrorOccurred { get; private set; }
    }

    /// <summary>A metadata error with a message template; {3} is replaced by the class and {4} by the field name.</summary>
    [Serializable]
    public class MetadataException : OpenAccessException
    {
        private readonly string template;

        public MetadataException(int errorId, string message, Exception innerException)
            : base(message, innerException)
        {
            this.ErrorId = errorId;
            this.template = message;
        }

        public int ErrorId { get; private set; }

        public string ClassName { get; set; }

        public string FieldName { get; set; }

        public MetadataException Finish()
        {
            string text = this.template.Replace("{3}", this.ClassName).Replace("{4}", this.FieldName);
            return new MetadataException(this.ErrorId, text, this.InnerException) { ClassName = this.ClassName, FieldName = this.FieldName };
        }
    }

    [Serializable]
    public class BackendError
    {
        public BackendError(int code, string description)
        {
            this.Code = code;
            this.Description = description;
        }

        public int Code { get; private set; }

        public string Description { get; private set; }
    }

    [Serializable]
    public class DataStoreException : OpenAccessException
    {
        public DataStoreException(string message, Exception innerException, BackendError backendError)
            : base(message, innerException)
        {
            this.BackendError = backendError;
        }

        public BackendError BackendError { get; private set; }
    }

    [Serializable]
    public class SQLException : DataStoreException
    {
        public SQLException(string message, int errorCode)
            : base(message, null, new BackendError(errorCode, message))
        {
            this.ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }

    [Serializable]
    public class DatabaseNotFoundException : DataStoreException
    {
        public DatabaseNotFoundException(string message, Exception innerException)
            : base(message, innerException, null)
        {
        }
    }

    [Serializable]
    public class AuthorizationException : OpenAccessException
    {
    }

    /// <summary>Raised when no licence allows an operation.</summary>
    [Serializable]
    public class LicensingException : OpenAccessException
    {
    }
}
