using UnityEngine;
#if UNITY_ANDROID
using Anysdk;
#endif
#if UNITY_IPHONE
using Anysdk;
#endif
#if APP_UNION_ANDROID
using Union;
#endif
public class CAPKName
{
	public CAPKName () {}
	
    public static string getName()
	{
        return "local.apk.rev";
	}
}
