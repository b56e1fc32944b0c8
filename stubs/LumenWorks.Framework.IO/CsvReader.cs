// Stand-in for LumenWorks.Framework.IO.Csv.CsvReader (LumenWorks CSV reader, no package served): the members
// the CSV importers call. The parsing itself is handed on to the served CsvHelper package.
using System;
using System.Globalization;
using System.IO;
using CsvHelper;
using CsvHelper.Configuration;

namespace LumenWorks.Framework.IO.Csv
{
    /// <summary>
    /// Forward-only reader of a delimited file. With hasHeaders the first record names the fields, and
    /// fields can then be read by name; lines starting with the comment character and blank lines are
    /// skipped.
    /// </summary>
    public class CsvReader : IDisposable
    {
        private readonly CsvParser _parser;
        private readonly bool _hasHeaders;
        private string[] _headers;
        private string[] _pending;
        private string[] _record;
        private bool _initialized;
        private long _currentRecordIndex = -1;

        public CsvReader(TextReader reader, bool hasHeaders, char delimiter, char quote, char escape, char comment, bool trimSpaces)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            CsvConfiguration configuration = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                Delimiter = delimiter.ToString(),
                Quote = quote,
                Escape = escape,
                Comment = comment,
                AllowComments = true,
                HasHeaderRecord = hasHeaders,
                IgnoreBlankLines = true,
                TrimOptions = trimSpaces ? TrimOptions.Trim : TrimOptions.None,
                BadDataFound = null,
            };
            _parser = new CsvParser(reader, configuration);
            _hasHeaders = hasHeaders;
        }

        /// <summary>Number of fields of a record, taken from the first record of the file.</summary>
        public int FieldCount
        {
            get
            {
                EnsureInitialized();
                return _headers != null ? _headers.Length : _pending != null ? _pending.Length : 0;
            }
        }

        /// <summary>Zero-based index of the current data record; -1 before the first one is read.</summary>
        public long CurrentRecordIndex
        {
            get { return _currentRecordIndex; }
        }

        /// <summary>The field names of the header record; empty when the file has no headers.</summary>
        public string[] GetFieldHeaders()
        {
            EnsureInitialized();
            return _headers != null ? (string[])_headers.Clone() : new string[0];
        }

        /// <summary>Moves to the next data record; false at the end of the file.</summary>
        public bool ReadNextRecord()
        {
            EnsureInitialized();
            if (_pending != null)
            {
                _record = _pending;
                _pending = null;
            }
            else if (_parser.Read())
            {
                _record = _parser.Record;
            }
            else
            {
                _record = null;
                return false;
            }

            _currentRecordIndex++;
            return true;
        }

        /// <summary>The field of the current record under the given header.</summary>
        public string this[string field]
        {
            get
            {
                if (_record == null)
                {
                    throw new InvalidOperationException("No current record: call ReadNextRecord first.");
                }

                int index = _headers == null ? -1 : Array.IndexOf(_headers, field);
                if (index < 0)
                {
                    throw new ArgumentException("'" + field + "' is not a field header.", "field");
                }

                return index < _record.Length ? _record[index] : null;
            }
        }

        public void Dispose()
        {
            _parser.Dispose();
        }

        private void EnsureInitialized()
        {
            if (_initialized)
            {
                return;
            }

            _initialized = true;
            if (_parser.Read())
            {
                if (_hasHeaders)
                {
                    _headers = _parser.Record;
                }
                else
                {
                    _pending = _parser.Record;
                }
            }
        }
    }
}
