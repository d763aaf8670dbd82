/*
 * Declares a single-action interface and shared icon and status enums.
 */
namespace SentItemsUpdater.UI
{
    public interface ICustomAction
    {
        void Proceed();
    }
    public enum IconType { Work, AddUser, AddService, Refresh }
    public enum Status { OK, ERROR, WARNING }
}
