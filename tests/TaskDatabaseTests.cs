/*
 * Tests TaskDatabase lookups over entries placed in DataManager.tasks and reached through
 * TaskDatabase.instance: by id, by one or more categories, by reward item, and a category name. It
 * also tests the default formulas of category settings and of a currency reward.
 */
using Mimenia.SDK.Quests;
using Xunit;

public class TaskDatabaseTests
{
    private static readonly ItemData gem = new ItemData { id = 1 };

    private static TaskData NewTask(int _id, QuestType _category, params ItemData[] _rewards)
    {
        var task = new TaskData { id = _id, Category = _category };
        // A reward list may name the same item more than once, as the order task does with gem.
        task.RewardList.items.AddRange(_rewards);
        return task;
    }

    [Fact]
    public void TasksAreFoundByIdCategoryAndReward()
    {
        var order = NewTask(1, QuestType.Order, gem, gem);
        var daily = NewTask(2, QuestType.Daily, new ItemData { id = 2 });
        var special = NewTask(3, QuestType.Event, gem);
        DataManager.tasks = new TaskDatabase();
        DataManager.tasks.entries.AddRange(new DatabaseEntry[] { order, daily, special });
        var tasks = TaskDatabase.instance;

        Assert.Same(daily, tasks[2]);
        // An unknown id gives null rather than throwing.
        Assert.Null(tasks[9]);
        Assert.Equal(new DatabaseEntry[] { daily }, tasks.GetByCategory(QuestType.Daily));
        // Results follow entry order, not the order the categories are passed in.
        Assert.Equal(new DatabaseEntry[] { order, special }, tasks.GetByCategory(QuestType.Event, QuestType.Order));
        // An empty category list finds nothing.
        Assert.Empty(tasks.GetByCategory(new QuestType[0]));
        // The order task lists gem twice but appears once, and the daily task, rewarding item 2,
        // is left out.
        Assert.Equal(new[] { order, special }, tasks.GetProducers(gem));
        Assert.Equal("Daily", tasks.GetCategory(1));
    }

    [Fact]
    public void SettingsFormulasEvaluateWithTheirArguments()
    {
        var settings = new TaskDatabase.CategorySettings();
        var reward = new TaskDatabase.CurrencyReward(gem, "P * C");

        // With R = 1 and L = 1 the default task price evaluates to 150.
        Assert.Equal(150, settings.TaskPrice.Evaluate(new Expression.Arg("R", 1), new Expression.Arg("L", 1)));
        Assert.Equal(30, reward.PriceFormula.Evaluate(new Expression.Arg("P", 10), new Expression.Arg("C", 3)));
        // With no arguments the default weight formula gives 0.
        Assert.Equal(0, settings.TaskWeightFormula.Evaluate());
    }
}
