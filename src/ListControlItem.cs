/*
 * Pairs any data object with editable display text; the object cannot be reassigned after
 * construction.
 */
namespace QthManager
{
    internal class ListControlItem
    {
        public object Data { get; private set; }
        public string DisplayText { get; set; }

        internal ListControlItem(object data, string displayText)
        {
            Data = data;
            DisplayText = displayText;
        }
    }
}
