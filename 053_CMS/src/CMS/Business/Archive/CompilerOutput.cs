/*
 * Holds one compiler diagnostic (an error or warning kind, a source and a message) and offers
 * static helpers that scan a list of diagnostics by kind. Instances cannot be changed after
 * construction. Equality and hashing use only the source string, so two outputs with the same
 * source are equal whatever their kind or message, and an output also equals a plain string that
 * matches its source. The Has helpers stop at the first match, the Get helpers build a new list in
 * input order, and all of them treat a null list as empty.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Archive
{
    [Serializable]
    public class CompilerOutput : ICompilerOutput
    {
        private CompilerOutputType type = CompilerOutputType.Error;
        private string source = string.Empty;
        private string message = string.Empty;

        public CompilerOutput(CompilerOutputType type, string source, string message)
        {
            this.type = type;
            this.source = source;
            this.message = message;
        }

        public CompilerOutputType OutputType
        {
            get { return type; }
        }

        public string Source
        {
            get { return source; }
        }

        public string Message
        {
            get { return message; }
        }

        public override string ToString()
        {
            // Tab-separated with brackets: for example, Error with source "a.doc" and message "bad
            // tag" gives "Error\t[a.doc]\t[bad tag]".
            return string.Format("{0}\t[{1}]\t[{2}]", type.ToString(), source, message);
        }

        public override bool Equals(object obj)
        {
            // Only the other object's Source is compared; OutputType and Message play no part.
            if (obj is ICompilerOutput)
            {
                return (obj as ICompilerOutput).Source.Equals(source);
            }
            else if (obj is string)
            {
                // An output equals a string that holds the same source, but string.Equals(output)
                // stays false, because a string only equals another string.
                return obj.Equals(source);
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Hashes the same field that Equals compares, so outputs that are equal also hash
            // alike when used as dictionary or set keys.
            return source.GetHashCode();
        }

        /// <summary>
        /// Shortcut for HasOutputType with the Error kind.
        /// </summary>
        public static bool HasErrors(List<ICompilerOutput> outputs)
        {
            if (outputs == null)
            {
                return false;
            }

            return HasOutputType(outputs, CompilerOutputType.Error);
        }

        public static bool HasWarnings(List<ICompilerOutput> outputs)
        {
            if (outputs == null)
            {
                return false;
            }

            return HasOutputType(outputs, CompilerOutputType.Warning);
        }

        /// <summary>
        /// Linear scan that returns true at the first output of the given kind; an empty or null
        /// list gives false.
        /// </summary>
        public static bool HasOutputType(List<ICompilerOutput> outputs, CompilerOutputType outputType)
        {
            if (outputs == null)
            {
                return false;
            }

            foreach (ICompilerOutput output in outputs)
            {
                if (output.OutputType == outputType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a new empty list even for null input, so callers can iterate the result without
        /// checking for null.
        /// </summary>
        public static List<ICompilerOutput> GetErrors(List<ICompilerOutput> outputs)
        {
            if (outputs == null)
            {
                return new List<ICompilerOutput>();
            }

            return GetOutput(outputs, CompilerOutputType.Error);
        }

        public static List<ICompilerOutput> GetWarnings(List<ICompilerOutput> outputs)
        {
            if (outputs == null)
            {
                return new List<ICompilerOutput>();
            }

            return GetOutput(outputs, CompilerOutputType.Warning);
        }

        /// <summary>
        /// Filters into a new list in input order and leaves the input unchanged; for example,
        /// [Error a, Warning b, Error c] filtered on Error gives [a, c].
        /// </summary>
        public static List<ICompilerOutput> GetOutput(List<ICompilerOutput> outputs, CompilerOutputType outputType)
        {
            List<ICompilerOutput> ret = new List<ICompilerOutput>();
            if (outputs == null)
            {
                return ret;
            }

            foreach (ICompilerOutput output in outputs)
            {
                if (output.OutputType == outputType)
                {
                    ret.Add(output);
                }
            }

            return ret;
        }
    }
}
