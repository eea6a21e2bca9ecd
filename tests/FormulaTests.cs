/*
 * Tests Expression, the formula evaluator, on operator precedence, named arguments and a missing
 * name. It also tests a JSON round trip through JsonObject, JsonArray and JSONHelper.Get, where
 * the default argument's type picks the type read back and its value is the fallback.
 */
using System;
using Xunit;

public class FormulaTests
{
    [Fact]
    public void PowerBindsTighterThanProductAndMinus()
    {
        // 2 + 3*2^2 is 2 + 3*4 = 14.
        Assert.Equal(14, new Expression("2 + 3*2^2").Evaluate());
        // -2^2 gives -4, so unary minus applies after the power.
        Assert.Equal(-4, new Expression("-2^2").Evaluate());
        // 2^-1 gives 0.5, so a minus may follow the power sign.
        Assert.Equal(0.5, new Expression("2^-1").Evaluate());
        Assert.Equal(3, new Expression("(10 - 1) / 3").Evaluate());
        // An empty formula evaluates to 0.
        Assert.Equal(0, new Expression(string.Empty).Evaluate());
    }

    [Fact]
    public void NamesAreCaseSensitiveAndAMissingOneIsNamed()
    {
        var expression = new Expression("PF * S / (SF * P) + l");
        var args = new[] { new Expression.Arg("PF", 100), new Expression.Arg("S", 2), new Expression.Arg("SF", 4), new Expression.Arg("P", 10), new Expression.Arg("l", 1) };
        // 100*2 / (4*10) + 1 = 200/40 + 1 = 6.
        Assert.Equal(6, expression.Evaluate(args));
        args[4] = new Expression.Arg("L", 1);
        // Renaming the last argument to L leaves l unbound, since names are case sensitive. The
        // exception message names l between spaces.
        Assert.Contains(" l ", Assert.Throws<ArgumentException>(() => expression.Evaluate(args)).Message);
    }

    [Fact]
    public void JsonRoundTripGivesNestedTypesAndNumbersAsAsked()
    {
        var item = new JsonObject();
        item.Add("count", 3);
        item.Add("price", 1.5f);
        var list = new JsonArray();
        list.Add(item);
        var data = new JsonObject();
        data.Add("items", list);
        data.Add("receipt", "2026-12-13T10:00:00");

        var read = JsonObject.FromJson(data.ToString());

        // A null JsonArray default still returns the nested array, and its first element reads
        // back as a JsonObject.
        var readItem = (JsonObject) JSONHelper.Get(read, "items", (JsonArray) null)[0];
        Assert.Equal(3, JSONHelper.Get(readItem, "count", 0));
        Assert.Equal(1.5f, JSONHelper.Get(readItem, "price", 0f));
        Assert.Equal("2026-12-13T10:00:00", JSONHelper.Get(read, "receipt", string.Empty));
        // A missing key returns the given default.
        Assert.Equal("none", JSONHelper.Get(read, "missing", "none"));
    }
}
