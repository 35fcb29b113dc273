// Stand-in for the QWhale syntax editor, which is not served here: SyntaxEdit shows its text in a
// read-only-capable text box without highlighting; the parser only holds what the designers set.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QWhale.Syntax
{
	[Flags]
	public enum SyntaxOptions
	{
		None = 0,
		Outline = 1,
		Outlining = Outline,
		SmartIndent = 2,
		CodeCompletion = 4,
		CheckErrors = 8,
		CreateCompletionList = 16,
		CorrectText = 32
	}
}

namespace QWhale.Syntax.Parsers
{
	public class MSSQLParser
	{
		public char[] CodeCompletionChars { get; set; }
		public int DefaultState { get; set; }
		public QWhale.Syntax.SyntaxOptions Options { get; set; }
		public string XmlScheme { get; set; }
	}
}

namespace QWhale.Editor
{
	public class SyntaxEdit : TextBox
	{
		public SyntaxEdit(IContainer container)
		{
			container.Add(this);
			Multiline = true;
			ScrollBars = ScrollBars.Both;
		}

		public bool Readonly
		{
			get { return ReadOnly; }
			set { ReadOnly = value; }
		}

		public QWhale.Syntax.Parsers.MSSQLParser Lexer { get; set; }

		public bool SyntaxErrorsHints { get; set; }
	}
}
