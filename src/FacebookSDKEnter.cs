/*
 * Provides a shared SDK entry instance whose IsLocal and IsInitialized always return true and
 * whose Init and CallSDK do nothing.
 */
using UnityEngine;
public class FacebookSDKEnter
{    
    private static FacebookSDKEnter g_instance;
	
	public FacebookSDKEnter ()
	{
		
	}
    public static FacebookSDKEnter getInstance()
    {
        if(g_instance == null)
            g_instance = new FacebookSDKEnter();

        return g_instance;
    }
    /**
     Just for the Non-online platform release
    */
    public bool IsLocal()
	{
		return true;
	}
    public void Init()
    {
    }
    public bool IsInitialized 
	{ 
		get
		{
		return true;
		}
	}

    public void CallSDK(string funName,string key,object param)
    {
    }

};

public class SDKDLL
{
    /// <summary>
    /// SDKDLL only holds a private library name constant.
    /// </summary>
    private const string IOSSDKDLL = "__Internal";
}
