/*
 * Checks that only the first agent is kept: a second one's Awake is expected to destroy its
 * object, and the first is expected to survive a level load.
 */
using UnityEngine;
using Xunit;

public class FlurryAdAgentTests : SceneTest
{
    [Fact]
    public void FirstAgentSurvivesLevelLoadsAndLaterCopyIsDestroyed()
    {
        GameObject first = new GameObject("first");
        first.AddComponent<FlurryAdAgent>();
        first.SendMessage("Awake");
        GameObject second = new GameObject("second");
        second.AddComponent<FlurryAdAgent>();
        second.SendMessage("Awake");
        
        Assert.Null(GameObject.Find("second"));
        Application.LoadLevel(1);
        // Made under the name "first", the object is expected to be found as FlurryAdAgent after
        // Awake.
        Assert.Same(first, GameObject.Find("FlurryAdAgent"));
    }
}
