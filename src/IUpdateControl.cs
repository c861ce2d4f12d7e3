// A UI control that a refresh event (by name) updates.
public interface IUpdateControl
{
    string refreshEvent { get; set; }
    string className { get; set; }
}
