/*
 * Node types for the expression trees that Parser builds, all carrying their text span through
 * Located. ToString brackets every operator and cast node, so the printed text shows how
 * precedence and cast ambiguity were resolved; the tests compare against exactly these strings.
 * Type nodes derive from Expr, so a cast target or a query variable type is held as an Expr.
 * Identifier, CastOperator and QueryExpr are Located but not Expr, so they appear only inside
 * other nodes.
 */
using System.Collections.Generic;

namespace CSharpParser
{
    /// <summary>An expression or a type; ToString prints it fully bracketed on one line.</summary>
    public abstract class Expr : Nemerle.Peg.Located
    {
    }

    /// <summary>A name, without its '@'.</summary>
    public class Identifier : Nemerle.Peg.Located
    {
        public Identifier(string name) { Name = name; }
        public string Name { get; }
        public override string ToString() => Name;
    }

    /// <summary>A predefined type or a dotted type name.</summary>
    public class TypeExpr : Expr
    {
        public TypeExpr(string name) { Name = name; }
        public string Name { get; }
        public override string ToString() => Name;
    }

    /// <summary>An array type; Ranks holds the dimensions of each rank specifier.</summary>
    public class ArrayTypeExpr : Expr
    {
        public ArrayTypeExpr(Expr elementType, List<int> ranks) { ElementType = elementType; Ranks = ranks; }
        public Expr ElementType { get; }
        public List<int> Ranks { get; }

        /// <summary>
        /// Each rank prints rank-1 commas between brackets, so ranks [1, 2] on "int" give
        /// "int[][,]". A rank below 1 gives new string a negative count, which throws.
        /// </summary>
        public override string ToString()
        {
            string text = ElementType.ToString();
            foreach (int rank in Ranks)
                text += "[" + new string(',', rank - 1) + "]";
            return text;
        }
    }

    public class NullableTypeExpr : Expr
    {
        /// <summary>
        /// Appends "?" to the inner type's text, so TypeExpr "int" prints "int?".
        /// </summary>
        public NullableTypeExpr(Expr type) { Type = type; }
        public Expr Type { get; }
        public override string ToString() => Type + "?";
    }

    /// <summary>The "(type)" before a cast operand.</summary>
    public class CastOperator : Nemerle.Peg.Located
    {
        /// <summary>
        /// Has no ToString of its own; printed casts come from CastExpr.
        /// </summary>
        public CastOperator(Expr type) { Type = type; }
        public Expr Type { get; }
    }

    public class LiteralExpr : Expr
    {
        public LiteralExpr(string text) { Text = text; }
        public string Text { get; }
        public override string ToString() => Text;
    }

    public class NameExpr : Expr
    {
        public NameExpr(string name) { Name = name; }
        public string Name { get; }
        public override string ToString() => Name;
    }

    public class CastExpr : Expr
    {
        public CastExpr(Expr type, Expr operand) { Type = type; Operand = operand; }
        public Expr Type { get; }
        public Expr Operand { get; }
        /// <summary>
        /// The outer brackets enclose the whole cast, so int applied to UnaryExpr("-", 1) prints
        /// "((int)(-1))".
        /// </summary>
        public override string ToString() => "((" + Type + ")" + Operand + ")";
    }

    public class UnaryExpr : Expr
    {
        public UnaryExpr(string op, Expr operand) { Operator = op; Operand = operand; }
        public string Operator { get; }
        public Expr Operand { get; }
        /// <summary>
        /// No space separates operator and operand, which gives "(-1)" and "(~x)".
        /// </summary>
        public override string ToString() => "(" + Operator + Operand + ")";
    }

    public class BinaryExpr : Expr
    {
        public BinaryExpr(string op, Expr left, Expr right) { Operator = op; Left = left; Right = right; }
        public string Operator { get; }
        public Expr Left { get; }
        public Expr Right { get; }
        /// <summary>
        /// Every binary node brackets itself with spaces around the operator, so "a + b * c" prints
        /// "(a + (b * c))".
        /// </summary>
        public override string ToString() => "(" + Left + " " + Operator + " " + Right + ")";
    }

    /// <summary>A from clause: "from [Type] Variable in Source"; Type is null when none is given.</summary>
    public class QueryExpr : Nemerle.Peg.Located
    {
        public QueryExpr(Expr type, Identifier variable, Expr source) { Type = type; Variable = variable; Source = source; }
        public Expr Type { get; }
        public Identifier Variable { get; }
        public Expr Source { get; }
        /// <summary>
        /// The type and its trailing space are left out when Type is null, which gives "from x in
        /// xs" or "from int x in xs".
        /// </summary>
        public override string ToString() => "from " + (Type == null ? "" : Type + " ") + Variable + " in " + Source;
    }

    /// <summary>A query: a from clause and the selected expression.</summary>
    public class SelectExpr : Expr
    {
        public SelectExpr(QueryExpr from, Expr select) { From = from; Select = select; }
        public QueryExpr From { get; }
        public Expr Select { get; }
        /// <summary>
        /// The whole query is bracketed, which gives "(from x in xs select (x * 2))".
        /// </summary>
        public override string ToString() => "(" + From + " select " + Select + ")";
    }
}
