using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its own scene; afterwards the agent is gone, the agent's static singleton flag and
/// event subscribers are cleared, the Android native stand-in is new and the platform is the editor
/// again, so that no state leaks into the next test.
/// </summary>
public abstract class SceneTest : IDisposable
{
    // An agent set as a scene's inspector would, on the given platform; the test sends it Awake and Start.
    protected static FlurryAdAgent MakeAgent(RuntimePlatform platform, string apiKey)
    {
        Application.platform = platform;
        FlurryAdAgent agent = new GameObject("FlurryAdAgent").AddComponent<FlurryAdAgent>();
        agent.apiKeyAndroid = apiKey;
        agent.apiKeyIOS = apiKey;
        agent.autoLoadBannerAd = true;
        agent.autoLoadBannerAdLayout = FlurryAdAgent.AdLayout.Bottom_Centered;
        return agent;
    }
    
    public void Dispose()
    {
        GameObject go;
        while((go = GameObject.Find("FlurryAdAgent")) != null)
        {
            UnityEngine.Object.Destroy(go);
        }
        typeof(FlurryAdAgent).GetField("_instanceFound", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Application.platform = RuntimePlatform.WindowsEditor;
        foreach(FieldInfo field in typeof(FlurryAdAgent).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
        {
            if(typeof(Delegate).IsAssignableFrom(field.FieldType))
            {
                field.SetValue(null, null);
            }
        }
        typeof(m).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }
}
