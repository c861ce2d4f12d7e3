/// <summary>
/// Returns a fixed user key string from a static accessor.
/// </summary>
public class CSecure
{
    public CSecure () {}
	
	public static string getUserKey () 
	{
		return "USER_KEY_PLACEHOLDER";
	}		
};
