using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh player: no objects, its own settings file, and the log kept in 日志.</summary>
public abstract class 测试基础 : IDisposable
{
    protected readonly List<string> 日志 = new List<string>();
    readonly string 设置文件 = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".prefs");

    protected 测试基础()
    {
        Engine.Reset();
        PlayerPrefs.path = 设置文件;
        Debug.sink = 日志.Add;
        UnityEngine.Random.InitState(1);
    }

    public void Dispose()
    {
        Engine.Reset();
        if (File.Exists(设置文件)) File.Delete(设置文件);
    }
}
