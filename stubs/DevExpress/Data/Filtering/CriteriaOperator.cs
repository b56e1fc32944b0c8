// Stand-in for DevExpress (DevExpress.Data.Filtering): filter criteria as a tree of operators, read from
// and written to the criteria text language, e.g. [Amount] > 100.0m And Contains([Name], 'x').
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DevExpress.Data.Filtering
{
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Like, BitwiseAnd, BitwiseOr, BitwiseXor, Divide, Modulo, Multiply, Plus, Minus }
    public enum UnaryOperatorType { BitwiseNot, Plus, Minus, Not, IsNull }
    public enum GroupOperatorType { And, Or }
    /// <summary>
    /// Lists only part of the real enum, which also has members such as AddDays and GetHour. A
    /// function name missing here does not match any member, so the parser reads it as a custom
    /// function instead.
    /// </summary>
    public enum FunctionOperatorType
    {
        None, Custom, CustomNonDeterministic, Iif, IsNull, IsNullOrEmpty, Trim, Len, Substring, Upper, Lower, Concat, Ascii, Char, ToStr, Replace,
        Reverse, Insert, CharIndex, Remove, Abs, Sqrt, Round, Floor, Ceiling, StartsWith, EndsWith, Contains, ToInt, ToLong, ToFloat, ToDouble, ToDecimal,
        LocalDateTimeToday, LocalDateTimeNow, Now, Today, GetDate, GetYear, GetMonth, GetDay
    }

    public interface ICriteriaVisitor<T>
    {
        T Visit(BetweenOperator theOperator);
        T Visit(BinaryOperator theOperator);
        T Visit(UnaryOperator theOperator);
        T Visit(InOperator theOperator);
        T Visit(GroupOperator theOperator);
        T Visit(OperandValue theOperand);
        T Visit(FunctionOperator theOperator);
    }

    public interface IClientCriteriaVisitor<T> : ICriteriaVisitor<T>
    {
        T Visit(OperandProperty theOperand);
    }

    public abstract class CriteriaOperator
    {
        public abstract T Accept<T>(ICriteriaVisitor<T> visitor);

        /// <summary>Reads criteria text; ? marks are filled from the parameters in turn. Empty text gives null.</summary>
        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            return string.IsNullOrWhiteSpace(criteria) ? null : new CriteriaParser(criteria, parameters).ParseAll();
        }

        public static string ToString(CriteriaOperator criteria) { return ReferenceEquals(criteria, null) ? string.Empty : criteria.ToString(); }

        public string LegacyToString() { return ToString(); }

        public static CriteriaOperator And(params CriteriaOperator[] operands) { return GroupOperator.Combine(GroupOperatorType.And, operands); }
        public static CriteriaOperator Or(params CriteriaOperator[] operands) { return GroupOperator.Combine(GroupOperatorType.Or, operands); }

        internal abstract string ToText();
        public override string ToString() { return ToText(); }

        internal static string Wrap(CriteriaOperator operand)
        {
            string text = operand.ToText();
            return operand is GroupOperator || operand is BinaryOperator || operand is BetweenOperator || operand is InOperator ? "(" + text + ")" : text;
        }
    }

    public static class CriteriaOperatorExtensions
    {
        public static bool ReferenceEqualsNull(this CriteriaOperator criteria) { return ReferenceEquals(criteria, null); }
    }

    public class CriteriaOperatorCollection : List<CriteriaOperator>
    {
        public CriteriaOperatorCollection() { }
        public CriteriaOperatorCollection(IEnumerable<CriteriaOperator> operands) : base(operands) { }
    }

    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty() { }
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor)
        {
            var client = visitor as IClientCriteriaVisitor<T>;
            if (client == null) throw new InvalidOperationException("The visitor does not visit properties.");
            return client.Visit(this);
        }
        internal override string ToText() { return "[" + PropertyName + "]"; }
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue() { }
        public OperandValue(object value) { Value = value; }
        public virtual object Value { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }

        internal override string ToText()
        {
            var value = Value;
            if (value == null) return "?";
            if (value is string) return "'" + ((string)value).Replace("'", "''") + "'";
            if (value is bool) return (bool)value ? "True" : "False";
            if (value is DateTime) return "#" + ((DateTime)value).ToString("yyyy-MM-dd" + (((DateTime)value).TimeOfDay.Ticks == 0 ? "" : " HH:mm:ss"), CultureInfo.InvariantCulture) + "#";
            if (value is Guid) return "{" + value + "}";
            if (value is decimal) return ((decimal)value).ToString(CultureInfo.InvariantCulture) + "m";
            if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is float) return ((float)value).ToString("R", CultureInfo.InvariantCulture) + "f";
            if (value is long) return ((long)value).ToString(CultureInfo.InvariantCulture) + "L";
            if (value is Enum) return Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    public class ConstantValue : OperandValue
    {
        public ConstantValue() { }
        public ConstantValue(object value) : base(value) { }
    }

    public class BinaryOperator : CriteriaOperator
    {
        static readonly Dictionary<BinaryOperatorType, string> symbols = new Dictionary<BinaryOperatorType, string>
        {
            { BinaryOperatorType.Equal, "=" }, { BinaryOperatorType.NotEqual, "<>" }, { BinaryOperatorType.Greater, ">" },
            { BinaryOperatorType.Less, "<" }, { BinaryOperatorType.LessOrEqual, "<=" }, { BinaryOperatorType.GreaterOrEqual, ">=" },
            { BinaryOperatorType.Like, "Like" }, { BinaryOperatorType.BitwiseAnd, "&" }, { BinaryOperatorType.BitwiseOr, "|" },
            { BinaryOperatorType.BitwiseXor, "^" }, { BinaryOperatorType.Divide, "/" }, { BinaryOperatorType.Modulo, "%" },
            { BinaryOperatorType.Multiply, "*" }, { BinaryOperatorType.Plus, "+" }, { BinaryOperatorType.Minus, "-" }
        };

        public BinaryOperator() { }
        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type)
        {
            LeftOperand = leftOperand; RightOperand = rightOperand; OperatorType = type;
        }
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type) : this(new OperandProperty(propertyName), new OperandValue(value), type) { }
        public BinaryOperator(string propertyName, object value) : this(propertyName, value, BinaryOperatorType.Equal) { }

        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
        internal override string ToText() { return Wrap(LeftOperand) + " " + symbols[OperatorType] + " " + Wrap(RightOperand); }
        internal static bool TryGet(string symbol, out BinaryOperatorType type)
        {
            foreach (var pair in symbols) if (string.Equals(pair.Value, symbol, StringComparison.OrdinalIgnoreCase)) { type = pair.Key; return true; }
            type = BinaryOperatorType.Equal;
            return false;
        }
    }

    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator() { }
        public UnaryOperator(UnaryOperatorType operatorType, CriteriaOperator operand) { OperatorType = operatorType; Operand = operand; }
        public UnaryOperator(UnaryOperatorType operatorType, string propertyName) : this(operatorType, new OperandProperty(propertyName)) { }
        public CriteriaOperator Operand { get; set; }
        public UnaryOperatorType OperatorType { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
        internal override string ToText()
        {
            switch (OperatorType)
            {
                case UnaryOperatorType.Not: return "Not " + Wrap(Operand);
                case UnaryOperatorType.IsNull: return Wrap(Operand) + " Is Null";
                case UnaryOperatorType.Minus: return "-" + Wrap(Operand);
                case UnaryOperatorType.Plus: return "+" + Wrap(Operand);
                default: return "~" + Wrap(Operand);
            }
        }
    }

    public class GroupOperator : CriteriaOperator
    {
        readonly CriteriaOperatorCollection operands = new CriteriaOperatorCollection();

        public GroupOperator() { }
        public GroupOperator(params CriteriaOperator[] operands) : this(GroupOperatorType.And, operands) { }
        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands) : this(type, (IEnumerable<CriteriaOperator>)operands) { }
        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type;
            this.operands.AddRange(operands.Where(o => !ReferenceEquals(o, null)));
        }

        public GroupOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get { return operands; } }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
        internal override string ToText() { return string.Join(OperatorType == GroupOperatorType.And ? " And " : " Or ", operands.Select(Wrap)); }

        /// <summary>The operands joined by the operator; null when none, the operand itself when one.</summary>
        public static CriteriaOperator Combine(GroupOperatorType type, params CriteriaOperator[] operands)
        {
            var list = operands.Where(o => !ReferenceEquals(o, null)).ToList();
            return list.Count == 0 ? null : list.Count == 1 ? list[0] : new GroupOperator(type, list);
        }
    }

    public class FunctionOperator : CriteriaOperator
    {
        readonly CriteriaOperatorCollection operands = new CriteriaOperatorCollection();

        public FunctionOperator() { }
        public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands) : this(type, (IEnumerable<CriteriaOperator>)operands) { }
        public FunctionOperator(FunctionOperatorType type, IEnumerable<CriteriaOperator> operands) { OperatorType = type; this.operands.AddRange(operands); }
        public FunctionOperator(string customFunctionName, params CriteriaOperator[] operands)
            : this(FunctionOperatorType.Custom, new CriteriaOperator[] { new OperandValue(customFunctionName) }.Concat(operands)) { }

        public FunctionOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get { return operands; } }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }

        internal override string ToText()
        {
            if (OperatorType == FunctionOperatorType.Custom || OperatorType == FunctionOperatorType.CustomNonDeterministic)
                return Convert.ToString(((OperandValue)operands[0]).Value) + "(" + string.Join(", ", operands.Skip(1).Select(o => o.ToText())) + ")";
            return OperatorType + "(" + string.Join(", ", operands.Select(o => o.ToText())) + ")";
        }
    }

    public class InOperator : CriteriaOperator
    {
        readonly CriteriaOperatorCollection operands = new CriteriaOperatorCollection();
        public InOperator() { }
        public InOperator(CriteriaOperator leftOperand, IEnumerable<CriteriaOperator> operands) { LeftOperand = leftOperand; this.operands.AddRange(operands); }
        public InOperator(string propertyName, System.Collections.IEnumerable values)
            : this(new OperandProperty(propertyName), values.Cast<object>().Select(v => (CriteriaOperator)new OperandValue(v))) { }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperatorCollection Operands { get { return operands; } }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
        internal override string ToText() { return Wrap(LeftOperand) + " In (" + string.Join(", ", operands.Select(o => o.ToText())) + ")"; }
    }

    public class BetweenOperator : CriteriaOperator
    {
        public BetweenOperator() { }
        public BetweenOperator(CriteriaOperator testExpression, CriteriaOperator beginExpression, CriteriaOperator endExpression)
        {
            TestExpression = testExpression; BeginExpression = beginExpression; EndExpression = endExpression;
        }
        public BetweenOperator(string propertyName, object begin, object end) : this(new OperandProperty(propertyName), new OperandValue(begin), new OperandValue(end)) { }
        public CriteriaOperator TestExpression { get; set; }
        public CriteriaOperator BeginExpression { get; set; }
        public CriteriaOperator EndExpression { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
        internal override string ToText() { return Wrap(TestExpression) + " Between(" + BeginExpression.ToText() + ", " + EndExpression.ToText() + ")"; }
    }

    /// <summary>Reads the criteria language: Or binds loosest, then And, Not, comparisons, + and -, * / and %.</summary>
    class CriteriaParser
    {
        readonly string text;
        readonly object[] parameters;
        int pos, parameterIndex;

        public CriteriaParser(string text, object[] parameters) { this.text = text; this.parameters = parameters ?? new object[0]; }

        public CriteriaOperator ParseAll()
        {
            var result = ParseOr();
            SkipSpace();
            if (pos < text.Length) throw Error("Unexpected '" + text.Substring(pos) + "'");
            return result;
        }

        /// <summary>
        /// Parse errors come out as FormatException in this stub. The real parser throws
        /// CriteriaParserException, so a handler that catches only that type will not see these
        /// errors.
        /// </summary>
        FormatException Error(string message) { return new FormatException(message + " at position " + pos + " of the criteria '" + text + "'."); }

        void SkipSpace() { while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++; }

        bool TryWord(string word)
        {
            SkipSpace();
            if (string.Compare(text, pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
            int end = pos + word.Length;
            if (char.IsLetter(word[0]) && end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_')) return false;
            pos = end;
            return true;
        }

        void Expect(string word) { if (!TryWord(word)) throw Error("Expected '" + word + "'"); }

        CriteriaOperator ParseOr()
        {
            var operands = new List<CriteriaOperator> { ParseAnd() };
            while (TryWord("Or") || TryWord("||")) operands.Add(ParseAnd());
            return operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.Or, operands);
        }

        CriteriaOperator ParseAnd()
        {
            var operands = new List<CriteriaOperator> { ParseNot() };
            while (TryWord("And") || TryWord("&&")) operands.Add(ParseNot());
            return operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.And, operands);
        }

        CriteriaOperator ParseNot()
        {
            if (TryWord("Not") || (Peek('!') && !PeekAt(1, '='))) { if (text[pos] == '!') pos++; return new UnaryOperator(UnaryOperatorType.Not, ParseNot()); }
            return ParseComparison();
        }

        bool Peek(char c) { SkipSpace(); return pos < text.Length && text[pos] == c; }
        bool PeekAt(int offset, char c) { return pos + offset < text.Length && text[pos + offset] == c; }

        CriteriaOperator ParseComparison()
        {
            var left = ParseAdditive();
            SkipSpace();
            foreach (var symbol in new[] { "<>", "!=", "==", "<=", ">=", "=", "<", ">" })
            {
                if (string.Compare(text, pos, symbol, 0, symbol.Length, StringComparison.Ordinal) != 0) continue;
                pos += symbol.Length;
                var type = symbol == "!=" ? BinaryOperatorType.NotEqual : symbol == "==" ? BinaryOperatorType.Equal : Lookup(symbol);
                return new BinaryOperator(left, ParseAdditive(), type);
            }
            if (TryWord("Like")) return new BinaryOperator(left, ParseAdditive(), BinaryOperatorType.Like);
            if (TryWord("Is"))
            {
                bool not = TryWord("Not");
                Expect("Null");
                CriteriaOperator isNull = new UnaryOperator(UnaryOperatorType.IsNull, left);
                return not ? new UnaryOperator(UnaryOperatorType.Not, isNull) : isNull;
            }
            if (TryWord("In"))
            {
                Expect("(");
                var values = ParseList(")");
                return new InOperator(left, values);
            }
            if (TryWord("Between"))
            {
                Expect("(");
                var bounds = ParseList(")");
                if (bounds.Count != 2) throw Error("Between needs two values");
                return new BetweenOperator(left, bounds[0], bounds[1]);
            }
            return left;
        }

        static BinaryOperatorType Lookup(string symbol)
        {
            BinaryOperatorType type;
            BinaryOperator.TryGet(symbol, out type);
            return type;
        }

        List<CriteriaOperator> ParseList(string close)
        {
            var items = new List<CriteriaOperator>();
            if (TryWord(close)) return items;
            do items.Add(ParseOr()); while (TryWord(","));
            Expect(close);
            return items;
        }

        CriteriaOperator ParseAdditive()
        {
            var left = ParseMultiplicative();
            while (true)
            {
                SkipSpace();
                if (pos < text.Length && (text[pos] == '+' || text[pos] == '-'))
                {
                    var type = text[pos++] == '+' ? BinaryOperatorType.Plus : BinaryOperatorType.Minus;
                    left = new BinaryOperator(left, ParseMultiplicative(), type);
                }
                else return left;
            }
        }

        CriteriaOperator ParseMultiplicative()
        {
            var left = ParseUnary();
            while (true)
            {
                SkipSpace();
                if (pos < text.Length && "*/%".IndexOf(text[pos]) >= 0)
                {
                    char c = text[pos++];
                    left = new BinaryOperator(left, ParseUnary(), c == '*' ? BinaryOperatorType.Multiply : c == '/' ? BinaryOperatorType.Divide : BinaryOperatorType.Modulo);
                }
                else return left;
            }
        }

        CriteriaOperator ParseUnary()
        {
            SkipSpace();
            if (pos < text.Length && text[pos] == '-' && !(pos + 1 < text.Length && char.IsDigit(text[pos + 1]))) { pos++; return new UnaryOperator(UnaryOperatorType.Minus, ParseUnary()); }
            return ParsePrimary();
        }

        CriteriaOperator ParsePrimary()
        {
            SkipSpace();
            if (pos >= text.Length) throw Error("Unexpected end");
            char c = text[pos];
            if (c == '(') { pos++; var inner = ParseOr(); Expect(")"); return inner; }
            // Reads only a plain bracketed name up to the first closing bracket. The real language
            // also allows collection aggregates such as [Orders][[Amount] > 0].Count(), and this
            // parser cannot read them.
            if (c == '[')
            {
                int end = text.IndexOf(']', pos);
                if (end < 0) throw Error("Unclosed property name");
                var name = text.Substring(pos + 1, end - pos - 1);
                pos = end + 1;
                return new OperandProperty(name);
            }
            if (c == '\'') return new OperandValue(ReadString());
            if (c == '#')
            {
                int end = text.IndexOf('#', pos + 1);
                if (end < 0) throw Error("Unclosed date");
                var date = DateTime.Parse(text.Substring(pos + 1, end - pos - 1), CultureInfo.InvariantCulture);
                pos = end + 1;
                return new OperandValue(date);
            }
            // A ? takes the next positional parameter, or null once the parameters run out. The
            // real language also has named parameters written as ?Name, which this parser does not
            // read, so text that uses them fails to parse here.
            if (c == '?') { pos++; return new OperandValue(parameterIndex < parameters.Length ? parameters[parameterIndex++] : null); }
            if (c == '{')
            {
                int end = text.IndexOf('}', pos);
                var guid = new Guid(text.Substring(pos + 1, end - pos - 1));
                pos = end + 1;
                return new OperandValue(guid);
            }
            if (char.IsDigit(c) || c == '-' || c == '.') return new OperandValue(ReadNumber());
            if (char.IsLetter(c) || c == '_')
            {
                int start = pos;
                while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '.')) pos++;
                var word = text.Substring(start, pos - start);
                if (Peek('('))
                {
                    pos++;
                    var arguments = ParseList(")");
                    FunctionOperatorType function;
                    if (Enum.TryParse(word, true, out function) && function != FunctionOperatorType.Custom && function != FunctionOperatorType.None)
                        return new FunctionOperator(function, arguments);
                    return new FunctionOperator(word, arguments.ToArray());
                }
                if (string.Equals(word, "True", StringComparison.OrdinalIgnoreCase)) return new OperandValue(true);
                if (string.Equals(word, "False", StringComparison.OrdinalIgnoreCase)) return new OperandValue(false);
                if (string.Equals(word, "Null", StringComparison.OrdinalIgnoreCase)) return new OperandValue(null);
                return new OperandProperty(word);
            }
            throw Error("Unexpected '" + c + "'");
        }

        string ReadString()
        {
            var result = new StringBuilder();
            pos++;
            while (pos < text.Length)
            {
                if (text[pos] == '\'')
                {
                    if (pos + 1 < text.Length && text[pos + 1] == '\'') { result.Append('\''); pos += 2; continue; }
                    pos++;
                    return result.ToString();
                }
                result.Append(text[pos++]);
            }
            throw Error("Unclosed string");
        }

        object ReadNumber()
        {
            int start = pos;
            if (text[pos] == '-') pos++;
            while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.' || text[pos] == 'e' || text[pos] == 'E')) pos++;
            var digits = text.Substring(start, pos - start);
            char suffix = pos < text.Length ? char.ToLowerInvariant(text[pos]) : '\0';
            var culture = CultureInfo.InvariantCulture;
            switch (suffix)
            {
                case 'm': pos++; return decimal.Parse(digits, NumberStyles.Float, culture);
                case 'f': pos++; return float.Parse(digits, NumberStyles.Float, culture);
                case 'l': pos++; return long.Parse(digits, culture);
                case 'd': pos++; return double.Parse(digits, NumberStyles.Float, culture);
            }
            if (digits.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0) return double.Parse(digits, NumberStyles.Float, culture);
            int number;
            return int.TryParse(digits, NumberStyles.Integer, culture, out number) ? (object)number : long.Parse(digits, culture);
        }
    }
}
