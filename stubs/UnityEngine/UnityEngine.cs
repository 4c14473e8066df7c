// Stand-in for Unity's engine (its UnityEngine assembly), which can't be had here. It holds only what the
// plug-in and the example call, and does the engine's part for them: the platform, live objects found by
// name, messages sent to components by method name, and level loads.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor,
        IPhonePlayer,
        Android,
    }
    
    public static class Application
    {
        // Settable here, so that a run picks the platform the plug-in sees.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
        
        // Destroys every object not kept by DontDestroyOnLoad, then sends OnLevelWasLoaded to the rest.
        public static void LoadLevel(int level)
        {
            foreach(GameObject go in GameObject.live.ToArray())
            {
                if(!go.keptOnLoad)
                {
                    Object.Destroy(go);
                }
            }
            foreach(GameObject go in GameObject.live.ToArray())
            {
                go.SendMessage("OnLevelWasLoaded", level);
            }
        }
    }
    
    public class Object
    {
        public string name { get; set; }
        
        public static void Destroy(Object obj)
        {
            GameObject.live.Remove(obj as GameObject);
        }
        
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keptOnLoad = true;
        }
    }
    
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }
    
    public class MonoBehaviour : Component
    {
    }
    
    public class Transform : Component
    {
        public Transform parent { get; set; }
    }
    
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal bool keptOnLoad = false;
        private readonly List<Component> _components = new List<Component>();
        
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            live.Add(this);
        }
        
        public Transform transform { get; private set; }
        
        public static GameObject Find(string name)
        {
            return live.Find(go => go.name == name);
        }
        
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            _components.Add(component);
            return component;
        }
        
        public T GetComponent<T>() where T : Component
        {
            foreach(Component component in _components)
            {
                if(component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }
        
        public void SendMessage(string methodName)
        {
            Send(methodName, new object[0]);
        }
        
        public void SendMessage(string methodName, object value)
        {
            Send(methodName, new object[] { value });
        }
        
        // Calls the method of that name on each component, private ones too.
        private void Send(string methodName, object[] args)
        {
            foreach(Component component in _components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if(method != null)
                {
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
            }
        }
    }
}
