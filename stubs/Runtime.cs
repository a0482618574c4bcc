// Stand-in for the outside parsing runtime that src/ imports (namespaces Nemerle.Peg, Nemerle.Core
// and Nemerle.Builtins). No registry here serves it, so this file holds only the members that the
// project calls, each doing its real work.

namespace Nemerle.Peg
{
  /// <summary>The span [StartPos, EndPos) of a match; new NToken() is the empty token.</summary>
  public struct NToken
  {
    public NToken(int startPos, int endPos)
    {
      StartPos = startPos;
      EndPos = endPos;
    }

    public int StartPos { get; }
    public int EndPos { get; }
  }

  /// <summary>The text being parsed and the name of the file it came from.</summary>
  public class SourceSnapshot
  {
    public SourceSnapshot(string text, string fileName = "")
    {
      Text = text;
      FileName = fileName;
    }

    public string Text { get; }
    public string FileName { get; }
  }

  /// <summary>A span [StartPos, EndPos) of a source's text.</summary>
  public struct Location
  {
    public Location(SourceSnapshot source, int startPos, int endPos)
    {
      Source = source;
      StartPos = startPos;
      EndPos = endPos;
    }

    public SourceSnapshot Source { get; }
    public int StartPos { get; }
    public int EndPos { get; }
  }

  /// <summary>The base of every tree node that has a place in the text.</summary>
  public class Located
  {
    public Location Location { get; set; }
    public int StartPos => Location.StartPos;
    public int EndPos => Location.EndPos;
  }
}

namespace Nemerle.Core
{
  /// <summary>An optional value: Some holds one, None holds none.</summary>
  public abstract class option<T>
  {
    public sealed class Some : option<T>
    {
      public Some(T value) { Value = value; }
      public T Value { get; }
    }

    public sealed class None : option<T>
    {
      public static readonly None _N_constant_object = new None();
    }
  }
}

namespace Nemerle.Builtins
{
  /// <summary>A pair of values.</summary>
  public class Tuple<T0, T1>
  {
    public Tuple(T0 item1, T1 item2)
    {
      Item1 = item1;
      Item2 = item2;
    }

    public T0 Item1 { get; }
    public T1 Item2 { get; }
  }
}
