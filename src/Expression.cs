/*
 * Evaluates a formula by recursive descent, working directly on its text. Evaluate stores the
 * arguments and resets the cursor. Sum, Product, Power and Operand then each parse one precedence
 * level and call the next tighter one. All of them move the shared position field through Peek,
 * which skips whitespace, and Take, which consumes one expected character. Nothing is cached, so
 * each Evaluate parses the formula again.
 */
using System;
using System.Globalization;

/// <summary>
/// A formula over named arguments: numbers, + - * /, ^ as power (tighter than * and /), unary minus and
/// parentheses. Names are matched case-sensitively; an empty formula gives 0.
/// </summary>
[Serializable]
public class Expression
{
    public string Formula;

    private int position;
    private Arg[] args;

    public struct Arg
    {
        public string name;
        public double value;

        public Arg(string _name, double _value)
        {
            name = _name;
            value = _value;
        }
    }

    public Expression() : this(string.Empty)
    {
    }

    public Expression(string _formula)
    {
        Formula = _formula;
    }

    public double Evaluate(params Arg[] _args)
    {
        if (string.IsNullOrWhiteSpace(Formula))
        {
            return 0;
        }
        args = _args;
        position = 0;
        var value = Sum();
        // Text left over after a full sum throws: "2 3" parses 2, then finds '3'.
        if (Peek() != '\0')
        {
            throw new FormatException("Unexpected '" + Formula[position] + "' in " + Formula);
        }
        return value;
    }

    private char Peek()
    {
        while (position < Formula.Length && char.IsWhiteSpace(Formula[position]))
        {
            position++;
        }
        return position < Formula.Length ? Formula[position] : '\0';
    }

    private bool Take(char _token)
    {
        if (Peek() != _token)
        {
            return false;
        }
        position++;
        return true;
    }

    private double Sum()
    {
        var value = Product();
        while (true)
        {
            if (Take('+'))
            {
                value += Product();
            }
            else if (Take('-'))
            {
                value -= Product();
            }
            else
            {
                return value;
            }
        }
    }

    private double Product()
    {
        var value = Power();
        while (true)
        {
            if (Take('*'))
            {
                value *= Power();
            }
            else if (Take('/'))
            {
                // Division by zero gives infinity or NaN, not an exception.
                value /= Power();
            }
            else
            {
                return value;
            }
        }
    }

    private double Power()
    {
        // Unary minus binds looser than ^, so "-2^2" gives -(2^2) = -4.
        if (Take('-'))
        {
            return -Power();
        }
        var value = Operand();
        // Recursing on the right side makes ^ right-associative: "2^3^2" is 2^9 = 512.
        return Take('^') ? Math.Pow(value, Power()) : value;
    }

    private double Operand()
    {
        if (Take('('))
        {
            var value = Sum();
            if (!Take(')'))
            {
                throw new FormatException("Missing ')' in " + Formula);
            }
            return value;
        }
        var start = position;
        // Names are letters only, and numbers are digits and dots only. So "x1" reads x and then
        // throws on the leftover 1, and a token that starts with neither is empty and fails to
        // parse.
        var isName = char.IsLetter(Peek());
        while (position < Formula.Length && (isName ? char.IsLetter(Formula[position]) : char.IsDigit(Formula[position]) || Formula[position] == '.'))
        {
            position++;
        }
        var token = Formula.Substring(start, position - start);
        if (!isName)
        {
            // Signs and exponents are not read here, so "1e3" throws on the leftover 'e' and
            // "1.2.3" fails in Parse.
            return double.Parse(token, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }
        // The first Arg with a matching name wins.
        foreach (var arg in args)
        {
            if (arg.name == token)
            {
                return arg.value;
            }
        }
        throw new ArgumentException("No value for argument " + token + " in " + Formula);
    }
}
