/*
 * Holds lowercase keyword constants for mail-merge values. Because they are const, their strings
 * are compiled into any code that reads them.
 */
namespace Salary.Classes.Letters
{
    public static class MailMergeTypes
    {
        public const string Date = "date";
        public const string EnglishDate = "edate";
        public const string ReverseDate = "rdate";

        public const string Money = "money";
        public const string EnglishMoney = "emoney";
        public const string MoneyWord = "moneyword";
    }
}
