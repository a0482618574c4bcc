// The library's example. "FILE.cs" prints the preprocessor elements of a C# file, one line each;
// "--expr TEXT" prints the expression tree of TEXT.
using System;
using System.IO;
using CSharpParser;
using Nemerle.Peg;

// Either parses the command-line text as an expression or splits a file into its preprocessor
// elements, and prints the result. With "--expr TEXT", a null from Parser.Parse means the text is
// not an expression, and a message is printed instead of a tree. Otherwise exactly one argument is
// required; any other count prints usage and exits with code 1. Each element prints its kind, its
// span and the one value it holds. After that come the furthest failure position and ids of that
// parse.
if (args.Length == 2 && args[0] == "--expr")
{
  var expr = new Parser().Parse(new SourceSnapshot(args[1]));
  Console.WriteLine(expr == null ? "not an expression: " + args[1] : expr.ToString());
  return;
}
if (args.Length != 1)
{
  Console.Error.WriteLine("usage: FILE.cs | --expr TEXT");
  Environment.Exit(1);
}

var preParser = new PreParser();
foreach (var element in preParser.Parse(new SourceSnapshot(File.ReadAllText(args[0]), args[0])))
{
  // Kinds with no value, such as Comment, ElseDirective and EndifDirective, fall to the empty
  // string. A #line file name is added in quotes only when FileName is non-null.
  string holds = element switch
  {
    IfDirective d => d.Condition.ToString(),
    ElifDirective d => d.Condition.ToString(),
    DefineDirective d => d.Symbol,
    UndefDirective d => d.Symbol,
    LineNumberDirective d => d.Line + (d.FileName == null ? "" : " \"" + d.FileName + "\""),
    ErrorDirective d => d.Message,
    WarningDirective d => d.Message,
    RegionDirective d => d.Title,
    EndregionDirective d => d.Title,
    PragmaDirective d => d.Text,
    InvalidDirective d => d.Text,
    DocComment d => d.Parts.Count + " part(s)",
    _ => ""
  };
  Console.WriteLine($"{element.GetType().Name} {element.StartPos}-{element.EndPos} {holds}");
}
// This must follow Parse, because it reports on the latest parse only.
var rollback = preParser.GetMaxRollbackPosAndIds();
Console.WriteLine($"max rollback: position {rollback.Item1}, ids [{string.Join(", ", rollback.Item2)}]");
