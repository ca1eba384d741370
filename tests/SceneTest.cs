using System;
using System.Linq;
using Ohayoo.Unity3d.NewFast;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a new device and the host's scene, loaded and run for a few seconds.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected GameObject root;

    protected SceneTest()
    {
        EngineLoop.Clear();
        SdkStandIn.Reset();
        UnityEngine.Random.InitState(21);
    }

    protected void Load()
    {
        root = Scene.Load();
        Host.Wait(3);
    }

    public void Dispose()
    {
        EngineLoop.Clear();
    }

    protected string Screen
    {
        get { return Host.Screen(root.transform); }
    }

    protected static Role[] Roles(string name)
    {
        return GameObject.Find(name).GetComponentsInChildren<Role>();
    }

    protected static Role Star
    {
        get { return Roles("boys").Single(role => role.starImage.enabled); }
    }

    protected static Wine CurrentWine
    {
        get { return GameObject.Find("wines").GetComponentInChildren<Wine>(); }
    }

    /// <summary>
    /// Gives the drink on offer to the role, its number first set so the drink brings it to total.
    /// </summary>
    protected static void Give(Role role, int total)
    {
        role.CalculateNum(total - CurrentWine.num - role.num);
        Assert.True(Host.Drag(CurrentWine.name, role.name));
        Host.Wait(3);
    }

    protected static void EnterRound(GameController.GameState state)
    {
        GameController.Instance.curState = state;
        GameController.Instance.nextState = true;
        Host.Wait(3);
    }
}
