using UnityEngine;

/// <summary>
/// IFlurryAdNativeHelper over Unity's Java bridge: keeps the native instance and calls its methods by name.
/// </summary>
public class FlurryAdNativeHelper : IFlurryAdNativeHelper
{
	private AndroidJavaObject _instance = null;
	
	public void CreateInstance(string className, string instanceMethod)
	{
		_instance = new AndroidJavaClass(className).CallStatic<AndroidJavaObject>(instanceMethod);
	}
	
	public void Call(string methodName, params object[] args)
	{
		_instance.Call(methodName, args);
	}
	
	public void Call(string methodName, string signature, object arg)
	{
		_instance.Call(methodName, arg);
	}
	
	public ReturnType Call<ReturnType>(string methodName, params object[] args)
	{
		return _instance.Call<ReturnType>(methodName, args);
	}
}
