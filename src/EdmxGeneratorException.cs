/*
 * Exception that carries a message together with the list of EDM schema errors and warnings passed
 * to its constructor, readable and replaceable through ErrorsAndWarnings.
 */
using System;
using System.Collections.Generic;
using System.Data.Metadata.Edm;

namespace EdmGen.Lib
{
    public class EdmxGeneratorException : Exception
    {
        IList<EdmSchemaError> _errors;

        public EdmxGeneratorException(string message, IList<EdmSchemaError> errorsAndWarnings)
            : base(message)
        {
            _errors = errorsAndWarnings;
        }

        public IList<EdmSchemaError> ErrorsAndWarnings { 
            get => _errors;
            set => _errors = value; 
        }
    }
}
