// Marker for view scripts (CMonViewBase); nothing is called through it.
public interface ICViewBase
{
}
