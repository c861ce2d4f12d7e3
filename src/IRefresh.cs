// A container that takes refresh data arrays for its items.
public interface IRefresh
{
    void refreshView(object[] arrData);
}
