using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its own scene; afterwards the agent is gone, the agent's static singleton flag is
/// cleared and the platform is the editor again, so that no state leaks into the next test.
/// </summary>
public abstract class SceneTest : IDisposable
{
    public virtual void Dispose()
    {
        GameObject go;
        while((go = GameObject.Find("FlurryAdAgent")) != null)
        {
            UnityEngine.Object.Destroy(go);
        }
        typeof(FlurryAdAgent).GetField("_instanceFound", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Application.platform = RuntimePlatform.WindowsEditor;
    }
}
