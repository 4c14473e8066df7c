/// <summary>
/// Calls methods by name on an instance created first with CreateInstance, optionally returning a
/// typed result.
/// </summary>
public interface IFlurryAdNativeHelper {
	void CreateInstance(string className, string instanceMethod);
	void Call(string methodName, params object[] args);
	void Call(string methodName, string signature, object arg);
	ReturnType Call<ReturnType>(string methodName, params object[] args);
}
