// Stand-in for the filter parser library Parser.dll, which no package registry serves.
// It holds only what TG-RenreTra calls: a lexer, an LL parser that builds a filter expression,
// and the interfaces through which the expression reads the sensor being tested.
// Language: NAME op VALUE with op one of = <> < > <= >=, joined by and / or / not (any case)
// and parentheses; "and" binds tighter than "or".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Parser
{
	/// <summary>An object a filter can be tested on; ids come from IPropertyFinder.GetId.</summary>
	public interface ITestable
	{
		string GetString(int id);
		int GetInteger(int id);
	}

	/// <summary>Maps a property name of the filter to an id, and tells whether it is a string.</summary>
	public interface IPropertyFinder
	{
		int GetId(string name, out bool isString);
	}

	public class PropertyNotFoundException : Exception
	{
		public PropertyNotFoundException() : base("Property not found.") { }
		public PropertyNotFoundException(string message) : base(message) { }
	}

	public interface IExpression<T>
	{
		bool TestValidity(T obj);
	}

	/// <summary>Splits a filter text into words, comparison operators and parentheses.</summary>
	public class LexAnalyzer
	{
		internal List<string> Tokens = new List<string>();

		internal static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || "_.-/·".IndexOf(c) >= 0;

		public void Parse(string text)
		{
			Tokens.Clear();
			int i = 0;
			while (i < text.Length)
			{
				char c = text[i];
				if (char.IsWhiteSpace(c)) { i++; continue; }
				int start = i;
				if (IsWordChar(c))
					while (i < text.Length && IsWordChar(text[i])) i++;
				else if (c == '(' || c == ')' || c == '=')
					i++;
				else if (c == '<' || c == '>')
					i += (i + 1 < text.Length && (text[i + 1] == '=' || (c == '<' && text[i + 1] == '>'))) ? 2 : 1;
				else
					throw new FormatException($"Unexpected character '{c}' at position {i + 1} in filter \"{text}\".");
				Tokens.Add(text.Substring(start, i - start));
			}
			if (Tokens.Count == 0)
				throw new FormatException("The filter is empty.");
		}
	}

	/// <summary>Builds an expression tree from the lexer's tokens (recursive descent).</summary>
	public class LLAnalyzer<T> where T : ITestable
	{
		static readonly string[] ops = { "=", "<>", "<", ">", "<=", ">=" };
		readonly List<string> tokens;
		readonly IPropertyFinder finder;
		int pos;

		public LLAnalyzer(LexAnalyzer lexer, IPropertyFinder finder)
		{
			tokens = lexer.Tokens;
			this.finder = finder;
		}

		public IExpression<T> Analyze()
		{
			pos = 0;
			var expr = ParseOr();
			if (pos < tokens.Count)
				throw new FormatException($"Unexpected \"{tokens[pos]}\" after \"{expr}\".");
			return expr;
		}

		string Peek => pos < tokens.Count ? tokens[pos] : null;

		bool TakeKeyword(string kw)
		{
			if (!string.Equals(Peek, kw, StringComparison.OrdinalIgnoreCase)) return false;
			pos++;
			return true;
		}

		string Take(string what)
		{
			if (Peek == null) throw new FormatException($"The filter ends where {what} is expected.");
			return tokens[pos++];
		}

		IExpression<T> ParseOr()
		{
			var left = ParseAnd();
			while (TakeKeyword("or")) left = new Junction(left, ParseAnd(), false);
			return left;
		}

		IExpression<T> ParseAnd()
		{
			var left = ParseNot();
			while (TakeKeyword("and")) left = new Junction(left, ParseNot(), true);
			return left;
		}

		IExpression<T> ParseNot()
		{
			if (TakeKeyword("not")) return new Negation(ParseNot());
			if (Peek == "(")
			{
				pos++;
				var inner = ParseOr();
				if (Take("')'") != ")") throw new FormatException($"Missing ')' after \"{inner}\".");
				return inner;
			}
			string name = Take("a property name");
			if (!LexAnalyzer.IsWordChar(name[0])) throw new FormatException($"A property name is expected instead of \"{name}\".");
			string op = Take("a comparison operator");
			if (!ops.Contains(op)) throw new FormatException($"A comparison operator (= <> < > <= >=) is expected after {name} instead of \"{op}\".");
			string value = Take("a value");
			if (!LexAnalyzer.IsWordChar(value[0])) throw new FormatException($"A value is expected after {name} {op} instead of \"{value}\".");
			int id = finder.GetId(name, out bool isString);
			if (isString) return new Comparison(name, id, op, value, 0);
			bool hex = value.StartsWith("0x", StringComparison.OrdinalIgnoreCase);
			if (!int.TryParse(hex ? value.Substring(2) : value, hex ? NumberStyles.HexNumber : NumberStyles.Integer, CultureInfo.InvariantCulture, out int num))
				throw new FormatException($"{name} takes a number, not \"{value}\".");
			return new Comparison(name, id, op, null, num);
		}

		class Comparison : IExpression<T>
		{
			readonly string name, op, text;
			readonly int id, num;

			public Comparison(string name, int id, string op, string text, int num)
			{
				this.name = name; this.id = id; this.op = op; this.text = text; this.num = num;
			}

			public bool TestValidity(T obj)
			{
				int c = text != null
					? string.Compare(obj.GetString(id) ?? string.Empty, text, StringComparison.OrdinalIgnoreCase)
					: obj.GetInteger(id).CompareTo(num);
				switch (op)
				{
					case "=":  return c == 0;
					case "<>": return c != 0;
					case "<":  return c < 0;
					case ">":  return c > 0;
					case "<=": return c <= 0;
					default:   return c >= 0;
				}
			}

			public override string ToString() => $"{name} {op} {text ?? num.ToString()}";
		}

		class Junction : IExpression<T>
		{
			readonly IExpression<T> left, right;
			readonly bool isAnd;

			public Junction(IExpression<T> left, IExpression<T> right, bool isAnd)
			{
				this.left = left; this.right = right; this.isAnd = isAnd;
			}

			public bool TestValidity(T obj) => isAnd ? left.TestValidity(obj) && right.TestValidity(obj) : left.TestValidity(obj) || right.TestValidity(obj);

			public override string ToString() => $"({left} {(isAnd ? "and" : "or")} {right})";
		}

		class Negation : IExpression<T>
		{
			readonly IExpression<T> inner;

			public Negation(IExpression<T> inner) { this.inner = inner; }

			public bool TestValidity(T obj) => !inner.TestValidity(obj);

			public override string ToString() => $"not {inner}";
		}
	}
}
