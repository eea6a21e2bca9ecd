/*
 * Stores quest task definitions as a typed view over the Database base class, casting each entry
 * to TaskData on access. Lookups filter the inherited entries list by quest category, or by
 * whether an item appears among a task's rewards. The nested CategorySettings class holds the
 * formula expressions for one category: order price, size, item counts, selection weights and
 * rewards. CurrencyReward pairs a currency item with its price formula. Settings keeps these
 * per-category configurations, and GetCategory turns a byte index into a QuestType name.
 */
using System;
using System.Collections.Generic;
using Mimenia.SDK.Quests;
using UnityEngine;

public class TaskDatabase : Database
{
    /// <summary>
    /// Casts the base entry to TaskData, so an entry of another type throws InvalidCastException
    /// here instead of returning null.
    /// </summary>
    public TaskData this[int id] { get { return (TaskData)base[id]; } }

    /// <summary>
    /// Keeps the entries' order and returns an empty list when no task has the category. Every
    /// entry must be a TaskData, or the cast inside the predicate throws.
    /// </summary>
    public List<DatabaseEntry> GetByCategory(QuestType cat)
    {
        return entries.FindAll(e => ((TaskData)e).Category == cat);
    }
    /// <summary>
    /// Matches tasks whose category is any of the given values. Called with no arguments, the array
    /// is empty and so is the result.
    /// </summary>
    public List<DatabaseEntry> GetByCategory(params QuestType[] cat)
    {
        return entries.FindAll(e => cat.Contains(((TaskData)e).Category));
    }
    /// <summary>
    /// Collects the tasks whose reward list includes the item, in entry order, and returns an empty
    /// list rather than null when none match.
    /// </summary>
    public List<TaskData> GetProducers(ItemData _item)
    {
        var result = new List<TaskData>();
        // The foreach cast applies to every entry, so an entry that is not a TaskData throws
        // instead of being skipped.
        foreach (TaskData task in entries)
        {
            if (task.RewardList.GetItems().Contains(_item)) result.Add(task);
        }
        return result;
    }
    /// <summary>
    /// Returns whatever DataManager.tasks holds; no database is created here.
    /// </summary>
    public static TaskDatabase instance { get { return DataManager.tasks; } }

    /// <summary>
    /// Holds one set of formulas, and Category names the QuestType it applies to. Each
    /// ExpressionArgument attribute names a variable the formula below it may use, with a number
    /// and a description.
    /// </summary>
    [Serializable]
    public class CategorySettings
    {
        public QuestType Category;
        [ExpressionArgument("L", 1, "Уровень игрока")]
        [ExpressionArgument("R", 1, "Фиксированная для данного заказа случайная величина.")]
        public Expression TaskPrice = new Expression("50 + 25*(R*3+L^1.3)");
        [ExpressionArgument("R", 1, "Фиксированная для данного заказа случайная величина.")]
        [ExpressionArgument("L", 1, "Уровень игрока")]
        public Expression TaskSize = new Expression("3 + 0.5*(L^0.5)");
        [ExpressionArgument("L", 1, "Уровень игрока")]
        [ExpressionArgument("R", 1, "Фиксированная для данного заказа случайная величина.")]
        public Expression TaskPositionsMax = new Expression("4");
        /// <summary>
        /// Worked example: with PF=100, S=1, SF=4 and P=10 the count is 100*1/(4*10)=2.5. That is
        /// the item's share of the order space times the order value, divided by the item's unit
        /// price.
        /// </summary>
        [ExpressionArgument("S", 1, "Место, занимаемое данным товаром в заказе")]
        [ExpressionArgument("PF", 100, "Ориентировачная стоимость всего заказа")]
        [ExpressionArgument("P", 10, "Цена текущего товара")]
        [ExpressionArgument("SF", 4, "Общее количество места в заказе")]
        [ExpressionArgument("L", 1, "Уровень игрока")]
        [ExpressionArgument("R", 1, "Фиксированная для данного заказа случайная величина.")]
        [ExpressionArgument("E", 10, "Опыт текущего товара")]
        [ExpressionArgument("l", 1, "Уровень товара")]
        public Expression TaskItemCount = new Expression("PF * S / (SF * P)");
        [ExpressionArgument("S", 1, "Место, занимаемое данным товаром в заказе")]
        [ExpressionArgument("E", 10, "Опыт текущего товара")]
        [ExpressionArgument("P", 10, "Цена текущего товара")]
        [Tooltip("Расчетная цена единицы товара. Нестандартные значения могут увеличить или уменьшить количество товаров в заказе в обход оптимизации цены.")]
        [ExpressionArgument("L", 1, "Уровень игрока")]
        [ExpressionArgument("R", 1, "Фиксированная для данного заказа случайная величина.")]
        [ExpressionArgument("l", 1, "Уровень товара")]
        public Expression TaskPositionPrice = new Expression(string.Empty);
        [ExpressionArgument("W", 1, "Вес товара")]
        [Tooltip("Общая формула для расчета веса товара при выборе случаного из списка. Её задание может вызывать подтормаживания.")]
        [ExpressionArgument("l", 1, "Уровень товара")]
        [ExpressionArgument("L", 1, "Уровень игрока")]
        [ExpressionArgument("C", 1, "Количество данного товара на складе")]
        [ExpressionArgument("A", 1, "Количество активных запросов на данный товар")]
        public Expression TaskWeightFormula = new Expression(string.Empty);
        /// <summary>
        /// Lists the currency rewards for this category, each priced by its own formula.
        /// </summary>
        public List<CurrencyReward> CurrencyRewards = new List<CurrencyReward>();
        /// <summary>
        /// With R=1 the default gives 0.25+1*0.25=0.5.
        /// </summary>
        [ExpressionArgument("L", 1, "Уровень игрока")]
        [ExpressionArgument("P", 65, "Общая цена заказа.")]
        [ExpressionArgument("PF", 75, "Расчетная цена заказа.")]
        [ExpressionArgument("R", 1, "Фиксированная для данного заказа случайная величина.")]
        public Expression ItemDropProbability = new Expression("0.25 + R*0.25");
        /// <summary>
        /// With R=1 the default gives 2+1*2=4.
        /// </summary>
        [ExpressionArgument("R", 1, "Фиксированная для данного заказа случайная величина.")]
        [ExpressionArgument("L", 1, "Уровень игрока")]
        public Expression RewardSize = new Expression("2 + R * 2");
        [ExpressionArgument("R", 1, "Фиксированная для данного заказа случайная величина.")]
        [ExpressionArgument("L", 1, "Уровень игрока")]
        public Expression RewardPositionsMax = new Expression("1");
        [ExpressionArgument("S", 1, "Место, занимаемое данным товаром в заказе")]
        [ExpressionArgument("P", 10, "Цена текущего товара")]
        [ExpressionArgument("PF", 100, "Ориентировачная стоимость всего заказа")]
        [ExpressionArgument("l", 1, "Уровень товара")]
        [ExpressionArgument("SF", 4, "Общее количество места в заказе")]
        [ExpressionArgument("L", 1, "Уровень игрока")]
        [ExpressionArgument("R", 1, "Фиксированная для данного заказа случайная величина.")]
        [ExpressionArgument("E", 10, "Опыт текущего товара")]
        public Expression RewardItemCount = new Expression("1");
        [Tooltip("Расчетная цена единицы товара. Нестандартные значения могут увеличить или уменьшить количество товаров в заказе в обход оптимизации цены.")]
        [ExpressionArgument("L", 1, "Уровень игрока")]
        [ExpressionArgument("R", 1, "Фиксированная для данного заказа случайная величина.")]
        [ExpressionArgument("l", 1, "Уровень товара")]
        [ExpressionArgument("P", 10, "Цена текущего товара")]
        [ExpressionArgument("S", 1, "Место, занимаемое данным товаром в заказе")]
        [ExpressionArgument("E", 10, "Опыт текущего товара")]
        public Expression RewardPositionPrice = new Expression(string.Empty);
        [ExpressionArgument("C", 1, "Количество данного товара на складе")]
        [ExpressionArgument("L", 1, "Уровень игрока")]
        [Tooltip("Общая формула для расчета веса товара при выборе случаного из списка. Её задание может вызывать подтормаживания.")]
        [ExpressionArgument("A", 1, "Количество активных запросов на данный товар")]
        [ExpressionArgument("W", 1, "Вес товара")]
        [ExpressionArgument("l", 1, "Уровень товара")]
        public Expression RewardWeightFormula = new Expression(string.Empty);
    }

    /// <summary>
    /// Links a currency item to the formula that prices it; Visibility starts as Normal.
    /// </summary>
    [Serializable]
    public class CurrencyReward
    {
        public ItemData Type;
        /// <summary>
        /// The default multiplies price by count, so P=10 and C=1 give 10.
        /// </summary>
        [ExpressionArgument("P", 10, "Цена текущего товара")]
        [ExpressionArgument("L", 1, "Уровень игрока")]
        [ExpressionArgument("C", 1, "Количество текущих товаров")]
        [ExpressionArgument("l", 1, "Уровень товара")]
        [ExpressionArgument("E", 10, "Опыт текущего товара")]
        public Expression PriceFormula = new Expression("P * C");
        public QuestRewardVisibility Visibility = QuestRewardVisibility.Normal;

        /// <summary>
        /// Leaves every field at its declared default.
        /// </summary>
        public CurrencyReward() { }
        /// <summary>
        /// Replaces the default formula with one built from the given text.
        /// </summary>
        public CurrencyReward(ItemData _item, string _expression)
        {
            Type = _item;
            PriceFormula = new Expression(_expression);
        }

    }
    /// <summary>
    /// Casting the byte to QuestType and appending an empty string gives the enum member's name, or
    /// its number when the value matches no member.
    /// </summary>
    public override string GetCategory(byte _index)
    {
        return ((QuestType)_index) + string.Empty;
    }
    /// <summary>
    /// Nothing here ties list entries to categories or stops two entries from sharing one Category.
    /// </summary>
    public List<CategorySettings> Settings = new List<CategorySettings>();
}
